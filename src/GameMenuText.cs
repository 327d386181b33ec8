/*
 * Drives one text item of the game menu. Each frame it redraws the item's connector line while the
 * circle menu is open or play is paused, and a tap performs the action chosen by the object's
 * name. The action items close the menu themselves, by clearing GameMenuCircle.menuVisible and
 * sending the circle and items back to their closed targets, and only then hand control to the
 * Game: save and leave, new game, reload, or start a new round at the same or the next level.
 */
using UnityEngine;

public class GameMenuText : MonoBehaviour {

	private AudioSource[] asrc;
	private GameObject maincamera;

	private Game main;
	private GameMenuCircle gmenu;

	// Use this for initialization
	void Awake () {
		maincamera = GameObject.Find ("Main Camera");		
		main = maincamera.GetComponent<Game> ();
		gmenu =  GameObject.Find ("MenuCircle").GetComponent<GameMenuCircle>();
		asrc = GetComponents<AudioSource>();

	}
	
	// Update is called once per frame
	void Update () {
		// The three points form a bent line from the label to the screen corner. For a label at
		// (4.5, -3.25), points 0 and 1 are (1.5, -3.05) and (4.5, -3.05), and point 2 is
		// (main.right, -main.top).
		if(gmenu.menuVisible || main.pause) {
			LineRenderer line = gameObject.GetComponent<LineRenderer>();
			line.SetPosition(2,new Vector3(main.right, -main.top,0));
			line.SetPosition(1,new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.2f,0f));
			line.SetPosition(0,new Vector3(gameObject.transform.position.x - 3f, gameObject.transform.position.y + 0.2f,0f));			
		}
	}

	void OnMouseUp() {
		// MenuMenu stores bonusTotal in PlayerPrefs and saves before loading StartScene, so the
		// total outlives the scene change.
		if(gameObject.name == "MenuMenu") {
			PlayerPrefs.SetFloat("bonusTotal", main.bonusTotal);
			PlayerPrefs.Save();
			Application.LoadLevel("StartScene");
		}else if(gameObject.name == "MenuNew") {
			// menuVisible is cleared before the collapse. After that, GameMenuCircle.HideMenu
			// treats the menu as closed, and the next tap on the circle opens it again. The circle
			// fades to main.colorinactive here, not to GameMenuCircle's own inactive color.
			gmenu.menuVisible = false;
			main.anim.AddAnimationTo(GameObject.Find ("MenuCircle"), AAnimator.TypeAnim.scale, new Vector3(1f,1f,1), true, 1.5f, AAnimator.MethodAnim.linear, null);
			main.anim.AddAnimationTo(GameObject.Find ("MenuCircle"), AAnimator.TypeAnim.colorSprite, main.colorinactive, true, 1.5f, AAnimator.MethodAnim.linear, null);
			
			main.anim.AddAnimationTo(GameObject.Find ("MenuMenu"), AAnimator.TypeAnim.position, new Vector3(0, -8f, -2f), true, 1f, AAnimator.MethodAnim.linear, null);
			main.anim.AddAnimationTo(GameObject.Find ("MenuNew"), AAnimator.TypeAnim.position, new Vector3(0, -8f, -2f), true, 1f, AAnimator.MethodAnim.linear, null);
			main.anim.AddAnimationTo(GameObject.Find ("MenuReload"), AAnimator.TypeAnim.position, new Vector3(0, -8f, -2f), true, 1f, AAnimator.MethodAnim.linear, null);
			if(main.soundOn) asrc[0].Play();
			LineRenderer liner =  GameObject.Find ("MenuMenu").GetComponent<LineRenderer>();
			liner.enabled = false;
			liner =  GameObject.Find ("MenuNew").GetComponent<LineRenderer>();
			liner.enabled = false;
			liner =  GameObject.Find ("MenuReload").GetComponent<LineRenderer>();
			liner.enabled = false;	
			// The "Complete" panel is sent to x = 25, and the animation is started before NewGame
			// runs.
			main.anim.AddAnimationTo(GameObject.Find ("Complete"), AAnimator.TypeAnim.position, new Vector3(25f, 0, 0f), false, 1f, AAnimator.MethodAnim.linear, null);
			main.NewGame();
		}else if(gameObject.name == "MenuReload") {
			gmenu.menuVisible = false;
			main.anim.AddAnimationTo(GameObject.Find ("MenuCircle"), AAnimator.TypeAnim.scale, new Vector3(1f,1f,1), true, 1.5f, AAnimator.MethodAnim.linear, null);
			main.anim.AddAnimationTo(GameObject.Find ("MenuCircle"), AAnimator.TypeAnim.colorSprite, main.colorinactive, true, 1.5f, AAnimator.MethodAnim.linear, null);
			
			main.anim.AddAnimationTo(GameObject.Find ("MenuMenu"), AAnimator.TypeAnim.position, new Vector3(0, -8f, -2f), true, 1f, AAnimator.MethodAnim.linear, null);
			main.anim.AddAnimationTo(GameObject.Find ("MenuNew"), AAnimator.TypeAnim.position, new Vector3(0, -8f, -2f), true, 1f, AAnimator.MethodAnim.linear, null);
			main.anim.AddAnimationTo(GameObject.Find ("MenuReload"), AAnimator.TypeAnim.position, new Vector3(0, -8f, -2f), true, 1f, AAnimator.MethodAnim.linear, null);
			if(main.soundOn) asrc[0].Play();
			LineRenderer liner =  GameObject.Find ("MenuMenu").GetComponent<LineRenderer>();
			liner.enabled = false;
			liner =  GameObject.Find ("MenuNew").GetComponent<LineRenderer>();
			liner.enabled = false;
			liner =  GameObject.Find ("MenuReload").GetComponent<LineRenderer>();
			liner.enabled = false;	

			// Reload runs after the same collapse steps as a new game, but the "Complete" panel is
			// left where it is.
			main.Reload();
		} else if(gameObject.name == "MenuStayHere" || gameObject.name == "MenuChangeLevel") {
			gmenu.menuVisible = false;
			main.anim.AddAnimationTo(GameObject.Find ("MenuCircle"), AAnimator.TypeAnim.scale, new Vector3(1f,1f,1), true, 1.5f, AAnimator.MethodAnim.linear, null);
			main.anim.AddAnimationTo(GameObject.Find ("MenuCircle"), AAnimator.TypeAnim.colorSprite, main.colorinactive, true, 1.5f, AAnimator.MethodAnim.linear, null);
			
			main.anim.AddAnimationTo(GameObject.Find ("MenuMenu"), AAnimator.TypeAnim.position, new Vector3(0, -8f, -2f), true, 1f, AAnimator.MethodAnim.linear, null);
			main.anim.AddAnimationTo(GameObject.Find ("MenuStayHere"), AAnimator.TypeAnim.position, new Vector3(0, -8f, -2f), true, 1f, AAnimator.MethodAnim.linear, null);
			main.anim.AddAnimationTo(GameObject.Find ("MenuChangeLevel"), AAnimator.TypeAnim.position, new Vector3(0, -8f, -2f), true, 1f, AAnimator.MethodAnim.linear, null);
			if(main.soundOn) asrc[0].Play();
			LineRenderer liner =  GameObject.Find ("MenuMenu").GetComponent<LineRenderer>();
			liner.enabled = false;
			liner =  GameObject.Find ("MenuStayHere").GetComponent<LineRenderer>();
			liner.enabled = false;
			liner =  GameObject.Find ("MenuChangeLevel").GetComponent<LineRenderer>();
			liner.enabled = false;	
			// The "NewLevelOpened" panel is sent to (-25, 25, 0) whichever of the two items was
			// chosen.
			main.anim.AddAnimationTo(GameObject.Find ("NewLevelOpened"), AAnimator.TypeAnim.position, new Vector3(-25f, 25, 0f), false, 1f, AAnimator.MethodAnim.linear, null);
			// Only MenuChangeLevel raises the level before NewGame, so MenuStayHere restarts at
			// the current level.
			if(gameObject.name == "MenuChangeLevel") {
				main.level++;
			}
			main.NewGame();
		}
	}
}

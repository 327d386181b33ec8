/*
 * Opens and closes the in-game circle menu. Opening grows the circle to 1.4, makes its sprite
 * opaque, hands the animator positions for the MenuMenu, MenuNew and MenuReload items and shows
 * their connector lines. Closing reverses this through HideMenu. menuVisible holds the open state
 * for GameMenuText, which reads it and can also clear it itself. Both paths return early while
 * Game.pause is set.
 */
using UnityEngine;

public class GameMenuCircle : MonoBehaviour {
	/// <summary>
	/// Read by GameMenuText to decide when to redraw the item lines, and cleared directly by it
	/// when an item is picked.
	/// </summary>
	public bool menuVisible = false;
	/// <summary>
	/// Active and inactive share the same gray and differ only in alpha: 255 is opaque, 164 leaves
	/// the circle partly see-through while closed.
	/// </summary>
	static Color coloractive = new Color32(52,52,52,255);
	static Color colorinactive = new Color32(52,52,52,164);

	private Game main;
	private AudioSource[] asrc;

	// Use this for initialization
	void Start () {
		main = GameObject.Find ("Main Camera").GetComponent<Game>();
		// asrc[0] is the open sound and asrc[1] the close sound, so the object needs at least two
		// AudioSources.
		asrc = GetComponents<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseUp() {
		if(main.pause) {
			return;
		}
		// A tap on an open menu plays the close sound and collapses it; a tap on a closed one runs
		// the open steps below.
		if(menuVisible) {
			if(main.soundOn) asrc[1].Play();
			HideMenu();
		}else {
			menuVisible = true;
			main.anim.AddAnimationTo(gameObject, AAnimator.TypeAnim.scale, new Vector3(1.4f,1.4f,1), true, 1f, AAnimator.MethodAnim.linear, null);
			main.anim.AddAnimationTo(gameObject, AAnimator.TypeAnim.colorSprite, coloractive, true, 1f, AAnimator.MethodAnim.linear, null);

			// Each item gets its own target on the open layout; HideMenu later sends all three to
			// one shared point at (0, -8, -2).
			main.anim.AddAnimationTo(GameObject.Find ("MenuMenu"), AAnimator.TypeAnim.position, new Vector3(3.75f, -4.85f, -2f), true, 1f, AAnimator.MethodAnim.linear, null);
			main.anim.AddAnimationTo(GameObject.Find ("MenuNew"), AAnimator.TypeAnim.position, new Vector3(4.5f, -3.25f, -2f), true, 1f, AAnimator.MethodAnim.linear, null);
			main.anim.AddAnimationTo(GameObject.Find ("MenuReload"), AAnimator.TypeAnim.position, new Vector3(6.2f, -1.8f, -2f), true, 1f, AAnimator.MethodAnim.linear, null);

			if(main.soundOn) asrc[0].Play();
			// The connector lines are switched on here; GameMenuText redraws their points every
			// frame while the menu is open.
			LineRenderer liner =  GameObject.Find ("MenuMenu").GetComponent<LineRenderer>();
			liner.enabled = true;
			liner =  GameObject.Find ("MenuNew").GetComponent<LineRenderer>();
			liner.enabled = true;
			liner =  GameObject.Find ("MenuReload").GetComponent<LineRenderer>();
			liner.enabled = true;
		}
	}

	/// <summary>
	/// Runs the same toggle as a tap, for callers that are not mouse events.
	/// </summary>
	public void SwitchMenu() {
		if(main.pause) {
			return;
		}
		if(menuVisible) {
			if(main.soundOn) asrc[1].Play();
			HideMenu();
		}else {
			menuVisible = true;			
			main.anim.AddAnimationTo(gameObject, AAnimator.TypeAnim.scale, new Vector3(1.4f,1.4f,1), true, 1f, AAnimator.MethodAnim.linear, null);
			main.anim.AddAnimationTo(gameObject, AAnimator.TypeAnim.colorSprite, coloractive, true, 1f, AAnimator.MethodAnim.linear, null);
			
			main.anim.AddAnimationTo(GameObject.Find ("MenuMenu"), AAnimator.TypeAnim.position, new Vector3(3.75f, -4.85f, -2f), true, 1f, AAnimator.MethodAnim.linear, null);
			main.anim.AddAnimationTo(GameObject.Find ("MenuNew"), AAnimator.TypeAnim.position, new Vector3(4.5f, -3.25f, -2f), true, 1f, AAnimator.MethodAnim.linear, null);
			main.anim.AddAnimationTo(GameObject.Find ("MenuReload"), AAnimator.TypeAnim.position, new Vector3(6.2f, -1.8f, -2f), true, 1f, AAnimator.MethodAnim.linear, null);
			
			if(main.soundOn) asrc[0].Play();
			LineRenderer liner =  GameObject.Find ("MenuMenu").GetComponent<LineRenderer>();
			liner.enabled = true;
			liner =  GameObject.Find ("MenuNew").GetComponent<LineRenderer>();
			liner.enabled = true;
			liner =  GameObject.Find ("MenuReload").GetComponent<LineRenderer>();
			liner.enabled = true;
		}
	}
	
	/// <summary>
	/// Checks menuVisible first, so a call on a closed menu does nothing. It plays no sound itself;
	/// the toggle paths play asrc[1] before calling it. The shrink back to scale 1 and the fade use
	/// a duration of 1.5 where the item moves use 1.
	/// </summary>
	public void HideMenu() {
		if(menuVisible) {
			menuVisible = false;
			main.anim.AddAnimationTo(gameObject, AAnimator.TypeAnim.scale, new Vector3(1f,1f,1), true, 1.5f, AAnimator.MethodAnim.linear, null);
			main.anim.AddAnimationTo(gameObject, AAnimator.TypeAnim.colorSprite, colorinactive, true, 1.5f, AAnimator.MethodAnim.linear, null);

			main.anim.AddAnimationTo(GameObject.Find ("MenuMenu"), AAnimator.TypeAnim.position, new Vector3(0, -8f, -2f), true, 1f, AAnimator.MethodAnim.linear, null);
			main.anim.AddAnimationTo(GameObject.Find ("MenuNew"), AAnimator.TypeAnim.position, new Vector3(0, -8f, -2f), true, 1f, AAnimator.MethodAnim.linear, null);
			main.anim.AddAnimationTo(GameObject.Find ("MenuReload"), AAnimator.TypeAnim.position, new Vector3(0, -8f, -2f), true, 1f, AAnimator.MethodAnim.linear, null);

			LineRenderer liner =  GameObject.Find ("MenuMenu").GetComponent<LineRenderer>();
			liner.enabled = false;
			liner =  GameObject.Find ("MenuNew").GetComponent<LineRenderer>();
			liner.enabled = false;
			liner =  GameObject.Find ("MenuReload").GetComponent<LineRenderer>();
			liner.enabled = false;
		}
	}
}

/*
 * Makes a node of the level-select graph draggable and tappable. Pressing a node shows its menu
 * and hides the menus of all other nodes. It also marks each node as playable once the Main
 * component's bonusTotal reaches that level's threshold, and plays an accept or refuse sound.
 */
using UnityEngine;

public class GraphNode : MonoBehaviour {
	
	private Main main;
	// Use this for initialization
	void Start () {
		GameObject maincamera = GameObject.Find ("Main Camera");
		main = maincamera.GetComponent<Main> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// dragObject is set on every drag frame as well as on press, and release resets it to "none".
	/// </summary>
	void OnMouseDrag(){
		main.dragObject = name;
		Vector3 tmp = Camera.main.ScreenToWorldPoint( new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
		tmp.z = 0.0f;
		transform.position = tmp;
	}
	
	void OnMouseUp() {
		main.dragObject = "none";
	}
	
	void OnMouseDown()
	{
		main.dragObject = name;   
		transform.localScale = new Vector3(1.4f, 1.4f, 1);
			
		foreach(string name in main.graph.Nodes) {
			GameObject menu = main.Menus[name];
			GameObject node = GameObject.Find(name);
			if (gameObject.name == name)
				menu.SetActive(true);
			else {
				menu.SetActive(false);
				node.transform.localScale = new Vector3(1, 1, 1);
					
			}
			// Nodes "0", "1" and "6" are always playable. "2" to "5" unlock when bonusTotal
			// reaches Main.bonusMedium, bonusHard, bonusReallyHard and bonusLife. For example, "3"
			// stays locked until bonusTotal >= Main.bonusHard.
			bool canbeplay = false;
			if(name == "1" || name == "0" || name == "6") canbeplay = true;
			if(name == "2" && main.bonusTotal >= Main.bonusMedium) canbeplay = true;
			else if(name == "3" && main.bonusTotal >= Main.bonusHard) canbeplay = true;
			else if(name == "4" && main.bonusTotal >= Main.bonusReallyHard) canbeplay = true;
			else if(name == "5" && main.bonusTotal >= Main.bonusLife) canbeplay = true;
			
			AudioSource[] asrc = GetComponents<AudioSource>();
			// Only playable nodes are recolored to coloractive, on both the node sprite and its
			// menu text, so locked nodes keep their current colors. Only the pressed node plays a
			// sound: asrc[0] if it is playable, asrc[1] if it is locked.
			if(canbeplay) {
				node.GetComponent<SpriteRenderer>().color = main.coloractive;
				menu.GetComponent<TextMesh>().color = main.coloractive;
				menu.GetComponent<LineRenderer>().SetColors(Color.black, Color.red);
				if(gameObject.name == name && main.soundOn) asrc[0].Play ();
			}else
				if(gameObject.name == name && main.soundOn) asrc[1].Play ();
		}
	}
} 

/*
 * Makes a graph node selectable and draggable: pressing it records it in Game.dragObject and
 * Game.selectedNode, grows it to 1.4 and sets every other node listed in graph.Nodes back to scale
 * 1. Dragging follows the pointer on the z = 0 plane, and release resets dragObject to "none".
 */
using UnityEngine;

public class GameGraphNode : MonoBehaviour {
	
	private Game main;
	
	// Use this for initialization
	void Start () {
		main = GameObject.Find ("Main Camera").GetComponent<Game>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseUp() {
		main.dragObject = "none";
	}	
	
	void OnMouseDrag(){
		Vector3 tmp = Camera.main.ScreenToWorldPoint( new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
		tmp.z = 0.0f;
		transform.position = tmp;
		main.MaybeNeedHideMenu();
	}
	
	void OnMouseDown() {
		main.dragObject = name;
		transform.localScale = new Vector3(1.4f,1.4f,1);
		main.selectedNode = gameObject;
		AudioSource[] asrc = GetComponents<AudioSource>();
		if(main.soundOn) asrc[0].Play ();
		main.MaybeNeedHideMenu();		
		foreach(string name in main.graph.Nodes) {
			GameObject node = GameObject.Find(name);
			if(gameObject.name != name)
				node.transform.localScale = new Vector3(1,1,1);
		}
	}
}

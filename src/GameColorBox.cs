/*
 * Applies this swatch's color index to the node selected in the Game on the main camera, unless
 * play is paused. The graph's setColorUser answers with a node name: the selected node's own name
 * means the color was taken, so the swatch's sprite color is copied over and completion is
 * checked; any other name marks a second node, and both get their halos lit.
 */
using UnityEngine;

public class GameColorBox : MonoBehaviour {
	public int color = 0;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	

	void OnMouseUp() {
		GameObject maincamera = GameObject.Find ("Main Camera");		
		Game main = maincamera.GetComponent<Game> ();
		if(main.pause)
			return;
		
		AudioSource[] asrc = GetComponents<AudioSource>();
		main.MaybeNeedHideMenu();
		// All halos are switched off first, so after a rejected color only the two nodes named by
		// this click stay lit.
		foreach(GameObject node in main.nodes) {
			((Behaviour)node.GetComponent("Halo")).enabled = false;
		}
		if(main.selectedNode != null) {		
			string tmp = main.graph.setColorUser(main.selectedNode.name, color);
			if(tmp == main.selectedNode.name)
			{
				main.selectedNode.GetComponent<SpriteRenderer> ().color = gameObject.GetComponent<SpriteRenderer> ().color;
				if(main.soundOn) asrc[0].Play ();
				main.CheckComplete();
			}
			else
			{
				Behaviour halo;
				GameObject selnode = GameObject.Find (tmp);				
				halo = (Behaviour)selnode.GetComponent("Halo");
				halo.enabled = true;
				halo = (Behaviour)main.selectedNode.GetComponent("Halo");
				halo.enabled = true;
				if(main.soundOn) asrc[1].Play ();				
				main.CheckAttempt();
			}
		}
	}
}

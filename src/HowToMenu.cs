/*
 * Pages through the how-to tips when PrevTip, NextTip or Menu is tapped, using the state and
 * animator held by HowTo on the main camera. State 0 shows Tip1 and Tip2, state 1 shows Tip3, and
 * state 2 shows Tip4 and Tip5. Every tap plays the click sound of the "Menu" object when sound is
 * on, then either moves between pages or loads StartScene.
 */
using UnityEngine;

public class HowToMenu : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseUp()
	{
		GameObject maincamera = GameObject.Find ("Main Camera");
		HowTo howto = maincamera.GetComponent<HowTo>();
		
		if(howto.soundOn) 
		{
			AudioSource asrc = GameObject.Find("Menu").GetComponent("AudioSource") as AudioSource;
			asrc.Play();
		}
		
		// All five tips are found on every tap, so each one must stay active for GameObject.Find
		// to return it.
		GameObject tip1 = GameObject.Find ("Tip1");
		GameObject tip2 = GameObject.Find ("Tip2");
		GameObject tip3 = GameObject.Find ("Tip3");
		GameObject tip4 = GameObject.Find ("Tip4");
		GameObject tip5 = GameObject.Find ("Tip5");
		
		if(gameObject.name == "NextTip") {
			// Going forward, outgoing tips slide to x = -25, and incoming ones are first placed at
			// x = 25 and then slide to x = 0. Each tip keeps its y and is set to z = 1. NextTip in
			// state 2 does nothing, and that button is hidden there anyway.
			if(howto.state == 0) {
				howto.anim.AddAnimationTo(tip1, AAnimator.TypeAnim.position, new Vector3(-25f, tip1.transform.position.y, 1f), true, 2f, AAnimator.MethodAnim.linear, null);
				howto.anim.AddAnimationTo(tip2, AAnimator.TypeAnim.position, new Vector3(-25f, tip2.transform.position.y, 1f), true, 2f, AAnimator.MethodAnim.linear, null);					
				// The incoming tip is moved before its target is built, so the target reads its
				// new y.
				tip3.transform.position = new Vector3(25f, tip3.transform.position.y, 1f);
				howto.anim.AddAnimationTo(tip3, AAnimator.TypeAnim.position, new Vector3(0, tip3.transform.position.y, 1f), true, 2f, AAnimator.MethodAnim.linear, null);
				howto.state = 1;
				howto.menuBack.SetActive(true);
			} else if(howto.state == 1) {
				howto.anim.AddAnimationTo(tip3, AAnimator.TypeAnim.position, new Vector3(-25f, tip3.transform.position.y, 1f), true, 2f, AAnimator.MethodAnim.linear, null);
				tip4.transform.position = new Vector3(25f, tip4.transform.position.y, 1f);
				tip5.transform.position = new Vector3(25f, tip5.transform.position.y, 1f);
				howto.anim.AddAnimationTo(tip4, AAnimator.TypeAnim.position, new Vector3(0, tip4.transform.position.y, 1f), true, 2f, AAnimator.MethodAnim.linear, null);
				howto.anim.AddAnimationTo(tip5, AAnimator.TypeAnim.position, new Vector3(0, tip5.transform.position.y, 1f), true, 2f, AAnimator.MethodAnim.linear, null);
				howto.state = 2;
				// NextTip is hidden on the last page, and PrevTip is shown as soon as the first
				// page is left.
				howto.menuNext.SetActive(false);
			}
		} else if(gameObject.name == "PrevTip") {
			// Going back mirrors the forward case: outgoing tips slide to x = 25, and incoming
			// ones start at x = -25 and slide to x = 0.
			if(howto.state == 2) {
				howto.anim.AddAnimationTo(tip4, AAnimator.TypeAnim.position, new Vector3(25f, tip4.transform.position.y, 1f), true, 2f, AAnimator.MethodAnim.linear, null);
				howto.anim.AddAnimationTo(tip5, AAnimator.TypeAnim.position, new Vector3(25f, tip5.transform.position.y, 1f), true, 2f, AAnimator.MethodAnim.linear, null);
				tip3.transform.position = new Vector3(-25f, tip3.transform.position.y, 1f);
				howto.anim.AddAnimationTo(tip3, AAnimator.TypeAnim.position, new Vector3(0, tip3.transform.position.y, 1f), true, 2f, AAnimator.MethodAnim.linear, null);
				howto.state = 1;
				howto.menuNext.SetActive(true);
			} else if(howto.state == 1) {
				howto.anim.AddAnimationTo(tip3, AAnimator.TypeAnim.position, new Vector3(25f, tip3.transform.position.y, 1f), true, 2f, AAnimator.MethodAnim.linear, null);
				tip1.transform.position = new Vector3(-25f, tip1.transform.position.y, 1f);
				tip2.transform.position = new Vector3(-25f, tip2.transform.position.y, 1f);
				howto.anim.AddAnimationTo(tip1, AAnimator.TypeAnim.position, new Vector3(0, tip1.transform.position.y, 1f), true, 2f, AAnimator.MethodAnim.linear, null);
				howto.anim.AddAnimationTo(tip2, AAnimator.TypeAnim.position, new Vector3(0, tip2.transform.position.y, 1f), true, 2f, AAnimator.MethodAnim.linear, null);
				howto.state = 0;
				howto.menuBack.SetActive(false);
			}
		} else if(gameObject.name == "Menu")
		{
			Application.LoadLevel("StartScene");
		}
	}
}

/*
 * Handles the Android hardware keys and the app pause state. Escape quits from StartScene and
 * returns to StartScene from GamePlay, HowTo and Settings. The menu key opens the game menu in
 * GamePlay and returns to StartScene from HowTo and Settings. A pause reported by the system
 * freezes game time and shows a label until the app resumes.
 */
using UnityEngine;
 
public class HradwareEvents : MonoBehaviour {
	
	public bool paused;
	 
	// Use this for initialization
	void Start () {
                    
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.platform == RuntimePlatform.Android) {
			
			if(Input.GetKeyDown(KeyCode.Escape)) { 
				string scene = Application.loadedLevelName;
				if(scene == "StartScene") {
					Application.Quit();
				} else if(scene == "GamePlay" || scene == "HowTo" || scene == "Settings") {
					Application.LoadLevel("StartScene");
				}
			} else if(Input.GetKeyDown(KeyCode.Menu)) { 
				string scene = Application.loadedLevelName;
				if(scene == "GamePlay") {
					Game main = GameObject.Find ("Main Camera").GetComponent<Game>();
					main.HardwareMenuClick();
				} else if(scene == "HowTo" || scene == "Settings") {
					Application.LoadLevel("StartScene");
				}
			}
		}
	}
	
	void OnGUI() {
		if(paused) {
			GUI.Label(new Rect(100, 100, 50, 30), "Game paused");
			// timeScale is forced to 0 while paused and back to 1 otherwise, so any other
			// timeScale set elsewhere is overwritten at the next GUI pass.
			if(Time.timeScale != 0) Time.timeScale = 0;
		} else {
			if(Time.timeScale != 1) Time.timeScale = 1;
		}
	}

	void OnApplicationPause(bool pauseStatus) {
		paused = pauseStatus;
	}
}

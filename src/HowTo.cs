/*
 * Sets up the how-to scene. It reads the sound and music switches from PlayerPrefs ints, where
 * nonzero means on and a missing key means on, and keeps random background music playing. It also
 * prepares the state, the tip buttons and the AAnimator that HowToMenu uses to page through the
 * tips.
 */
using UnityEngine;

public class HowTo : MonoBehaviour {
	public bool soundOn;
	public bool musicOn;
	public AudioClip[] clipStorage;
	public GameObject menuBack;
	public GameObject menuNext;
	public int state;
	public AAnimator anim;
	
	// Use this for initialization
	void Awake () {
		if(PlayerPrefs.HasKey("soundOn"))
			soundOn = System.Convert.ToBoolean( PlayerPrefs.GetInt("soundOn") );
		else
			soundOn = true;
		if(PlayerPrefs.HasKey("musicOn"))
			musicOn = System.Convert.ToBoolean( PlayerPrefs.GetInt("musicOn") );
		else
			musicOn = true;
		if(musicOn) {
			AudioSource asrc = GetComponent <AudioSource>();
			// Random.Range with int bounds excludes the upper bound, so the index is always within
			// clipStorage.
			asrc.clip = clipStorage[Random.Range(0,clipStorage.Length)];
			asrc.Play ();
		}
		// Both buttons are found while still active, because GameObject.Find skips inactive
		// objects and HowToMenu later needs them to toggle PrevTip back on. PrevTip starts hidden
		// since state begins at 0, the first page.
		menuBack = GameObject.Find ("PrevTip");
		menuNext = GameObject.Find ("NextTip");
		menuBack.SetActive(false);
		anim = gameObject.AddComponent<AAnimator>();
	}

	// Update is called once per frame
	void Update () {
		AudioSource asrc = GetComponent <AudioSource>();
		// Whenever the current clip ends and music is on, another random clip starts.
		if(musicOn && asrc.isPlaying == false) {
			asrc.clip = clipStorage[Random.Range(0,clipStorage.Length)];
			asrc.Play ();
		}
	}
}

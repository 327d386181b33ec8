/*
 * Loads the bonus and the sound and music flags from PlayerPrefs on Awake, with defaults 0, true
 * and true. It greys out the toggle buttons that are off, starts a random clip when music is on,
 * and shows the bonus and the next unlock threshold. Update then keeps music going, and Settings
 * reads and changes these public fields.
 */
using UnityEngine;
using System;


public class SettingsMain : MonoBehaviour
{
	public float bonusTotal;
	public bool soundOn;
	public bool musicOn;
	public AudioClip[] clipStorage;

	public SettingsMain ()
	{
	}

	// Use this for initialization
	void Start () {

	}

	void Awake () {

		//получение настроек из файла
		if (PlayerPrefs.HasKey ("bonusTotal")) {
			bonusTotal = PlayerPrefs.GetFloat ("bonusTotal");
		} else {
			bonusTotal = 0;
		}

		if (PlayerPrefs.HasKey ("soundOn")) {
			soundOn = Convert.ToBoolean (PlayerPrefs.GetInt ("soundOn"));
		} else {
			soundOn = true;
		}

		if (PlayerPrefs.HasKey ("musicOn")) {
			musicOn = Convert.ToBoolean (PlayerPrefs.GetInt ("musicOn"));
		} else {
			musicOn = true;
		}


	//интерфейс настроек

		if (!soundOn) {
			GameObject.Find("SoundOn").transform.localScale = new Vector3(1f,1f,1f);
			GameObject.Find("SoundOn").GetComponent<SpriteRenderer>().color = new Color32(118,118,118,255);
		}

		if (!musicOn) {
			GameObject.Find("MusicOn").transform.localScale = new Vector3(1f,1f,1f);
			GameObject.Find("MusicOn").GetComponent<SpriteRenderer>().color = new Color32(118,118,118,255);
		} else {

			AudioSource source = GetComponent<AudioSource>();

			// With int arguments, Random.Range excludes the upper bound, so the index runs from 0
			// to Length-1.
			source.clip = clipStorage[UnityEngine.Random.Range(0,clipStorage.Length)];

			source.Play();
		}


		GameObject.Find("YourBonus").GetComponent<TextMesh>().text = "Your bonus: " + Convert.ToString(bonusTotal) + " pt";


		float NextLevelUser = 0;

		// The thresholds are tested in ascending order, so the first one above bonusTotal is shown
		// as the next goal.
		if (bonusTotal < Main.bonusMedium) {
			NextLevelUser = Main.bonusMedium; //средний уровень
		} else if (bonusTotal < Main.bonusHard) {
			NextLevelUser = Main.bonusHard; // сложный
		} else if (bonusTotal < Main.bonusReallyHard) {
			NextLevelUser = Main.bonusReallyHard; // хардкор
		} else if (bonusTotal < Main.bonusLife) {
			NextLevelUser = Main.bonusLife; //ультрахардкор
		} else {
			NextLevelUser = 1000000; //всо бесконечность
		}

		// Any NextLevelUser that exceeds bonusLife, such as the 1000000 set once every threshold
		// is reached, shows "All opened" instead of a number.
		if (NextLevelUser <= Main.bonusLife) {
			GameObject.Find ("NextLevel").GetComponent<TextMesh> ().text = "Next level: <color=\"red\">" + Convert.ToString (NextLevelUser) + "</color> pt";
		} else {
			GameObject.Find ("NextLevel").GetComponent<TextMesh> ().text = "All opened";
		}
	
	}
	
	// Update is called once per frame
	void Update () {


		AudioSource source = GetComponent<AudioSource>();

		//постоянно проигрываем музыку
		if (musicOn) {
			// A new random track starts on the first frame after the previous one ends.
			if (!source.isPlaying) {
			//определяем рандомный трек

				source.clip = clipStorage[UnityEngine.Random.Range(0,clipStorage.Length)];

				source.Play();
			}
		}

	}
}

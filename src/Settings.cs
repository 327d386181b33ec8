/*
 * Handles clicks on the settings-scene buttons. It reads and flips the sound and music flags held
 * by the SettingsMain component on "Main Camera", and restyles the matching button sprite: scale 2
 * with dark grey for on, or scale 1 with light grey for off, the same off look SettingsMain
 * applies on load. On Back it writes bonusTotal, soundOn and musicOn to PlayerPrefs, then loads
 * "StartScene".
 */
using UnityEngine;
using System;
using Graphs;

public class Settings : MonoBehaviour
{
	public Settings ()
	{
	}

	// Use this for initialization
	void Awake () {
  
	}
	
	// Update is called once per frame
	void Update () {

	}

	//проверка нажатия на кнопку
	void OnMouseDown() {

		//массив источников звука (кнопки)
		AudioSource[] sources = GetComponents<AudioSource>();
		//камера
		GameObject cameramain = GameObject.Find("Main Camera");
		SettingsMain settingsmain = cameramain.GetComponent<SettingsMain>();

		// The button and its text label share each branch, so a click on either object gives the
		// same action.
		if (name == "Back" || name == "BackText") {
			//сохранить изменения в настройках
			PlayerPrefs.SetFloat("bonusTotal",settingsmain.bonusTotal);
			// The flags are stored as 1 or 0 through Convert.ToInt32, and SettingsMain.Awake turns
			// them back with Convert.ToBoolean.
			PlayerPrefs.SetInt("soundOn",Convert.ToInt32(settingsmain.soundOn));
			PlayerPrefs.SetInt("musicOn",Convert.ToInt32(settingsmain.musicOn));
			PlayerPrefs.Save();

			Application.LoadLevel("StartScene"); //вернуться на главную сцену


		} else if (name == "SoundOn" || name == "SoundOnText") {

			//включить/выключить звук
			if(settingsmain.soundOn) {
				settingsmain.soundOn = false;

				//выключить
				GameObject.Find("SoundOn").transform.localScale = new Vector3(1f,1f,1f);
				GameObject.Find("SoundOn").GetComponent<SpriteRenderer>().color = new Color32(118,118,118,255);

			//аудиоисточник кнопок
				sources[2].Play();


			} else {
				settingsmain.soundOn = true;

				//включить
				GameObject.Find("SoundOn").transform.localScale = new Vector3(2f,2f,1f);
				GameObject.Find("SoundOn").GetComponent<SpriteRenderer>().color = new Color32(52,52,52,255);

				//аудиоисточник кнопок
				sources[0].Play();

			}

		} else if (name == "MusicOn" || name == "MusicOnText") {

			//включить/выключить музыку
			if(settingsmain.musicOn) {
				settingsmain.musicOn = false;

				//выключить
				GameObject.Find("MusicOn").transform.localScale = new Vector3(1f,1f,1f);
				GameObject.Find("MusicOn").GetComponent<SpriteRenderer>().color = new Color32(118,118,118,255);

				AudioSource source = settingsmain.GetComponent<AudioSource>();
				// Only the music source is stopped here; SettingsMain.Update restarts it only
				// while musicOn is true, so it stays silent.
				source.Stop();

				//аудиоисточник кнопок
				sources[2].Play();


			} else {
				// No clip is started here; SettingsMain.Update sees the idle source on the next
				// frame and plays a random track.
				settingsmain.musicOn = true;

				//включить
				GameObject.Find("MusicOn").transform.localScale = new Vector3(2f,2f,1f);
				GameObject.Find("MusicOn").GetComponent<SpriteRenderer>().color = new Color32(52,52,52,255);

				//аудиоисточник кнопок
				sources[0].Play();
			}
		}
		
	}
	

}

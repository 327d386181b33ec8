using UnityEngine;

public class MenuSelect : MonoBehaviour
{
	private Main main;
	GameObject cameramain;
	
	public MenuSelect ()
	{
	}

	// Use this for initialization
	void Start () {
		cameramain = GameObject.Find("Main Camera");
		// Needs a "Main Camera" object with a Main component; main stays null otherwise.
		main = cameramain.GetComponent<Main>();
	}
	
	// Update is called once per frame
	void Update () {

	}

	//обработчик нажатия на пункт меню



	void OnMouseUp()
	{   
		// The action depends on the clicked object's name; unknown names do nothing.
		if(name == "MenuSettings"){
			Application.LoadLevel("Settings"); //переход на сцену "Настройки"
		}else if(name == "MenuHowTo"){
			Application.LoadLevel("HowTo"); //переход на сцену "Этапы разгуда"
		}else if(name == "MenuEasy"){
			PlayerPrefs.SetInt("level",0);
			PlayerPrefs.Save ();
			Application.LoadLevel("GamePlay"); //переход на сцену с игрой для легкого уровня
		}else if(name == "MenuMedium"){
			// Locked levels ignore the click; the level index 0 to 4 is saved before loading so
			// the GamePlay scene can read it.
			if(main.bonusTotal >= Main.bonusMedium){
				PlayerPrefs.SetInt("level",1);
				PlayerPrefs.Save ();
				Application.LoadLevel("GamePlay"); //переход на сцену с игрой для среднего уровня
			}
		}else if(name == "MenuHard"){
			if(main.bonusTotal >= Main.bonusHard){
				PlayerPrefs.SetInt("level",2);
				PlayerPrefs.Save ();
				Application.LoadLevel("GamePlay"); //переход на сцену с игрой для тяжелого уровня
			}
		}else if(name == "MenuReallyHard"){
			if(main.bonusTotal >= Main.bonusReallyHard){
				PlayerPrefs.SetInt("level",3);
				PlayerPrefs.Save ();
				Application.LoadLevel("GamePlay"); //переход на сцену с игрой для простотутакиобалдеть какого тяжелого уровня
			}
		}else if(name == "MenuLife"){
			if(main.bonusTotal >= Main.bonusLife){
				PlayerPrefs.SetInt("level",4);
				PlayerPrefs.Save ();
				Application.LoadLevel("GamePlay"); //переход на сцену с игрой для нечеловеческого уровня
			}
		}
	}

}

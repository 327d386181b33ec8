using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.IO;

/*
 * Класс для сериализации (экспорта) и десериализации (импорта) игр
 * 
 */

public static class SaveLoad 
{
	//статический лист со всеми играми
	public static List<GameSer> savedGames = new List<GameSer> ();
	
	//записать savedGames в файл
	public static void Save()
	{
		// на телефоне - лежит в телефоне в (Внутренняя память\Android\data\<пакет приложения>\files)
		// на компьютере - лежит в папке Assets
		string SaveDirectory;
		// The same directory rule is repeated in every method; changing one path alone would read
		// and write different files.
		if (Application.platform == RuntimePlatform.Android) {
			SaveDirectory = Application.persistentDataPath;
		} else {
			SaveDirectory = Application.dataPath;
		}

		BinaryFormatter bf = new BinaryFormatter();
		//Application.persistentDataPath - кроссплатформенный путь к файлу
		using (FileStream file = File.Create (SaveDirectory + "/player.bytes")) {
			bf.Serialize(file, SaveLoad.savedGames);
		}
	}

	//загрузить savedGames из файла
	public static void Load()
	{
		string SaveDirectory;
		if (Application.platform == RuntimePlatform.Android) {
			SaveDirectory = Application.persistentDataPath;
		} else {
			SaveDirectory = Application.dataPath;
		}

		// With no save file savedGames is left as it is.
		if (File.Exists (SaveDirectory + "/player.bytes")) 
		{
			BinaryFormatter bf = new BinaryFormatter ();
			using (FileStream file = File.Open (SaveDirectory + "/player.bytes", FileMode.Open)) {
				SaveLoad.savedGames = (List<GameSer>)bf.Deserialize (file);
			}
		}
	}

	//загрузка из конкретного имени файла
	public static void LoadFrom(string resName)
	{
		string SaveDirectory;
		if (Application.platform == RuntimePlatform.Android) {
			SaveDirectory = Application.persistentDataPath;
		} else {
			SaveDirectory = Application.dataPath;
		}

		// The file is copied out of StreamingAssets before the read, so a bundled file can be
		// loaded on first run.
		InitExtFileForUse(resName);
		string pathToFile = System.IO.Path.Combine (SaveDirectory, resName);

		if (File.Exists (pathToFile)) 
		{
			BinaryFormatter bf = new BinaryFormatter ();
			using (FileStream file = File.Open (pathToFile, FileMode.Open)) {
				SaveLoad.savedGames = (List<GameSer>)bf.Deserialize (file);
			}
		}
	}

	// Копирование ext файла из StreamingAssets
	static void InitExtFileForUse(string dbName)
	{
		string SaveDirectory;
		if(Application.platform == RuntimePlatform.Android){
			SaveDirectory = Application.persistentDataPath; 
		}else{
			SaveDirectory = Application.dataPath; 
		}

		// копирование сделано для android
		string pathToFile = System.IO.Path.Combine(SaveDirectory, dbName);
		string filePathInStreamingAssets = System.IO.Path.Combine(Application.streamingAssetsPath, dbName);

		// The file is copied again when it is missing here or when the StreamingAssets copy is
		// newer.
		if (!File.Exists (pathToFile) || File.GetLastWriteTimeUtc (filePathInStreamingAssets) > File.GetLastWriteTimeUtc (pathToFile)) {

			if (filePathInStreamingAssets.Contains ("://")) {

				WWW www = new WWW (filePathInStreamingAssets);
				while (!www.isDone);
				if (String.IsNullOrEmpty (www.error)) {
					File.WriteAllBytes (pathToFile, www.bytes);
				} else {
					Debug.Log ("ERROR: ext file " + dbName + " : " + www.error);
				}
			
			} else if (File.Exists (filePathInStreamingAssets)) {
				// Overwrites any existing copy.
				File.Copy (filePathInStreamingAssets, pathToFile, true);
			} else {
				Debug.Log ("ERROR: the file DB named " + dbName + " doesn't exist in the StreamingAssets Folder, please copy it there.");
			}
		}
	}
}


//класс игры (сериализуемый)
[Serializable]
public class GameSer
{
    public int Level { get; set; } //уровень (легкий, средний, тяжелый, етс.)
    public int Number { get; set; } //номер игры (1, 2, 3, ...)
    public int BonusForComplete { get; set; } //сколько бонусов игрок получил за игру
	public bool Complete {get;set;} //true -если игра завершена (не на пропусках)
	public bool CompleteToChromatic {get; set;}
	/// <summary>
	/// BinaryFormatter needs every type in this graph, nodes and edges included, to be
	/// serializable.
	/// </summary>
	public Graphs.Graph<string,string> graph;

    public GameSer(int level, int number, Graphs.Graph<string, string> g)
    {
        Level = level;
        Number = number;
        graph = g;
    }
}

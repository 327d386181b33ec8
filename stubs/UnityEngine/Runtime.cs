// Stand-in for the Unity engine, which cannot run here: the screen, input, time, application,
// preferences and file access that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum KeyCode { Escape, Menu }

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static KeyCode? keyDown;

		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
	}

	public static class GUI
	{
		public static void Label(Rect position, string text) { Engine.labels.Add(text); }
	}

	// Each frame lasts a fixed 1/60 s; game time is scaled by timeScale.
	public static class Time
	{
		internal static double now, realNow;
		public static float timeScale = 1;
		public static float time { get { return (float)now; } }
		public static float realtimeSinceStartup { get { return (float)realNow; } }
		public static float fixedDeltaTime { get { return 1 / 60f; } }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public enum RuntimePlatform { Android, WindowsEditor, LinuxPlayer }

	public static class Application
	{
		static string data, persistent, streaming;

		// Android is the game's target.
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static string loadedLevelName { get; internal set; }
		public static event Action quitting;

		public static string dataPath
		{
			get { return data ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets"); }
			set { data = value; }
		}

		public static string persistentDataPath { get { return persistent ?? dataPath; } set { persistent = value; } }

		public static string streamingAssetsPath
		{
			get { return streaming ?? Path.Combine(dataPath, "StreamingAssets"); }
			set { streaming = value; }
		}

		// The scene is changed at the end of the frame.
		public static void LoadLevel(string name) { Engine.pendingScene = name; }

		public static void Quit()
		{
			if (quitting != null) quitting();
		}
	}

	// Held in memory; Save writes them to a text file in persistentDataPath, read back at first use.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null && loadedFrom == FilePath) return values;
				loadedFrom = FilePath;
				values = new Dictionary<string, object>();
				if (File.Exists(loadedFrom))
				{
					foreach (var line in File.ReadAllLines(loadedFrom))
					{
						var parts = line.Split('\t');
						if (parts[1] == "int") values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
						else values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : 0; }

		public static float GetFloat(string key) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : 0; }

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void SetFloat(string key, float value) { Values[key] = value; }

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in Values)
			{
				string type = pair.Value is int ? "int" : "float";
				lines.Add(pair.Key + "\t" + type + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllLines(FilePath, lines);
		}
	}

	// Reads file:// addresses; there is no network here, so any other address answers an error.
	public class WWW
	{
		public byte[] bytes;
		public string error;
		public bool isDone = true;

		public WWW(string url)
		{
			try
			{
				var uri = new Uri(url);
				if (!uri.IsFile) error = "no network: " + url;
				else bytes = File.ReadAllBytes(uri.LocalPath);
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}

	// The game ships no art here: every asset asked for is a blank one of the asked type.
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			var asset = (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = path;
			return asset;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform { }
}

/*
 * Reads commands from standard input, one per line, and turns each into calls on Engine. frames
 * advances time, tap and drag send mouse messages to an object found by name, key and pause inject
 * input, and show prints the scene's state. The loop ends on quit, at end of input, or once a
 * script calls Application.Quit, which raises quitting and sets the flag that both the read loop
 * and the frames loop check.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: loads the first scene, then runs the typed commands, one a line:
/// frames N, tap NAME, drag NAME X Y, key Escape|Menu, pause on|off, show, quit.
/// </summary>
public static class Program {
	public static int Main(string[] args) {
		bool quit = false;
		Application.quitting += () => quit = true;
		Engine.SceneBuilder = Scenes.Build;
		// With no argument the game starts in StartScene, as a normal launch does.
		Engine.LoadScene(args.Length > 0 ? args[0] : "StartScene");
		string line;
		while(!quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0) continue;
			// The words after the command, joined by single spaces, so a name with spaces is
			// matched as typed: "tap Main Camera" looks up "Main Camera".
			string rest = string.Join(" ", words.Skip(1));
			if(words[0] == "quit") break;
			else if(words[0] == "show") Show();
			else if(words[0] == "frames" && words.Length == 2) {
				// A count of zero or less runs no frame, and the loop stops early if a frame quits
				// the game.
				for(int i = int.Parse(words[1]); i > 0 && !quit; i--) Engine.Frame();
			} else if(words[0] == "tap") {
				GameObject go = Find(rest);
				if(go != null) Engine.Tap(go);
			} else if(words[0] == "drag" && words.Length >= 4) {
				// The name is every word between drag and the last two, which are the coordinates:
				// "drag Menu Circle 1.5 -2" finds "Menu Circle" and moves it to (1.5, -2).
				GameObject go = Find(string.Join(" ", words.Skip(1).Take(words.Length - 3)));
				// The invariant culture makes a dot the decimal mark whatever the machine's
				// locale.
				float x = float.Parse(words[words.Length - 2], CultureInfo.InvariantCulture);
				float y = float.Parse(words[words.Length - 1], CultureInfo.InvariantCulture);
				if(go != null) Engine.Drag(go, new Vector3(x, y, 0));
			} else if(words[0] == "key" && (rest == "Escape" || rest == "Menu")) {
				Engine.Key(rest == "Escape" ? KeyCode.Escape : KeyCode.Menu);
			} else if(words[0] == "pause" && (rest == "on" || rest == "off")) {
				Engine.Pause(rest == "on");
			} else {
				Console.WriteLine("unknown command: " + line);
			}
		}
		return 0;
	}

	static GameObject Find(string name) {
		GameObject go = GameObject.Find(name);
		// A null result makes tap and drag skip the command after this message.
		if(go == null) Console.WriteLine("no active object named " + name);
		return go;
	}

	// The screen as text: each active object, the GUI labels, the sounds started since last time.
	static void Show() {
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach(GameObject go in Engine.ActiveObjects) {
			string text = go.name + " at " + go.transform.position;
			// Scale is printed only when it differs from one, by Vector3's equality with its small
			// tolerance.
			if(go.transform.localScale != new Vector3(1, 1, 1)) text += " scale " + go.transform.localScale;
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			if(sprite != null) text += " color " + sprite.color;
			TextMesh mesh = go.GetComponent<TextMesh>();
			if(mesh != null) text += " text \"" + mesh.text + "\"";
			LineRenderer line = go.GetComponent<LineRenderer>();
			// Only an enabled line with at least one point is printed.
			if(line != null && line.enabled && line.points.Count > 0) text += " line " + string.Join(" ", line.points);
			Halo halo = go.GetComponent<Halo>();
			if(halo != null && halo.enabled) text += " halo";
			Console.WriteLine("  " + text);
		}
		foreach(string label in Engine.Labels) Console.WriteLine("label \"" + label + "\"");
		foreach(string sound in Engine.TakeSounds()) Console.WriteLine("sound " + sound);
	}
}

/*
 * Builds each scene's objects in code. Engine.LoadScene calls Build through SceneBuilder with its
 * building flag set, so no Awake runs while objects are made, and fields set right after
 * AddComponent are in place before Awake. Each builder makes objects through Make, which adds the
 * components in the order given. Text adds a TextMesh, and MainCamera adds the camera with its
 * scripts. An unknown scene name throws ArgumentException.
 */
using System;
using UnityEngine;

/// <summary>
/// Builds the four scenes the scripts name, in place of the engine's scene files: the objects the
/// scripts find by name, with the components and scripts they read. Missing art is blank.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The dark grey for nodes, texts and buttons. Swatch 0 repeats it, so box Color0 carries the
	/// colour of an unpainted node.
	/// </summary>
	static readonly Color32 nodeColor = new Color32(52, 52, 52, 255);
	static readonly Color32[] swatches = {
		nodeColor, new Color32(220, 50, 50, 255), new Color32(240, 150, 40, 255), new Color32(230, 210, 40, 255),
		new Color32(60, 170, 70, 255), new Color32(50, 180, 200, 255), new Color32(50, 90, 220, 255),
		new Color32(140, 70, 200, 255), new Color32(230, 100, 170, 255)
	};

	public static void Build(string scene) {
		if(scene == "StartScene") StartScene();
		else if(scene == "GamePlay") GamePlay();
		else if(scene == "HowTo") HowTo();
		else if(scene == "Settings") Settings();
		else throw new ArgumentException("No scene named " + scene);
	}

	/// <summary>
	/// Order matters: GetComponent returns the first match, and an AudioSource's index in the
	/// sounds that show prints comes from this order. The first AudioSource on node "0" is reported
	/// as #0 and the second as #1.
	/// </summary>
	static GameObject Make(string name, float x, float y, params Type[] components) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		foreach(Type type in components) go.AddComponent(type);
		return go;
	}

	/// <summary>
	/// Camera.main finds this object by its name. It is placed back to z -10, since Make puts every
	/// object at z 0.
	/// </summary>
	static GameObject MainCamera(params Type[] scripts) {
		GameObject camera = Make("Main Camera", 0, 0, typeof(Camera));
		camera.transform.position = new Vector3(0, 0, -10);
		foreach(Type type in scripts) camera.AddComponent(type);
		return camera;
	}

	static AudioClip[] Clips(string name, int count) {
		AudioClip[] clips = new AudioClip[count];
		// Names are numbered from 1: Clips("music", 3) gives music1, music2 and music3.
		for(int i = 0; i < count; i++) clips[i] = new AudioClip { name = name + (i + 1) };
		return clips;
	}

	static void Bounces() {
		// Four empty objects at the origin, named bounce-top, bounce-bottom, bounce-left and
		// bounce-right.
		foreach(string side in new[] { "top", "bottom", "left", "right" }) Make("bounce-" + side, 0, 0);
	}

	static GameObject Text(string name, float x, float y, string text, params Type[] components) {
		GameObject go = Make(name, x, y, components);
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		mesh.color = nodeColor;
		return go;
	}

	static void StartScene() {
		// The clips are assigned after AddComponent but before Main's Awake, because Awake waits
		// for the whole scene.
		MainCamera(typeof(AudioSource), typeof(Main), typeof(HradwareEvents)).GetComponent<Main>().clipStorage = Clips("music", 3);
		Bounces();
		Make("0", 0, 0, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(AudioSource), typeof(AudioSource), typeof(GraphNode))
			.GetComponent<SpriteRenderer>().color = nodeColor;
		string[] labels = { "MenuSettings", "Settings", "MenuEasy", "Easy", "MenuMedium", "Medium", "MenuHard", "Hard",
			"MenuReallyHard", "Really Hard", "MenuLife", "Life", "MenuHowTo", "How to" };
		// Pairs of object name and shown text. Integer i / 2 gives rows y = 3, 2, 1, 0, -1, -2, -3
		// at x 2 for the seven items.
		for(int i = 0; i < labels.Length; i += 2)
			Text(labels[i], 2, 3 - i / 2, labels[i + 1], typeof(LineRenderer), typeof(Rigidbody2D), typeof(MenuSelect));
	}

	static void GamePlay() {
		GameObject camera = MainCamera(typeof(AudioSource), typeof(AudioSource), typeof(Game), typeof(Adv), typeof(HradwareEvents));
		camera.GetComponent<Game>().clipStorage = Clips("music", 3);
		camera.GetComponent<Game>().clipStorageDrop = Clips("drop", 3);
		// The attempts counter sits top left, with its glow off.
		Text("Attempt", -8, 4.5f, "", typeof(Halo)).GetComponent<Halo>().enabled = false;
		Bounces();
		Make("MenuCircle", 0, 0, typeof(SpriteRenderer), typeof(AudioSource), typeof(AudioSource), typeof(GameMenuCircle))
			.GetComponent<SpriteRenderer>().color = new Color32(52, 52, 52, 164);
		GameObject node = Make("0", -4, 0, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Halo), typeof(AudioSource), typeof(GameGraphNode));
		node.GetComponent<SpriteRenderer>().color = nodeColor;
		node.GetComponent<Halo>().enabled = false;
		for(int i = 0; i < swatches.Length; i++) {
			// Boxes run from x -8 for i 0 to x 1.6 for i 8 along y -4.4. Each box keeps its swatch
			// index in GameColorBox.color.
			GameObject box = Make("Color" + i, -8 + i * 1.2f, -4.4f, typeof(SpriteRenderer), typeof(AudioSource), typeof(AudioSource), typeof(GameColorBox));
			box.GetComponent<SpriteRenderer>().color = swatches[i];
			box.GetComponent<GameColorBox>().color = i;
		}
		string[] items = { "MenuMenu", "Menu", "MenuNew", "New", "MenuReload", "Reload", "MenuStayHere", "Stay here", "MenuChangeLevel", "Play" };
		for(int i = 0; i < items.Length; i += 2) {
			GameObject item = Text(items[i], 0, -8, items[i + 1], typeof(LineRenderer), typeof(AudioSource), typeof(GameMenuText));
			// Each item starts below the view at y -8. Its z is set to -2 here because Make always
			// sets z to 0.
			item.transform.position = new Vector3(0, -8, -2);
			item.GetComponent<LineRenderer>().enabled = false;
		}
		// Texts are parented after creation. The parent setter keeps their world position, so the
		// "Bonus" text stays at (25, 1) and later moves with Complete.
		Transform complete = Make("Complete", 25, 0).transform;
		Transform newLevelOpened = Make("NewLevelOpened", -25, 25).transform;
		Make("AttemptFinish", 0, -25);
		Text("Bonus", 25, 1, "").transform.parent = complete;
		Text("YourBonus", 25, 0, "").transform.parent = complete;
		Text("NextLevelIn", 25, -1, "").transform.parent = complete;
		Text("CongratNewLevelName", -25, 25, "").transform.parent = newLevelOpened;
		Make("Sorry", 0, 0, typeof(AudioSource), typeof(AudioSource));
		Make("Congrat", 0, 0, typeof(AudioSource));
	}

	static void HowTo() {
		MainCamera(typeof(AudioSource), typeof(HowTo), typeof(HradwareEvents)).GetComponent<HowTo>().clipStorage = Clips("music", 3);
		Make("NextTip", 7, -4, typeof(HowToMenu));
		Make("PrevTip", -7, -4, typeof(HowToMenu));
		Make("Menu", 0, -4, typeof(AudioSource), typeof(HowToMenu));
		float[] x = { 0, 0, 25, 25, 25 };
		// y = 2 - 3 * (i % 2) alternates between 2 and -1. Tip1 is at (0, 2), Tip2 at (0, -1),
		// Tip3 at (25, 2), Tip4 at (25, -1) and Tip5 at (25, 2).
		for(int i = 0; i < x.Length; i++) Make("Tip" + (i + 1), x[i], 2 - 3 * (i % 2));
	}

	static void Settings() {
		MainCamera(typeof(AudioSource), typeof(SettingsMain), typeof(HradwareEvents)).GetComponent<SettingsMain>().clipStorage = Clips("music", 3);
		string[] buttons = { "Back", "SoundOn", "MusicOn" };
		for(int i = 0; i < buttons.Length; i++) {
			// Each button and its text, one row apart: y 2, 0 and -2. Both carry three
			// AudioSources and a Settings script.
			Make(buttons[i], -3, 2 - 2 * i, typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(Settings));
			Make(buttons[i] + "Text", 0, 2 - 2 * i, typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(Settings));
		}
		foreach(string name in new[] { "SoundOn", "MusicOn" }) {
			// Find succeeds because every object is still active while the scene is built.
			GameObject button = GameObject.Find(name);
			button.AddComponent<SpriteRenderer>().color = nodeColor;
			// x and y are doubled and z stays 1.
			button.transform.localScale = new Vector3(2, 2, 1);
		}
		Text("YourBonus", 0, -3, "");
		Text("NextLevel", 0, -4, "");
	}
}

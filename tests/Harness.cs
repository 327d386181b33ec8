using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine stand-in's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the scenes as the player does (its scene builders, the stand-in's frame loop, taps and
/// keys), with the data paths in a temporary folder and the shipped StreamingAssets.
/// </summary>
public abstract class Harness : IDisposable {
	readonly string folder = Path.Combine(Path.GetTempPath(), "graphs-" + Guid.NewGuid().ToString("N"));

	protected Harness() {
		Directory.CreateDirectory(folder);
		Application.dataPath = folder;
		Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		Application.platform = RuntimePlatform.Android;
		Time.timeScale = 1;
		SaveLoad.savedGames = new List<GameSer>();
		Engine.SceneBuilder = Scenes.Build;
		Engine.TakeSounds();
	}

	public void Dispose() {
		Directory.Delete(folder, true);
	}

	protected static void Open(string scene, float bonus = 0, int level = 0) {
		PlayerPrefs.SetFloat("bonusTotal", bonus);
		PlayerPrefs.SetInt("level", level);
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static void Frames(int count) { for(int i = 0; i < count; i++) Engine.Frame(); }

	protected static void Tap(string name) {
		GameObject go = Find(name);
		Assert.True(go != null, name + " is not on screen");
		Engine.Tap(go);
	}

	protected static Game Game { get { return Find("Main Camera").GetComponent<Game>(); } }

	protected static Vector3 Position(string name) { return Find(name).transform.position; }

	protected static Color32 ColorOf(string name) { return Find(name).GetComponent<SpriteRenderer>().color; }

	protected static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }

	protected static bool HaloOn(GameObject go) { return ((Behaviour)go.GetComponent("Halo")).enabled; }

	// A proper colouring: each node takes the lowest colour none of its neighbours has.
	protected static Dictionary<string, int> Greedy(Graphs.Graph<string, string> graph) {
		var colours = new Dictionary<string, int>();
		foreach(string node in graph.Nodes) {
			int c = 1;
			while(graph.GetNodesTo(node).Any(n => colours.ContainsKey(n) && colours[n] == c)) c++;
			colours[node] = c;
		}
		return colours;
	}
}

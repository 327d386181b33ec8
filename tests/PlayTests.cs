/*
 * Drives each scene the way the player does, through the Harness helpers: every test opens a scene
 * with a chosen bonus total and level, taps objects by name, runs frames and then checks
 * positions, colours, texts, sounds, stored preferences and the loaded scene name. The start
 * screen tests cover the menu graph, its labels and its bonus gates. The game play tests cover
 * prepared and generated boards, painting, attempts, completion and the in-game menu. The rest
 * cover HowTo, Settings, hardware keys, pause, saving, the graph class and the Timer coroutines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Graphs;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the game offers, run as the player runs it.
/// </summary>
public class PlayTests : Harness {
	/// <summary>
	/// Names of the seven menu circles, in the exact order the start screen's graph must list its
	/// nodes.
	/// </summary>
	static readonly string[] circles = { "0", "1", "2", "3", "4", "5", "6" };

	[Fact]
	public void StartScreenLaysOutTheMenuGraph() {
		Open("StartScene");
		Frames(120);
		Main main = Find("Main Camera").GetComponent<Main>();
		// The menu graph has seven nodes and twelve edges, and circle 1 touches exactly 0, 2 and
		// 6. The neighbours are sorted first, so the order GetNodesTo returns them in does not
		// matter.
		Assert.Equal(circles, main.graph.Nodes.ToArray());
		Assert.Equal(12, main.graph.Edges.Count());
		Assert.Equal(new[] { "0", "2", "6" }, main.graph.GetNodesTo("1").OrderBy(n => n));
		// Positions are sampled after 120 frames. One more frame may then move each circle by less
		// than 0.05, and no two circles may lie within 0.5 of each other.
		Vector3[] before = circles.Select(Position).ToArray();
		Frames(1);
		for(int i = 0; i < circles.Length; i++) {
			Assert.True((Position(circles[i]) - before[i]).magnitude < 0.05f, "circle " + i + " still moving");
			for(int j = 0; j < i; j++) Assert.True((before[i] - before[j]).magnitude > 0.5f);
		}
		// The easy label's line has its third point on circle 1's position.
		Assert.Equal(Position("1"), Find("MenuEasy").GetComponent<LineRenderer>().points[2]);
		// With a bonus total of 0, circles 2 to 5 are grey 118 and circle 6 is dark 52.
		foreach(string c in new[] { "2", "3", "4", "5" }) Assert.Equal(new Color32(118, 118, 118, 255), ColorOf(c));
		Assert.Equal(new Color32(52, 52, 52, 255), ColorOf("6"));
		Assert.True(Find("Main Camera").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void StartScreenTapsShowTheCircleLabelAndDrag() {
		Open("StartScene");
		// Drops the sounds queued while the scene opened, so the later check sees only the sounds
		// of the two taps.
		Engine.TakeSounds();
		// Tapping circle 2 scales it to 1.4 and leaves circle 1 at 1. The medium label replaces
		// the easy one.
		Tap("2");
		Assert.Equal(new Vector3(1.4f, 1.4f, 1), Find("2").transform.localScale);
		Assert.Equal(new Vector3(1, 1, 1), Find("1").transform.localScale);
		Assert.NotNull(Find("MenuMedium"));
		Assert.Null(Find("MenuEasy"));
		Tap("1");
		// One sound is recorded per tap, in tap order.
		Assert.Equal(new[] { "2#1", "1#0" }, Engine.TakeSounds());
		// A drag puts the circle exactly on the drag target.
		Engine.Drag(Find("0"), new Vector3(3, 2, 0));
		Assert.Equal(new Vector3(3, 2, 0), Position("0"));
	}

	/// <summary>
	/// Each row gives a circle, its menu label, the bonus total that opens it and the level index
	/// it stores. One point short, the tap keeps StartScene loaded. At the exact total GamePlay
	/// loads, so the gate is inclusive: for example, 199 stays and 200 opens the MenuHard row.
	/// </summary>
	[Theory]
	[InlineData("2", "MenuMedium", 10, 1)]
	[InlineData("3", "MenuHard", 200, 2)]
	[InlineData("4", "MenuReallyHard", 600, 3)]
	[InlineData("5", "MenuLife", 1500, 4)]
	public void StartScreenMenuOpensLevelsFromTheirBonus(string circle, string label, float bonus, int level) {
		Open("StartScene", bonus - 1);
		Tap(circle);
		Tap(label);
		Assert.Equal("StartScene", Application.loadedLevelName);
		Open("StartScene", bonus);
		Tap(circle);
		Tap(label);
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Assert.Equal(level, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void StartScreenMenuOpensEasySettingsAndHowTo() {
		// MenuEasy opens GamePlay even though level 3 is stored, and it writes level 0 back.
		Open("StartScene", 0, 3);
		Tap("MenuEasy");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("level"));
		Open("StartScene");
		// The Settings and HowTo labels are reached by tapping circles 0 and 6 first.
		Tap("0");
		Tap("MenuSettings");
		Assert.Equal("Settings", Application.loadedLevelName);
		Open("StartScene");
		Tap("6");
		Tap("MenuHowTo");
		Assert.Equal("HowTo", Application.loadedLevelName);
	}

	[Fact]
	public void NewGameServesPreparedGamesThenGeneratesWithAttempts() {
		// At level 0 the first prepared game is served: number 1, four nodes and chromatic number
		// 3. Colour objects Color0 to Color3 exist but Color4 does not, there is one line per
		// edge, and there is no attempt counter.
		Open("GamePlay");
		Assert.Equal(1, Game.game.Number);
		Assert.Equal(4, Game.graph.Count);
		Assert.Equal(3, Game.graph.ChromaticNumber);
		Assert.Equal(new[] { true, true, true, true, false }, Enumerable.Range(0, 5).Select(i => Find("Color" + i) != null));
		Assert.Equal(Game.graph.Edges.Count(), Game.edges.Count);
		Assert.Null(Find("Attempt"));

		// The interstitial can only be seen through the line it writes to the console, so output
		// is captured here. The finally block restores the console even when an assertion fails.
		var output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			// Level 1 generates seven or eight nodes, starts with two attempts and shows a colour
			// button numbered by the chromatic number. The first game shows no interstitial;
			// calling NewGame afterwards does.
			Open("GamePlay", 0, 1);
			Assert.InRange(Game.graph.Count, 7, 8);
			Assert.Equal("2", Text("Attempt"));
			Assert.NotNull(Find("Color" + Game.graph.ChromaticNumber));
			Assert.DoesNotContain("interstitial shown", output.ToString());
			Game.NewGame();
			Assert.Contains("interstitial shown", output.ToString());
		} finally {
			Console.SetOut(console);
		}
	}

	[Fact]
	public void BoardStaysOnScreenAndNodesSelectAndDrag() {
		// After 120 frames every node must lie at least 0.2 inside the game's right and top
		// bounds, mirrored about the origin. No two nodes may be within 0.3 of each other.
		Open("GamePlay", 0, 1);
		Frames(120);
		Game game = Game;
		foreach(GameObject node in game.nodes) {
			Vector3 p = node.transform.position;
			Assert.InRange(p.x, -game.right + 0.2f, game.right - 0.2f);
			Assert.InRange(p.y, -game.top + 0.2f, game.top - 0.2f);
			foreach(GameObject other in game.nodes)
				if(other != node) Assert.True((other.transform.position - p).magnitude > 0.3f);
		}
		// A line is matched to its edge by a name equal to the edge data. Its first point is the
		// start node's position moved one unit along z.
		Edge<string, string> edge = game.graph.Edges.First();
		LineRenderer line = game.edges.First(l => l.name == edge.Data);
		Assert.Equal(Position(edge.Start) + new Vector3(0, 0, 1), line.points[0]);
		// A tap selects a node and enlarges it to 1.4. Dragging another node moves that node and
		// returns the selected one to scale 1.
		Tap("1");
		Assert.Equal(Find("1"), game.selectedNode);
		Assert.Equal(new Vector3(1.4f, 1.4f, 1), Find("1").transform.localScale);
		Engine.Drag(Find("2"), new Vector3(2, -1, 0));
		Assert.Equal(new Vector3(2, -1, 0), Position("2"));
		Assert.Equal(new Vector3(1, 1, 1), Find("1").transform.localScale);
	}

	[Fact]
	public void PaintingTakesFreeColoursAndClashesCostAttempts() {
		// Painting both ends of the first edge with Color1 is a clash. Both ends get their halo,
		// attempts drop from 2 to 1 and the attempt counter gets its halo too.
		Open("GamePlay", 0, 1);
		Edge<string, string> edge = Game.graph.Edges.First();
		Tap(edge.Start);
		Tap("Color1");
		Assert.Equal(ColorOf("Color1"), ColorOf(edge.Start));
		Tap(edge.End);
		Tap("Color1");
		Assert.True(HaloOn(Find(edge.Start)) && HaloOn(Find(edge.End)));
		Assert.Equal("1", Text("Attempt"));
		Assert.True(HaloOn(Find("Attempt")));
		// The next two Color1 taps use up the attempts and the end node disappears at once. After
		// 70 frames the AttemptFinish banner is centred. About 240 frames later the board is back,
		// with user colours reset to 0, the dark colour restored and attempts refilled to 2.
		Tap("Color1");
		Tap("Color1");
		Assert.Null(Find(edge.End));
		Frames(70);
		Assert.Equal(Vector3.zero, Position("AttemptFinish"));
		Frames(240);
		Assert.NotNull(Find(edge.Start));
		Assert.Equal(new Color32(52, 52, 52, 255), ColorOf(edge.Start));
		Assert.Equal(0, Game.graph.getColorUser(edge.Start));
		Assert.Equal("2", Text("Attempt"));
	}

	[Fact]
	public void CompletionDropsNodesAddsBonusAndShowsTheBanner() {
		// Greedy gives a proper colouring of the prepared four-node game, so every paint is
		// accepted. After 200 frames one node is left in game.nodes and bonusTotal has gone from 0
		// to 4. Both bonus texts show 4, and 10 is shown as the next level's threshold.
		Open("GamePlay");
		foreach(var paint in Greedy(Game.graph)) {
			Tap(paint.Key);
			Tap("Color" + paint.Value);
		}
		Frames(200);
		Assert.Single(Game.nodes);
		Assert.Equal(4, PlayerPrefs.GetFloat("bonusTotal"));
		Assert.Equal(Vector3.zero, Position("Complete"));
		Assert.Contains(">4<", Text("Bonus"));
		Assert.Contains(">4<", Text("YourBonus"));
		Assert.Contains(">10<", Text("NextLevelIn"));
	}

	[Fact]
	public void GameMenuOpensClosesAndFollowsTheMenuKey() {
		// Opening the menu slides its items into place within 70 frames, darkens the circle and
		// enables MenuNew's line. Tapping a board node closes the menu and moves MenuNew to (0,
		// -8, -2). The Menu key shows the menu again, and tapping the circle hides it.
		Open("GamePlay");
		Tap("MenuCircle");
		Frames(70);
		Assert.Equal(new Vector3(3.75f, -4.85f, -2), Position("MenuMenu"));
		Assert.Equal(new Vector3(6.2f, -1.8f, -2), Position("MenuReload"));
		Assert.Equal(new Color32(52, 52, 52, 255), ColorOf("MenuCircle"));
		Assert.True(Find("MenuNew").GetComponent<LineRenderer>().enabled);
		Tap("1");
		Frames(70);
		Assert.Equal(new Vector3(0, -8, -2), Position("MenuNew"));
		Engine.Key(KeyCode.Menu);
		Assert.True(Find("MenuCircle").GetComponent<GameMenuCircle>().menuVisible);
		Tap("MenuCircle");
		Assert.False(Find("MenuCircle").GetComponent<GameMenuCircle>().menuVisible);
	}

	[Fact]
	public void GameMenuItemsReloadStartNewAndLeave() {
		// Reload clears the user colour of node 1. MenuNew replaces the graph object. MenuStayHere
		// keeps level 1, while MenuChangeLevel moves to level 2. MenuMenu writes the in-memory
		// bonus of 42 to PlayerPrefs before StartScene loads.
		Open("GamePlay", 0, 1);
		Tap("1");
		Tap("Color1");
		Tap("MenuReload");
		Assert.Equal(0, Game.graph.getColorUser("1"));
		Assert.Equal(new Color32(52, 52, 52, 255), ColorOf("1"));
		Graph<string, string> first = Game.graph;
		Tap("MenuNew");
		Assert.NotSame(first, Game.graph);
		Tap("MenuStayHere");
		Assert.Equal(1, Game.level);
		Tap("MenuChangeLevel");
		Assert.Equal(2, Game.level);
		Game.bonusTotal = 42;
		Tap("MenuMenu");
		Assert.Equal("StartScene", Application.loadedLevelName);
		Assert.Equal(42, PlayerPrefs.GetFloat("bonusTotal"));
	}

	[Fact]
	public void HowToSlidesItsPages() {
		// After one NextTip and 130 frames, Tip3 is centred and Tip1 sits at -25. A second NextTip
		// centres Tip5 and removes NextTip. Two PrevTip taps before the frames run bring Tip2 back
		// to 0, with Tip3 at 25, and remove PrevTip.
		Open("HowTo");
		Assert.Null(Find("PrevTip"));
		Tap("NextTip");
		Frames(130);
		Assert.Equal(-25, Position("Tip1").x);
		Assert.Equal(0, Position("Tip3").x);
		Tap("NextTip");
		Frames(130);
		Assert.Null(Find("NextTip"));
		Assert.Equal(0, Position("Tip5").x);
		Tap("PrevTip");
		Tap("PrevTip");
		Frames(130);
		Assert.Equal(0, Position("Tip2").x);
		Assert.Equal(25, Position("Tip3").x);
		Assert.Null(Find("PrevTip"));
		Tap("Menu");
		Assert.Equal("StartScene", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsShowTheBonusAndToggleSoundAndMusic() {
		// A bonus of 250 lies between the 200 and 600 gates, so 600 is shown as the next level.
		// Tapping SoundOn and MusicOnText stops the camera's music and greys the music circle, and
		// Back stores both flags as 0. At 1500 the text reads "All opened".
		Open("Settings", 250);
		Assert.Equal("Your bonus: 250 pt", Text("YourBonus"));
		Assert.Contains(">600<", Text("NextLevel"));
		AudioSource music = Find("Main Camera").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Tap("SoundOn");
		Tap("MusicOnText");
		Assert.False(music.isPlaying);
		Assert.Equal(new Color32(118, 118, 118, 255), ColorOf("MusicOn"));
		Assert.Equal(new Vector3(1, 1, 1), Find("SoundOn").transform.localScale);
		Tap("Back");
		Assert.Equal("StartScene", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("soundOn"));
		Assert.Equal(0, PlayerPrefs.GetInt("musicOn"));
		Open("Settings", 1500);
		Assert.Equal("All opened", Text("NextLevel"));
	}

	[Fact]
	public void HardwareKeysChangeScenesAndPauseStopsTime() {
		// The Menu key in HowTo and Escape in GamePlay both go to StartScene, and Escape there
		// raises Application.quitting. Pausing sets timeScale to 0, shows only the "Game paused"
		// label, and lets Time.time advance less than 0.02 over three frames.
		Open("HowTo");
		Engine.Key(KeyCode.Menu);
		Assert.Equal("StartScene", Application.loadedLevelName);
		Open("GamePlay");
		Engine.Key(KeyCode.Escape);
		Assert.Equal("StartScene", Application.loadedLevelName);
		bool quit = false;
		Action onQuit = () => quit = true;
		Application.quitting += onQuit;
		Engine.Key(KeyCode.Escape);
		Application.quitting -= onQuit;
		Assert.True(quit);
		float time = Time.time;
		Engine.Pause(true);
		Frames(3);
		Assert.Equal(new[] { "Game paused" }, Engine.Labels);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Time.time - time < 0.02f);
		Engine.Pause(false);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SaveLoadRoundTripsAndCopiesFromStreamingAssets() {
		// A one-game list is saved, cleared and loaded again, keeping its number 7 and its node
		// "a". LoadFrom copies levels.bytes into the persistent data path and yields games 1, 2
		// and 3. A missing file leaves that list of three unchanged.
		var graph = new Graph<string, string>(false, false);
		graph.Add("a");
		SaveLoad.savedGames = new List<GameSer> { new GameSer(2, 7, graph) };
		SaveLoad.Save();
		SaveLoad.savedGames = new List<GameSer>();
		SaveLoad.Load();
		Assert.Equal(7, SaveLoad.savedGames.Single().Number);
		Assert.Equal(new[] { "a" }, SaveLoad.savedGames[0].graph.Nodes);
		SaveLoad.LoadFrom("levels.bytes");
		Assert.Equal(new[] { 1, 2, 3 }, SaveLoad.savedGames.Select(g => g.Number));
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "levels.bytes")));
		SaveLoad.LoadFrom("missing.bytes");
		Assert.Equal(3, SaveLoad.savedGames.Count);
	}

	[Fact]
	public void GraphAddsQueriesAndRemovesNodesAndEdges() {
		// On the path a-b-c, edge b-c is found from either end, c is a's only unconnected node,
		// GetEdge looks edges up by their data, and two colours suffice. setColorUser refuses a
		// neighbour's colour by returning that neighbour, b. Removing a-c fails because it never
		// existed, b-a is removed from the reverse end, and removing c takes edge b-c with it.
		var graph = new Graph<string, string>(false, false);
		foreach(string n in new[] { "a", "b", "c" }) graph.Add(n);
		graph.AddEdge("a", "b", "a-b");
		graph.AddEdge("b", "c", "b-c");
		Assert.True(graph.ContainsEdge("c", "b"));
		Assert.Equal(new[] { "a", "c" }, graph.GetNodesTo("b").OrderBy(n => n));
		Assert.Equal(new[] { "c" }, graph.GetUnconectedNodes("a"));
		Assert.Equal("c", graph.GetEdge("b-c").End);
		Assert.Equal(2, graph.Coloring());
		graph.setColorUser("b", 1);
		Assert.Equal("b", graph.setColorUser("a", 1));
		Assert.False(graph.RemoveEdge("a", "c"));
		Assert.True(graph.RemoveEdge("b", "a"));
		Assert.True(graph.Remove("c"));
		Assert.Empty(graph.Edges);
		Assert.Equal(new[] { "a", "b" }, graph.Nodes);
	}

	[Fact]
	public void TimerCallsBackAfterDelaysRepeatsRealTimeAndFrameEnd() {
		// Four timers start together, and after one frame only the NextFrame one has fired. During
		// 62 paused frames only the realtime timer fires, because scaled time is stopped. After
		// resuming, 100 frames give the 0.5 s repeat, then the 1 s one-shot, then two more
		// repeats.
		Open("HowTo");
		MonoBehaviour host = Find("Main Camera").GetComponent<HowTo>();
		var calls = new List<string>();
		host.StartCoroutine(Timer.Start(1, () => calls.Add("once")));
		host.StartCoroutine(Timer.Start(0.5f, true, () => calls.Add("repeat")));
		host.StartCoroutine(Timer.StartRealtime(1, () => calls.Add("real")));
		host.StartCoroutine(Timer.NextFrame(() => calls.Add("frame")));
		Frames(1);
		Assert.Equal(new[] { "frame" }, calls);
		Engine.Pause(true);
		Frames(62);
		Assert.Equal(new[] { "frame", "real" }, calls);
		Engine.Pause(false);
		Frames(100);
		Assert.Equal(new[] { "frame", "real", "repeat", "once", "repeat", "repeat" }, calls);
	}
}

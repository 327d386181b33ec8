/*
 * Checks the rules under play directly on Graph, GraphStr, Game and AAnimator, without taps:
 * colouring counts, refused user colours, edge and node checks, generation limits, bonus and level
 * unlocking, attempts per level, and animation timing and replacement. Build numbers the nodes
 * from 0 to count - 1 and gives each edge its own "start-end" string as data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Graphs;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and error paths that play rests on.
/// </summary>
public class RuleTests : Harness {
	/// <summary>
	/// Each edge string such as "0-1" is split at the dash for its ends, and the whole string is
	/// kept as the edge data.
	/// </summary>
	static Graph<string, string> Build(int count, params string[] edges) {
		var graph = new Graph<string, string>(false, false);
		for(int i = 0; i < count; i++) graph.Add(i.ToString());
		foreach(string e in edges) graph.AddEdge(e.Split('-')[0], e.Split('-')[1], e);
		return graph;
	}

	[Fact]
	public void ColouringFindsTheChromaticNumber() {
		// A triangle needs 3 colours, a four-cycle 2 and the complete graph on four nodes 4.
		Assert.Equal(3, Build(3, "0-1", "1-2", "2-0").Coloring());
		Assert.Equal(2, Build(4, "0-1", "1-2", "2-3", "3-0").Coloring());
		Assert.Equal(4, Build(4, "0-1", "0-2", "0-3", "1-2", "1-3", "2-3").Coloring());
	}

	[Fact]
	public void DirectedEdgesCountForBothEndsInColouring() {
		// These graphs use the parameterless constructor instead of Build's. Each case still
		// expects the count as if edges joined both ways: the one-way cycle 0-1-2 needs 3 colours,
		// and every edge must join two different colours. In the last graph, giving node 1 the
		// colour of node 0 is refused as well.
		Graph<string, string> graph = null;
		foreach(var (edges, chromatic) in new[] { ("0-1 1-2 2-0", 3), ("0-1 2-3", 2), ("0-1 0-2 3-0 1-2", 3) }) {
			graph = new Graph<string, string>();
			for(int i = 0; i < 4; i++) graph.Add(i.ToString());
			foreach(string e in edges.Split(' ')) graph.AddEdge(e.Split('-')[0], e.Split('-')[1], e);
			Assert.Equal(chromatic, graph.Coloring());
			Assert.All(graph.Edges, e => Assert.NotEqual(graph.getColor(e.Start), graph.getColor(e.End)));
		}
		graph.setColorUser("0", 1);
		Assert.Equal("0", graph.setColorUser("1", 1));
	}

	[Fact]
	public void ColouringAndUserColoursFollowRemovedEdgesNodesAndClear() {
		// Removing edges and nodes lowers the count from 3 (triangle) to 2 (path) to 1 (two
		// separate nodes). After node 1 is re-added with colour 1, nodes 0 and 2 stay at user
		// colour 0. Clear empties the graph, so the new node 2, coloured 1, leaves nothing at 0.
		Graph<string, string> graph = Build(3, "0-1", "1-2", "2-0");
		Assert.Equal(3, graph.Coloring());
		Assert.True(graph.RemoveEdge("0", "2"));
		Assert.Equal(2, graph.Coloring());
		Assert.True(graph.Remove("1"));
		Assert.Equal(1, graph.Coloring());
		graph.Add("1");
		graph.setColorUser("1", 1);
		Assert.Equal(new[] { "0", "2" }, graph.GetColoredNodesByColorUser(0));
		graph.Clear();
		graph.Add("2");
		graph.setColorUser("2", 1);
		Assert.Empty(graph.GetColoredNodesByColorUser(0));
	}

	[Fact]
	public void UserColoursRefuseANeighboursColourOnly() {
		// A successful call returns the node itself. A clash returns the neighbour and leaves the
		// node at 0. Node 2, not adjacent to 0, may share colour 2. Colour 0 is accepted even
		// between adjacent nodes, after which nodes 0 and 1 both sit at 0.
		Graph<string, string> graph = Build(3, "0-1");
		Assert.Equal("0", graph.setColorUser("0", 2));
		Assert.Equal("2", graph.setColorUser("2", 2));
		Assert.Equal("0", graph.setColorUser("1", 2));
		Assert.Equal(0, graph.getColorUser("1"));
		Assert.Equal("1", graph.setColorUser("1", 0));
		Assert.Equal("0", graph.setColorUser("0", 0));
		Assert.Equal(2, graph.GetColoredNodesByColorUser(0).Count());
	}

	[Fact]
	public void AddEdgeRefusesRepeatsAndLoops() {
		// An existing pair in either direction, a self loop and a duplicate node all throw
		// ArgumentException. The graph still has its single edge afterwards.
		Graph<string, string> graph = Build(2, "0-1");
		Assert.Throws<ArgumentException>(() => graph.AddEdge("0", "1", "again"));
		Assert.Throws<ArgumentException>(() => graph.AddEdge("1", "0", "1-0"));
		Assert.Throws<ArgumentException>(() => graph.AddEdge("0", "0", "0-0"));
		Assert.Throws<ArgumentException>(() => graph.Add("1"));
		Assert.Single(graph.Edges);
	}

	[Fact]
	public void GenerateRefusesBadSizesAndLeavesNoNodeAlone() {
		// The sizes 3 nodes with 5 edges, 6 with 4 and 5 with 10 are rejected. Twenty accepted
		// runs of 6 nodes and 8 edges each give six nodes, none of them without a neighbour, and
		// every edge named "start-end".
		Assert.False(GraphStr.Generate(3, 5));
		Assert.False(GraphStr.Generate(6, 4));
		Assert.False(GraphStr.Generate(5, 10));
		for(int i = 0; i < 20; i++) {
			Assert.True(GraphStr.Generate(6, 8));
			Assert.Equal(6, GraphStr.g.Count);
			Assert.All(GraphStr.g.Nodes, n => Assert.NotEmpty(GraphStr.g.GetNodesTo(n)));
			Assert.All(GraphStr.g.Edges, e => Assert.Equal(e.Start + "-" + e.End, e.Data));
		}
	}

	/// <summary>
	/// Each row gives the level, the bonus before completing, whether BonusForComplete is added,
	/// and the level name the completion reveals. Null means only the Complete banner is centred
	/// and NewLevelOpened stays at (-25, 25, 0). For example, level 1 at 199 earns the bonus and
	/// reveals Hard, whose gate is 200.
	/// </summary>
	[Theory]
	[InlineData(0, 8, true, "Medium")]
	[InlineData(0, 10, false, null)]
	[InlineData(1, 199, true, "Hard")]
	[InlineData(2, 599, true, "Really Hard")]
	[InlineData(3, 1499, true, "Life")]
	[InlineData(4, 1499, false, null)]
	[InlineData(4, 1500, true, null)]
	public void CompletionAddsBonusByTheLevelsRulesAndOpensTheNextLevel(int level, float before, bool earns, string opened) {
		Open("GamePlay", before, level);
		Game game = Game;
		// The greedy colouring is written straight into the graph and CheckComplete is called
		// without taps. The 600 frames give the banners time to finish moving.
		foreach(var paint in Greedy(game.graph)) game.graph.setColorUser(paint.Key, paint.Value);
		game.CheckComplete();
		Frames(600);
		Assert.Equal(before + (earns ? game.game.BonusForComplete : 0), PlayerPrefs.GetFloat("bonusTotal"));
		if(opened == null) {
			Assert.Equal(Vector3.zero, Position("Complete"));
			Assert.Equal(new Vector3(-25, 25, 0), Position("NewLevelOpened"));
		} else {
			Assert.Equal(Vector3.zero, Position("NewLevelOpened"));
			Assert.Equal("Play " + opened, Text("MenuChangeLevel"));
			Assert.Equal(opened, Text("CongratNewLevelName"));
		}
	}

	[Theory]
	[InlineData(1, "2")]
	[InlineData(2, "2")]
	[InlineData(3, "2")]
	[InlineData(4, "3")]
	public void AttemptsDependOnTheLevelAndReloadRefillsThem(int level, string attempts) {
		// Levels 1 to 3 start with two attempts and level 4 with three. One CheckAttempt changes
		// the counter, and Reload brings it back.
		Open("GamePlay", 0, level);
		Assert.Equal(attempts, Text("Attempt"));
		Game.CheckAttempt();
		Assert.NotEqual(attempts, Text("Attempt"));
		Game.Reload();
		Assert.Equal(attempts, Text("Attempt"));
	}

	[Fact]
	public void AnimatorReachesItsTargetAndCallsBackOnce() {
		// A one-second linear move to (6, 2, 0): after 30 frames x lies between 2.5 and 3.5 and
		// the callback has not run. After 40 more frames the tip is exactly on target and the
		// callback has run once.
		Open("HowTo");
		AAnimator anim = Find("Main Camera").GetComponent<HowTo>().anim;
		GameObject tip = Find("Tip1");
		int done = 0;
		anim.AddAnimationTo(tip, AAnimator.TypeAnim.position, new Vector3(6, 2, 0), true, 1, AAnimator.MethodAnim.linear, () => done++);
		Frames(30);
		Assert.InRange(tip.transform.position.x, 2.5f, 3.5f);
		Assert.Equal(0, done);
		Frames(40);
		Assert.Equal(new Vector3(6, 2, 0), tip.transform.position);
		Assert.Equal(1, done);
	}

	[Fact]
	public void AnimatorReplacesTheSameKindOnlyWhenAsked() {
		Open("HowTo");
		AAnimator anim = Find("Main Camera").GetComponent<HowTo>().anim;
		GameObject tip = Find("Tip1");
		var done = new List<string>();
		// With the flag true, the second position animation replaces the first, whose callback
		// never runs, while the scale animation runs alongside. With the flag false, both position
		// animations run: the one-second one finishes first and the tip ends on the two-second
		// one's target.
		anim.AddAnimationTo(tip, AAnimator.TypeAnim.position, new Vector3(6, 2, 0), true, 1, AAnimator.MethodAnim.linear, () => done.Add("first"));
		anim.AddAnimationTo(tip, AAnimator.TypeAnim.scale, new Vector3(2, 2, 1), true, 1, AAnimator.MethodAnim.linear, () => done.Add("scale"));
		anim.AddAnimationTo(tip, AAnimator.TypeAnim.position, new Vector3(-6, 2, 0), true, 1, AAnimator.MethodAnim.linear, () => done.Add("second"));
		Frames(70);
		Assert.Equal(new[] { "scale", "second" }, done);
		Assert.Equal(new Vector3(2, 2, 1), tip.transform.localScale);
		anim.AddAnimationTo(tip, AAnimator.TypeAnim.position, Vector3.zero, false, 1, AAnimator.MethodAnim.linear, () => done.Add("short"));
		anim.AddAnimationTo(tip, AAnimator.TypeAnim.position, new Vector3(0, 5, 0), false, 2, AAnimator.MethodAnim.linear, () => done.Add("long"));
		Frames(130);
		Assert.Equal(new[] { "scale", "second", "short", "long" }, done);
		Assert.Equal(new Vector3(0, 5, 0), tip.transform.position);
	}
}

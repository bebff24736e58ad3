using System.Collections.Generic;
using UnityEngine;
using UnityStandIn;
using Xunit;

/// <summary>
/// A level played on the board screen's parts: input from the stand-in's mouse, the animation
/// stepped frame by frame.
/// </summary>
public class AnimationTests
{
	// Rows from the top; swapping (2,1) down to (2,0) makes a red row of three at the bottom.
	static readonly string[] Rows = { "O R G Y V O", "Y V O R G Y", "R G Y V O R", "V O R G Y V", "R R O Y V G" };

	static LevelInfo level()
	{
		Match3Setup.init();
		Dictionary<char, string> names = new Dictionary<char, string> {
			{'G', "Green"}, {'Y', "Yellow"}, {'V', "Violet"}, {'O', "Orange"}, {'R', "Red"} };
		List<string> cells = new List<string>();
		for (int i = 0; i < Rows.Length; i++)
		{
			string[] tokens = Rows[i].Split(' ');
			for (int x = 0; x < tokens.Length; x++)
				cells.Add("{\"x\": " + x + ", \"y\": " + (Rows.Length - 1 - i) + ", \"fruit\": {\"color\": \"" + names[tokens[x][0]] + "\"}}");
		}
		string json = "{\"moves\": 20, \"colors\": 5, \"table\": {\"width\": 6, \"height\": 5, \"cells\": [" + string.Join(",", cells)
			+ "]}, \"tasks\": {\"parts\": [{\"type\": \"AimFruits\", \"tag\": \"Red\", \"count\": 30}]}}";
		Collection collection = new Collection(new CollectionShort { id = 1 });
		collection.setLevelJSON(999, new JSONObject(json));
		return new LevelInfo(collection, 999);
	}

	static Vector3 screen(BasicAnimation animation, Point p)
	{
		Vector2 world = animation.tablePointToRealWorldSpace(p);
		return new Vector3(world.x + Screen.width * 0.5f, world.y + Screen.height * 0.5f, 0);
	}

	static void stepUntil(System.Func<bool> done)
	{
		for (int i = 0; i < 200 && !done(); i++)
			Engine.step(0.05f);
		Assert.True(done());
	}

	[Fact]
	public void MouseSwipeReachesTheCoreAndThePlayedAnimationShowsItsScore()
	{
		LevelInfo info = level();
		ShuffleMatch3Core core = ShuffleMatch3Core.createGame(info, new List<Booster>());
		GameObject root = Engine.createObject("Board", typeof(BasicAnimation), typeof(MouseInput), typeof(ScorePanel));
		BasicAnimation animation = root.GetComponent<BasicAnimation>();
		MouseInput input = root.GetComponent<MouseInput>();
		ScorePanel panel = root.GetComponent<ScorePanel>();
		if (Api.Instance.currentPlayer == null)
			Api.Instance.currentPlayer = new Player();

		animation.algorithm = core.algorithm;
		animation.setContentSize(new Size(animation.tableWrap.width, animation.tableWrap.height));
		core.gameRunner.setAnimation(animation);
		core.algorithm.setUserInput(input);
		panel.init(core.game_status, info);
		animation.signalAnimationFinished.AddListener(panel.aims.synchonizeAimScores);
		int started = 0, finished = 0;
		animation.signalAnimationStarted.AddListener(() => started++);
		animation.signalAnimationFinished.AddListener(() => finished++);
		core.startGame();
		core.gameRunner.startGame();
		input.startTrackingTouch();
		stepUntil(() => finished == 1);

		Engine.setMouse(screen(animation, new Point(2, 1)), true);
		Engine.step(0.02f);
		Engine.setMouse(screen(animation, new Point(2, 0)), true);
		Engine.step(0.02f);
		Engine.setMouse(screen(animation, new Point(2, 0)), false);
		Assert.Equal(19, core.game_status.moves);
		Assert.Equal(2, started);
		stepUntil(() => finished == 2);

		Assert.True(core.game_status.score >= 60);
		Assert.Equal(core.game_status.score.ToString(), panel.scoreLabel.text);
		Assert.Equal("19", panel.movesLabel.text);
		// The landing bounce of a fall plays on after its state.
		for (int i = 0; i < 10; i++)
			Engine.step(0.05f);
		// Score labels and detonated fruits are gone: one sprite per board fruit is left.
		Assert.Equal(0, animation.scoreZone.transform.childCount);
		Assert.Equal(30, animation.fruitPanel.transform.childCount);
		core.algorithm.table.forEach((Cell cell, Point p) =>
		{
			Vector2 at = animation.getTableSprite(cell.fruit.ID).node.getPosition();
			Assert.Equal(animation.pointToPoint(p), at);
		});
		Object.Destroy(root);
		Engine.step(0);
	}
}

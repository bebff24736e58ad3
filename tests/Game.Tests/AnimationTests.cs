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
	// Swapping (2,1) down to (2,0) makes a red row of three at the bottom.
	const string Rows = "O R G Y V O/Y V O R G Y/R G Y V O R/V O R G Y V/R R O Y V G";

	[Fact]
	public void MouseSwipeReachesTheCoreAndThePlayedAnimationShowsItsScore()
	{
		LevelInfo info = Boards.level(Rows);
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
		GameRun.until(() => finished == 1);

		GameRun.swipe(animation, new Point(2, 1), new Point(2, 0));
		Assert.Equal(19, core.game_status.moves);
		Assert.Equal(2, started);
		GameRun.until(() => finished == 2);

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

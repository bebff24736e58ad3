using System;
using UnityEngine;
using UnityStandIn;
using Xunit;

/// <summary>
/// The game as the host runs it: Launcher's start, a level played from the map by the solver,
/// SolverApi, levels' tutorials on the boards they point at.
/// </summary>
public class StartTests
{
	public StartTests()
	{
		GameRun.start();
		Match3Setup.init();
	}

	static T next<T>() where T : GameScene
	{
		GameScene before = GameScene.activeScene;
		GameRun.until(() => GameScene.activeScene is T && GameScene.activeScene != before);
		return (T)GameScene.activeScene;
	}

	static T popUp<T>() where T : Component
	{
		GameRun.until(() => Engine.find<T>() != null);
		return Engine.find<T>();
	}

	static Vector3 screen(LevelScene level, Point p)
	{
		Vector2 world = level._animation.tablePointToRealWorldSpace(p);
		return new Vector3(world.x + Screen.width * 0.5f, world.y + Screen.height * 0.5f, 0);
	}

	/// <summary>
	/// A swipe of the mouse from one cell to the next.
	/// </summary>
	static void swipe(LevelScene level, Point from, Point to)
	{
		Engine.setMouse(screen(level, from), true);
		Engine.step(0.02f);
		Engine.setMouse(screen(level, to), true);
		Engine.step(0.02f);
		Engine.setMouse(screen(level, to), false);
		Engine.step(0.02f);
	}

	/// <summary>
	/// A new device signed in by the game's re-authentication, with levels 1..won won.
	/// </summary>
	static void signIn(int won)
	{
		PlayerPrefs.DeleteAll();
		GameRun.reAuthenticate(null);
		for (int id = 1; id <= won; id++) {
			win(id);
		}
	}

	/// <summary>
	/// The level won with its three-star score, stored on the backend.
	/// </summary>
	static void win(int id)
	{
		bool stored = false;
		LevelManager.Instance.setLevelScore(id, GeneratedScore.Scores[id][2], () => stored = true);
		GameRun.until(() => stored);
	}

	[Fact]
	public void TheStartOpensTheFirstLevelForANewPlayerAndTheMapOnReturn()
	{
		PlayerPrefs.DeleteAll();
		Engine.createObject("Launcher", typeof(Launcher));
		LoadingScene loading = next<LoadingScene>();
		LevelScene first = next<LevelScene>();
		Assert.Equal("100%", loading._loading_percents.text);
		Assert.Equal(1, first.manager.level_info.levelId);
		Assert.Equal(LifeManager.MAX_LIVES, LifeManager.Instance.lifeQuantity);

		win(1);
		Engine.createObject("Launcher", typeof(Launcher));
		ChooseLevelScene map = next<ChooseLevelScene>();
		Assert.Equal(1, map._params.collection.id);
		Assert.Equal(20, map.parallaxBackground._level_icons.Count);
		Assert.True(((ParallaxLevel)map.parallaxBackground._level_icons[2]).isOpened);
		Assert.False(((ParallaxLevel)map.parallaxBackground._level_icons[3]).isOpened);
		Assert.Equal(3, LevelManager.Instance.getLevelStars(1));
	}

	[Fact]
	public void ALevelOpenedFromTheMapIsPlayedByTheSolverToItsEndScene()
	{
		signIn(1);
		LevelManager.Instance.openActiveCollection(new ChooseLevelScene.Params());
		ChooseLevelScene map = next<ChooseLevelScene>();
		popUp<Tutorial>();
		GameRun.click(((ParallaxLevel)map.parallaxBackground._level_icons[2]).button);
		GameRun.click(popUp<LevelPopUp>().playButton);
		LevelScene level = next<LevelScene>();
		Assert.Equal(LifeManager.MAX_LIVES - 1, LifeManager.Instance.lifeQuantity);

		level.manager.algorithm.setUserInput(ConsoleSolver.getInteractiveInput());
		next<EndLevelScene>();
		Assert.All(level.manager.game_status.tasks.aimParts, part => Assert.Equal(0, part.remaining));
		Assert.Equal(level.manager.game_status.score, Api.Instance.currentPlayer.level[1]);
		Assert.Equal(LifeManager.MAX_LIVES, LifeManager.Instance.lifeQuantity);
		Assert.True(LevelManager.Instance.getLevelStars(2) > 0);
		Assert.Equal(3, LevelManager.Instance.playerNextLevel);
		GameRun.click(popUp<LevelPopUp>().nextButton);
		next<ChooseLevelScene>();
	}

	[Fact]
	public void SolverApiSolvesALevelOfTheActiveCollection()
	{
		signIn(0);
		string json = LevelManager.Instance.activeCollection.getLevelJSON(4).ToString();
		SolverLevelResult result = SolverApi.solveLevel(json);
		Assert.InRange(result.moves, 1, 99);
		Assert.True(result.score > 0);
		Assert.Equal(20, LevelManager.Instance.getLevelById(4).moves);
		Assert.Equal(1, LevelManager.Instance.playerNextLevel);
	}

	[Fact]
	public void TheBalloonTutorialShowsItsSwapOnItsLevelsBoard()
	{
		signIn(2);
		LevelScene.openScene(new LevelScene.Params { level = LevelManager.Instance.getLevelById(3) });
		LevelScene level = next<LevelScene>();
		Assert.Equal("We should collect the balloons.", popUp<Tutorial>().content.girl.label.text);
		AimPart balloons = level.manager.game_status.tasks.aimParts[0];
		Assert.Equal(12, balloons.remaining);

		swipe(level, new Point(5, 5), new Point(5, 6));
		Assert.Equal(24, level.manager.game_status.moves);
		GameRun.until(() => popUp<Tutorial>().content.girl.label.text == "The Bim Bom wants you to collect all balloons.");
		Assert.Equal(9, balloons.remaining);
	}

	[Fact]
	public void TheHatTutorialOfLevel16FindsTheRabbitWithItsGuidedMatch()
	{
		signIn(15);
		LevelManager.Instance.openActiveCollection(new ChooseLevelScene.Params());
		ChooseLevelScene map = next<ChooseLevelScene>();
		// The map's launch routes stop at the day's bonus; the level is opened over it.
		popUp<DailyBonusPopUp>();
		GameRun.click(((ParallaxLevel)map.parallaxBackground._level_icons[16]).button);
		GameRun.click(popUp<LevelPopUp>().playButton);
		LevelScene level = next<LevelScene>();
		Assert.Equal("The rabbit is hiding in this hat!", popUp<Tutorial>().content.girl.label.text);
		AimPart rabbits = level.manager.game_status.tasks.aimParts[0];
		Assert.Equal(3, rabbits.remaining);

		swipe(level, new Point(2, 5), new Point(2, 4));
		GameRun.until(() => rabbits.remaining == 2);
	}
}

/*
 * Runs the game end to end: it starts from a Launcher object, signs in by re-authentication and
 * wins levels with their three-star scores. It then opens levels from the map or from JSON through
 * SolverApi and checks tutorials, dialogs and lose offers on the game's own level data. The
 * constructor starts the run and initialises the match-3 config once per process, and signIn
 * clears prefs so each test begins as a new device. Backend writes are awaited through a flag set
 * in their callback.
 */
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

	/// <summary>
	/// A new device signed in by the game's re-authentication, with levels 1..won won.
	/// </summary>
	static void signIn(int won)
	{
		PlayerPrefs.DeleteAll();
		GameRun.reAuthenticate(null);
		// Wins levels in id order, waiting for each store before the next.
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
		// Index 2 of Scores[id] is used as the three-star score.
		LevelManager.Instance.setLevelScore(id, GeneratedScore.Scores[id][2], () => stored = true);
		GameRun.until(() => stored);
	}

	[Fact]
	public void TheStartOpensTheFirstLevelForANewPlayerAndTheMapOnReturn()
	{
		PlayerPrefs.DeleteAll();
		// A new player goes through loading at 100% straight into level 1 with full lives.
		Engine.createObject("Launcher", typeof(Launcher));
		LoadingScene loading = GameRun.next<LoadingScene>();
		LevelScene first = GameRun.next<LevelScene>();
		Assert.Equal("100%", loading._loading_percents.text);
		Assert.Equal(1, first.manager.level_info.levelId);
		Assert.Equal(LifeManager.MAX_LIVES, LifeManager.Instance.lifeQuantity);

		win(1);
		// After level 1 is won, a second launch opens collection 1's map with 20 icons. Icon 2 is
		// open and icon 3 is not, and level 1 has 3 stars.
		Engine.createObject("Launcher", typeof(Launcher));
		ChooseLevelScene map = GameRun.next<ChooseLevelScene>();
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
		ChooseLevelScene map = GameRun.next<ChooseLevelScene>();
		GameRun.opened<Tutorial>();
		// Icon 2 opens its level pop-up. Play costs one life, and the map's loading object stays
		// inactive.
		GameRun.click(((ParallaxLevel)map.parallaxBackground._level_icons[2]).button);
		GameRun.click(GameRun.opened<LevelPopUp>().playButton);
		Assert.False(map.loading.gameObject.activeSelf);
		LevelScene level = GameRun.next<LevelScene>();
		Assert.Equal(LifeManager.MAX_LIVES - 1, LifeManager.Instance.lifeQuantity);

		// The solver plays the level to EndLevelScene with every part done. The score lands at
		// index 1 of the player's level list, lives return to full, level 2 gets stars and the
		// next level is 3.
		level.manager.algorithm.setUserInput(ConsoleSolver.getInteractiveInput());
		GameRun.next<EndLevelScene>();
		Assert.All(level.manager.game_status.tasks.aimParts, part => Assert.Equal(0, part.remaining));
		Assert.Equal(level.manager.game_status.score, Api.Instance.currentPlayer.level[1]);
		Assert.Equal(LifeManager.MAX_LIVES, LifeManager.Instance.lifeQuantity);
		Assert.True(LevelManager.Instance.getLevelStars(2) > 0);
		Assert.Equal(3, LevelManager.Instance.playerNextLevel);
		GameRun.click(GameRun.opened<LevelPopUp>().nextButton);
		GameRun.next<ChooseLevelScene>();
	}

	[Fact]
	public void SolverApiSolvesALevelOfTheActiveCollection()
	{
		signIn(0);
		string json = LevelManager.Instance.activeCollection.getLevelJSON(4).ToString();
		// solveLevel takes the level JSON and reports the moves used and the score.
		SolverLevelResult result = SolverApi.solveLevel(json);
		// Won within the level's own moves (a lost run reports 200).
		Assert.InRange(result.moves, 1, LevelManager.Instance.getLevelById(4).moves);
		Assert.True(result.score > 0);
	}

	[Fact]
	public void TheBalloonTutorialShowsItsSwapOnItsLevelsBoard()
	{
		signIn(2);
		// Level 3 starts its balloon tutorial with 12 balloons. The guided swipe from (5,5) to
		// (5,6) leaves 24 moves and 9 balloons, and the tutorial goes on to its next line.
		LevelScene.openScene(new LevelScene.Params { level = LevelManager.Instance.getLevelById(3) });
		LevelScene level = GameRun.next<LevelScene>();
		Assert.Equal("We should collect the balloons.", GameRun.opened<Tutorial>().content.girl.label.text);
		AimPart balloons = level.manager.game_status.tasks.aimParts[0];
		Assert.Equal(12, balloons.remaining);

		GameRun.swipe(level._animation, new Point(5, 5), new Point(5, 6));
		Assert.Equal(24, level.manager.game_status.moves);
		GameRun.until(() => GameRun.opened<Tutorial>().content.girl.label.text == "The Bim Bom wants you to collect all balloons.");
		Assert.Equal(9, balloons.remaining);
	}

	[Fact]
	public void TheBombTutorialOfLevel9TakesNoSwipeBeforeItsBoosterIsPressed()
	{
		signIn(8);
		LevelScene.openScene(new LevelScene.Params { level = LevelManager.Instance.getLevelById(9) });
		LevelScene level = GameRun.next<LevelScene>();
		Tutorial first = GameRun.opened<Tutorial>();
		// The first found move is swiped while the bomb tutorial is up. After a frame the moves
		// stay at 25 and the same tutorial shows, so the swipe was ignored until Bomb is pressed.
		GameMove move = level.manager.findMoves.moves[0];
		GameRun.swipe(level._animation, move.swipe, move.to);
		Engine.step(1f / 30);
		Assert.Equal(25, level.manager.game_status.moves);
		Assert.Same(first, GameRun.opened<Tutorial>());

		GameRun.click(level.panel.boosterPanel.getBoosterButton(Booster.Bomb));
		GameRun.until(() => GameRun.opened<Tutorial>().content.girl.label.text.EndsWith("Let's try here!"));
	}

	[Fact]
	public void TheHatTutorialOfLevel16FindsTheRabbitWithItsGuidedMatch()
	{
		signIn(15);
		LevelManager.Instance.openActiveCollection(new ChooseLevelScene.Params());
		ChooseLevelScene map = GameRun.next<ChooseLevelScene>();
		// The map's launch routes stop at the day's bonus; the level is opened over it.
		GameRun.opened<DailyBonusPopUp>();
		// Icon 16 opens level 16's hat tutorial, and the guided swipe from (2,5) to (2,4) lowers
		// the rabbits from 3 to 2.
		GameRun.click(((ParallaxLevel)map.parallaxBackground._level_icons[16]).button);
		GameRun.click(GameRun.opened<LevelPopUp>().playButton);
		LevelScene level = GameRun.next<LevelScene>();
		Assert.Equal("The rabbit is hiding in this hat!", GameRun.opened<Tutorial>().content.girl.label.text);
		AimPart rabbits = level.manager.game_status.tasks.aimParts[0];
		Assert.Equal(3, rabbits.remaining);

		GameRun.swipe(level._animation, new Point(2, 5), new Point(2, 4));
		GameRun.until(() => rabbits.remaining == 2);
	}

	[Fact]
	public void TheDialogBeforeLevel3MirrorsTheHeroOnlyWhereItsDataSays()
	{
		signIn(2);
		LevelManager.Instance.openActiveCollection(new ChooseLevelScene.Params());
		GameRun.next<ChooseLevelScene>();
		DialogOverlay dialog = GameRun.opened<DialogOverlay>();
		TutorialGirl first = GameRun.opened<TutorialGirl>();
		// The first hero is not flipped. Clicking the background brings the next speaker, who is
		// flipped horizontally.
		Assert.Equal(UIBasicSprite.Flip.Nothing, first.heroSprite.flip);

		GameRun.click(dialog.background);
		GameRun.until(() => Engine.find<TutorialGirl>() != null && Engine.find<TutorialGirl>() != first);
		Assert.Equal(UIBasicSprite.Flip.Horizontally, Engine.find<TutorialGirl>().heroSprite.flip);
	}

	// A designer's level file with no background, one move and a task it cannot finish in it.
	const string LostLevel = "{\"moves\":1,\"table\":{\"width\":5,\"height\":5},\"tasks\":{\"parts\":[{\"type\":\"AimFruits\",\"tag\":\"Red\",\"count\":99}]}}";

	[Fact]
	public void ALevelWithoutBackgroundLoadsAndLaterLevelsStillDo()
	{
		signIn(1);
		// The background-less JSON level opens under id 999, and level 3 still loads after it.
		SolverApi.openLevel(LostLevel);
		Assert.Equal(999, GameRun.next<LevelScene>().manager.level_info.levelId);
		LevelScene.openScene(new LevelScene.Params { level = LevelManager.Instance.getLevelById(3) });
		Assert.Equal(3, GameRun.next<LevelScene>().manager.level_info.levelId);
	}

	[Fact]
	public void ALevelLostForWantOfMovesOffersOnlyTheCloseButton()
	{
		signIn(1);
		SolverApi.openLevel(LostLevel);
		LevelScene level = GameRun.next<LevelScene>();
		// Firing the no-moves signal shows the lose pop-up with Play hidden and Close shown; Close
		// leads to EndLevelScene.
		level.manager.signalLoseNoMoves.Invoke();
		LoseLevelPopUp lose = GameRun.opened<LoseLevelPopUp>();
		Assert.False(lose.transformButtonPlay.gameObject.activeSelf);
		Assert.True(lose.transformButtonClose.gameObject.activeSelf);

		GameRun.click(lose.buttonClose);
		GameRun.next<EndLevelScene>();
	}

	[Fact]
	public void TheLastLifeOfferBuysMovesAndAnHourOfUnlimitedLives()
	{
		signIn(1);
		bool opened = false;
		// The 45-star box gives the 40 coins this offer is paid from. With every life spent, the
		// solver's loss brings the offer at the no-lives discount price.
		LevelBoxManager.Instance.openBox(1, LevelBoxStars.Star_45, (ok, gift) => opened = ok);
		GameRun.until(() => opened);
		while (LifeManager.Instance.lifeQuantity > 0) LifeManager.Instance.useLife();
		SolverApi.openLevel(LostLevel);
		LevelScene level = GameRun.next<LevelScene>();
		level.manager.algorithm.setUserInput(ConsoleSolver.getInteractiveInput());
		LoseLevelPopUp lose = GameRun.opened<LoseLevelPopUp>();
		Assert.Equal(ProductId.AdditionalMovesNoLivesDiscount.coinsPrice.ToString(), lose.buttonPlayOnUnlimitedLives.coinsLabel.text);

		GameRun.click(lose.buttonPlayOnUnlimitedLives);
		// Buying sets moves to 5, grants unlimited lives and takes the discount price from the 40
		// coins.
		GameRun.until(() => level.manager.game_status.moves == 5);
		Assert.True(LifeManager.Instance.isUnlimitedLives());
		Assert.Equal(40 - ProductId.AdditionalMovesNoLivesDiscount.coinsPrice, Api.Instance.currentPlayer.coins);
	}
}

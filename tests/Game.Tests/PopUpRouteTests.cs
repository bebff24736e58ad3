/*
 * Drives pop-up routes from the signed-in loading scene. Each pop-up is found with GameRun.opened
 * and its buttons pressed with GameRun.click, then coins, payment history, boosters and lives are
 * checked. Every test begins with GameRun.start, cleared prefs and a fresh sign-in. The store
 * refuses a purchase unless StoreStandIn.payNextPurchase is called just before it, so a test
 * chooses between the refused and paid paths by whether it makes that call. nextLevel scores the
 * level before the given id so that progress-gated offers can be reached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandIn;
using Xunit;

/// <summary>
/// Pop-ups opened by the routes that call them, through the stand-in's scenes, their buttons
/// clicked as NGUI sends clicks; the backend stand-in answers and the store refuses unless paid.
/// </summary>
public class PopUpRouteTests
{
	LoadingScene scene;
	Player player;

	public PopUpRouteTests()
	{
		GameRun.start();
		PlayerPrefs.DeleteAll();
		scene = GameRun.signIn();
		player = Api.Instance.currentPlayer;
	}

	static void close(PopUp popup)
	{
		// Closes through the background's close click.
		popup.popUpBackground.onCloseClick();
	}

	static string text(CandyLabel label)
	{
		return label.uilabel.text;
	}

	static void nextLevel(int id)
	{
		// Gives level id-1 a score of 1; for example, nextLevel(8) scores level 7.
		LevelManager.Instance.setLevelScore(id - 1, 1);
	}

	// ---- buying

	[Fact]
	public void BuyCoinsRefusedShowsTheFailureThenTheChoiceAgain()
	{
		bool? bought = null;
		// Nothing is paid here, so the purchase pop-up shows +0 and Continue returns to the coins
		// choice. Closing that choice ends the route with false, no coins and no payment history.
		scene.buyCoinsRoute.startBuyCoinsRoute(PaymentCategory.None, ok => bought = ok);
		GameRun.click(GameRun.opened<CoinsPopUp>().rows[0].priceButton);
		PurchasePopUp failed = GameRun.opened<PurchasePopUp>();
		Assert.Equal("+0", text(failed.resultLabel));
		GameRun.click(failed.continueButton);
		close(GameRun.opened<CoinsPopUp>());
		GameRun.until(() => bought != null);
		Assert.False(bought);
		Assert.Equal(0, player.coins);
		Assert.Empty(player.paymentHistory);
	}

	[Fact]
	public void InnerPurchaseShortOfCoinsBuysCoinsFirstThenTheBooster()
	{
		// Coins pack 2 and bomb pack 0 set the prices. With 0 coins the bomb pack cannot be paid,
		// so the route goes through the coins pop-up first.
		CoinsPurchase pack = PaymentsManager.Instance.getCoinsList()[2];
		BoosterPurchase bombs = BoosterManager.Instance.getBoosterPrice(Booster.Bomb)[0];
		Match3Setup.init();
		LevelScene.openScene(new LevelScene.Params { level = LevelManager.Instance.getLevelById(6) });
		BoosterButton button = GameRun.next<LevelScene>().panel.boosterPanel.getBoosterButton(Booster.Bomb);
		GameRun.opened<AimLevelPopUp>();
		// Waits for the goal pop-up to go, so the booster click reaches the button.
		GameRun.until(() => Engine.find<AimLevelPopUp>() == null);
		GameRun.click(button);
		GameRun.click(GameRun.opened<BuyBoosterPopUp>().rows[0].priceButton);
		StoreStandIn.payNextPurchase();
		GameRun.click(GameRun.opened<CoinsPopUp>().rows[2].priceButton);
		// Two purchase pop-ups follow, first the coins result and then the booster's, each left by
		// Continue.
		PurchasePopUp coins = GameRun.opened<PurchasePopUp>();
		Assert.Equal("+" + pack.coinsQuantity + " coins", text(coins.resultLabel));
		GameRun.click(coins.continueButton);
		GameRun.click(GameRun.opened<PurchasePopUp>().continueButton);
		// Coins end at the pack size minus the bomb price. One more frame lets the button's
		// quantity label catch up.
		GameRun.until(() => player.coins == pack.coinsQuantity - bombs.product.coinsPrice);
		Engine.step(1f / 30);
		Assert.Equal(bombs.product.confirmationInfo.quantity, BoosterManager.Instance.getBoosterQuantity(Booster.Bomb));
		Assert.Equal(bombs.product.confirmationInfo.quantity.ToString(), text(button.quantityLabel));

		var events = new List<string>();
		BoosterManager manager = BoosterManager.Instance;
		// Using a bomb raises start, end and then used, in that order, and takes one from stock.
		manager.signalBoosterStartProcessing.AddListener(() => events.Add("start"));
		manager.signalBoosterEndProcessing.AddListener(() => events.Add("end"));
		manager.signalBoosterUsed.AddListener(b => events.Add("used " + b));
		manager.useBooster(Booster.Bomb);
		GameRun.until(() => events.Count == 3);
		Assert.Equal(new[] { "start", "end", "used Bomb" }, events);
		Assert.Equal(bombs.product.confirmationInfo.quantity - 1, manager.getBoosterQuantity(Booster.Bomb));
	}

	[Fact]
	public void AnInnerPurchaseStartedFromTheCallbackOfTheLastOneRuns()
	{
		InnerProduct bombs = BoosterManager.Instance.getBoosterPrice(Booster.Bomb)[0].product;
		var args = new BuyInnerProductRoute.Params { immediateTransaction = true };
		bool? first = null, second = null;
		// The second purchase starts inside the first one's callback but runs only after it.
		// second stays null until the first coins pop-up closes; a new coins pop-up then opens,
		// and closing it fails the second purchase.
		scene.buyInnerProductRoute.startBuyInnerProductRoute(bombs, args, ok => {
			first = ok;
			scene.buyInnerProductRoute.startBuyInnerProductRoute(bombs, args, again => second = again);
		});
		close(GameRun.opened<CoinsPopUp>());
		GameRun.until(() => first != null);
		Assert.Null(second);
		close(GameRun.opened<CoinsPopUp>());
		GameRun.until(() => second != null);
		Assert.False(second);
	}

	// ---- lives

	[Fact]
	public void LivesPopUpModesAndARefillPaidWithBoughtCoins()
	{
		bool? closed = null;
		scene.livesRoute.startShowLifePopUpRoute(ok => closed = ok);
		LivesPopUp lives = GameRun.opened<LivesPopUp>();
		// Full lives give the Full layout; with one life used the layout is NotFullNoVideo.
		Assert.Equal(LivesPopUp.Mode.Full, lives.layoutModes.layout);
		close(lives);
		GameRun.until(() => closed != null);

		LifeManager.Instance.useLife();
		closed = null;
		scene.livesRoute.startShowLifePopUpRoute(ok => closed = ok);
		lives = GameRun.opened<LivesPopUp>();
		Assert.Equal(LivesPopUp.Mode.NotFullNoVideo, lives.layoutModes.layout);
		// The first refill click cannot be paid and opens the coins pop-up, and closing that
		// returns to lives. The second click goes through a paid coins pack. The route then ends
		// with false, yet lives are full.
		GameRun.click(lives.refillButtons[0]);
		close(GameRun.opened<CoinsPopUp>());
		GameRun.click(GameRun.opened<LivesPopUp>().refillButtons[0]);
		StoreStandIn.payNextPurchase();
		GameRun.click(GameRun.opened<CoinsPopUp>().rows[0].priceButton);
		GameRun.click(GameRun.opened<PurchasePopUp>().continueButton);
		GameRun.until(() => closed != null);
		Assert.False(closed);
		Assert.True(LifeManager.Instance.isFullLife());
	}

	[Fact]
	public void AskingForLivesOffersTheSocialLogInAndSkippingItReturnsToTheLives()
	{
		scene.livesRoute.startShowLifePopUpRoute(ok => { });
		GameRun.click(GameRun.opened<LivesPopUp>().askFriendsButtons[0]);
		// Skipping the social log-in returns to the lives pop-up without signing in.
		close(GameRun.opened<SocialLogInPopUp>());
		GameRun.opened<LivesPopUp>();
		Assert.False(ApiAuth.Instance.isSocialLoggedIn);
	}

	// ---- launch chain

	[Fact]
	public void DailyBonusIsClaimedFromItsPopUpOncePerDay()
	{
		nextLevel(8);
		bool done = false;
		// Claiming the bonus gives one Start_BombStripe. A second run on the same day completes at
		// once with no pop-up, so done is true without stepping.
		DailyBonusRoute.miniRoute(scene, new MiniRouteParams(), () => done = true);
		GameRun.click(GameRun.opened<DailyBonusPopUp>().getButton);
		GameRun.until(() => done);
		Assert.Equal(1, BoosterManager.Instance.getBoosterQuantity(Booster.Start_BombStripe));
		done = false;
		DailyBonusRoute.miniRoute(scene, new MiniRouteParams(), () => done = true);
		Assert.True(done);
	}

	[Fact]
	public void RateOfferIsShownOnceFromLevel18()
	{
		nextLevel(18);
		bool done = false;
		// The rate message's button marks the game rated, and a second run then finishes at once.
		RateMiniRoute.miniRoute(scene, new MiniRouteParams(), () => done = true);
		GameRun.click(GameRun.opened<MessagePopUp>().button);
		GameRun.until(() => done);
		Assert.True(RateGamePopUp.isRated());
		done = false;
		RateMiniRoute.miniRoute(scene, new MiniRouteParams(), () => done = true);
		Assert.True(done);
	}

	[Fact]
	public void StarBoxShortOfStarsTellsHowManyAreMissing()
	{
		bool closed = false;
		// Box 1's 20-star tier with no stars earned: the description ends with the missing x20,
		// and after closing the box stays Close.
		NotEnoughBoxStarsPopUp.openForBox(scene, 1, (int)LevelBoxStars.Star_20, null, () => closed = true);
		NotEnoughBoxStarsPopUp box = GameRun.opened<NotEnoughBoxStarsPopUp>();
		Assert.EndsWith(" x20", text(box.decriptionBig));
		close(box);
		GameRun.until(() => closed);
		Assert.Equal(LevelBoxMode.Close, LevelBoxManager.Instance.getBoxState(1, (int)LevelBoxStars.Star_20));
	}

	// ---- sales

	[Fact]
	public void StarterPackIsOfferedOnceAndBuyingItEndsTheSale()
	{
		nextLevel(22);
		bool done = false;
		// At level 22 the starter pack shows at -50%. Once paid, it gives 50 coins and one history
		// entry, ends the active sale and is not offered again.
		SalesRoute.miniRoute(scene, new MiniRouteParams(), () => done = true);
		StarterPackPopUp offer = GameRun.opened<StarterPackPopUp>();
		Assert.Equal("-50%", text(offer.discountLabel));
		StoreStandIn.payNextPurchase();
		GameRun.click(offer.buyButton);
		GameRun.click(GameRun.opened<PurchasePopUp>().continueButton);
		GameRun.until(() => done);
		Assert.Equal(50, player.coins);
		Assert.Single(player.paymentHistory);
		Assert.Null(SaleManager.Instance.getActiveSale());
		Assert.False(StarterPackPopUp.showPopUpIfNeeded(scene, () => { }));
	}

	[Fact]
	public void WeekendSaleOffersTheNonPayersPackOncePerWeekend()
	{
		bool done = false;
		WeekendSalePopUp.showPopUp(scene, () => done = true);
		WeekendSalePopUp offer = GameRun.opened<WeekendSalePopUp>();
		Assert.Equal("$1.99", text(offer.priceLabel));
		Assert.Equal("10", text(offer.coinsLabel));
		// Closing stores the show time under weekend_sale.popup, which must lie within 60 seconds
		// of now.
		close(offer);
		GameRun.until(() => done);
		// Shown now, so not again this weekend.
		Assert.InRange(TimeUtils.Now - KeyValue.readInt("weekend_sale.popup", 0), 0, 60);
	}

	// ---- level end

	[Fact]
	public void QuittingALevelShowsItsGoalThenTheQuitLevelPopUp()
	{
		Match3Setup.init();
		LevelScene level = null;
		LevelScene.openSceneSync(new LevelScene.Params { level = LevelManager.Instance.getLevelById(1) }, s => level = s);
		AimLevelPopUp aim = GameRun.opened<AimLevelPopUp>();
		// aim compares equal to null once its object is destroyed, as Unity objects do.
		GameRun.until(() => aim == null);
		// Invoking the leave signal reopens the goal pop-up. Clicking its overlay moves on to
		// EndLevelScene, with the level pop-up in quit mode.
		level.settings_panel.signalLeaveLevelClick.Invoke();
		GameRun.click(GameRun.opened<AimLevelPopUp>().blackOverlay);
		Assert.Equal("You pressed the quit button", text(GameRun.opened<LevelPopUp>().quitModeMainTitle));
		Assert.IsType<EndLevelScene>(GameScene.activeScene);
	}

	[Fact]
	public void RetryWithNoLivesLeftOffersLivesAndTakesNoSelectedBooster()
	{
		Match3Setup.init();
		nextLevel(8);
		bool done = false;
		// The daily bonus supplies the one Start_BombStripe that is selected on the lose pop-up.
		DailyBonusRoute.miniRoute(scene, new MiniRouteParams(), () => done = true);
		GameRun.click(GameRun.opened<DailyBonusPopUp>().getButton);
		GameRun.until(() => done);
		EndLevelScene.openScene(new EndLevelScene.Params { level = LevelManager.Instance.getLevelById(1), endType = LevelEndType.LoseLevel });
		EndLevelScene end = GameRun.next<EndLevelScene>();
		// Waits for the level pop-up owned by this end scene, not one left from an earlier scene.
		GameRun.until(() => Engine.find<LevelPopUp>() != null && Engine.find<LevelPopUp>().parentScene == end);
		LevelPopUp lose = Engine.find<LevelPopUp>();
		GameRun.click(lose.startingBoosterPanel.getBoosterButton(Booster.Start_BombStripe));
		while (LifeManager.Instance.lifeQuantity > 0) LifeManager.Instance.useLife();

		// Retry with no lives goes to the map with the lives pop-up, and the selected booster is
		// not spent: stock stays 1.
		GameRun.click(lose.loseRetryButton);
		GameRun.next<ChooseLevelScene>();
		GameRun.opened<LivesPopUp>();
		Assert.Equal(1, BoosterManager.Instance.getBoosterQuantity(Booster.Start_BombStripe));
	}

	[Fact]
	public void WinningPastAFriendShowsBeatFriendThenTheLevelPopUp()
	{
		LevelInfo level = LevelManager.Instance.getLevelById(1);
		// A friend scored 1500 on level 1. After the last high score is committed and 2000 is set,
		// the win shows the beat-friend pop-up with the friend's name, then the level pop-up with
		// 2000 written as 2 000.
		FriendsManager.Instance.gameFriends.Add(new PlayerShort { playerId = "f", name = "Ann", level = new List<int> { 1500 } });
		LevelManager.Instance.commitLastHighScore(1);
		LevelManager.Instance.setLevelScore(1, 2000);
		EndLevelScene.openScene(new EndLevelScene.Params { level = level, endType = LevelEndType.WinLevel, score = 2000 });
		BeatFriendPopUp beat = GameRun.opened<BeatFriendPopUp>();
		Assert.Contains("Ann", text(beat.description));
		close(beat);
		Assert.Equal("2 000", text(GameRun.opened<LevelPopUp>().winModeDescription));
	}
}

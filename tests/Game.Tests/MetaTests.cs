/*
 * Exercises the meta-game managers for lives, coins, boosters, level boxes and payments through
 * their singletons. Each test starts after GameRun.start with cleared player prefs. It signs in
 * through GameRun and then drives each async call the same way: a nullable flag is set in the
 * callback, and GameRun.until steps the game until that flag is set. The asserts therefore run
 * only after the backend has replied.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandIn;
using Xunit;

/// <summary>
/// Lives, coins, boosters, payments, daily bonus and boxes against the backend stand-in.
/// </summary>
public class MetaTests
{
	LoadingScene scene;

	public MetaTests()
	{
		GameRun.start();
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Opens box 1 at the 45-star tier. The flag stays null until the callback runs, so until()
	/// waits for the reply. The outcome is asserted against expect_success before the gift, which
	/// may be null, is returned.
	/// </summary>
	static BonusGift openBox(bool expect_success)
	{
		bool? success = null;
		BonusGift gift = null;
		LevelBoxManager.Instance.openBox(1, LevelBoxStars.Star_45, (ok, g) => { success = ok; gift = g; });
		GameRun.until(() => success != null);
		Assert.Equal(expect_success, success);
		return gift;
	}

	Player signIn()
	{
		// The loading scene is kept so tests can start routes from it, such as the payment route.
		scene = GameRun.signIn();
		return Api.Instance.currentPlayer;
	}

	[Fact]
	public void StarBoxOpensOnceAndCoinsPayOnlyWhatTheyCover()
	{
		var player = signIn();
		var bombs = ProductId.getBoosterPurhcases(Booster.Bomb);
		bool? error = null, success = null;
		// With no coins yet, the inner payment of the first bomb pack is expected to report
		// neither an error nor a success.
		ApiPayments.Instance.performInnerPayment(bombs[0], (e, s) => { error = e; success = s; });
		GameRun.until(() => success != null);
		Assert.False(error);
		Assert.False(success);

		// The first opening gives 40 coins and leaves the box Open. A second opening must fail, so
		// coins stay at 40, which is expected to cover the bomb pack.
		Assert.Equal(40, openBox(true).quantity);
		Assert.Equal(LevelBoxMode.Open, LevelBoxManager.Instance.getBoxState(1, (int)LevelBoxStars.Star_45));
		openBox(false);
		Assert.Equal(40, player.coins);
		Assert.True(CoinsManager.Instance.isEnoughCoinsForProduct(bombs[0]));

		var bought = new List<Booster>();
		BoosterManager.Instance.signalInitiateBoosterBuyPopUp.AddListener(b => bought.Add(b));
		// With no Shuffle in stock, using one is expected to raise the buy pop-up signal exactly
		// once instead.
		BoosterManager.Instance.useBooster(Booster.Shuffle);
		Assert.Equal(new[] { Booster.Shuffle }, bought);
	}

	[Fact]
	public void RealMoneyIsCreditedOnlyForAPaidPurchase()
	{
		var player = signIn();
		var coins = ProductId.getInAppProduct(ProductId.InApp_Coins55);
		// Without this call StoreStandIn refuses the purchase and coins never reach 55, so the
		// until() would not end.
		StoreStandIn.payNextPurchase();
		scene.paymentRoute.startPaymentRoute(new PaymentRoute.Params { product = coins, category = PaymentCategory.None }, ok => {});
		GameRun.until(() => player.coins == 55);
		Assert.Empty(player.pendingPayments);
		Assert.Single(player.paymentHistory);
	}

	[Fact]
	public void LivesAreUsedReturnedRefilledAndUnlimited()
	{
		signIn();
		var lives = LifeManager.Instance;
		Assert.True(lives.isFullLife());
		Assert.Equal("refill_lives_small", lives.refillLivesProduct.serverId);
		// Spending all MAX_LIVES lives makes the next use fail and blocks level starts. It also
		// switches the discount to LastLifeDiscount and the refill product from refill_lives_small
		// to refill_lives.
		for (int i = 0; i < LifeManager.MAX_LIVES; i++) {
			Assert.True(lives.useLife());
		}
		Assert.False(lives.useLife());
		Assert.False(lives.canStartLevel());
		Assert.Equal(AdditionalMovesDiscount.LastLifeDiscount, DiscountManager.getAdditionalMovesDiscountForLevel().type);
		Assert.Equal("refill_lives", lives.refillLivesProduct.serverId);
		lives.returnLife();
		Assert.Equal(1, lives.lifeQuantity);
		lives.makeLivesFull();
		Assert.Equal(LifeManager.MAX_LIVES, lives.lifeQuantity);
		// returnLife does not go past MAX_LIVES.
		lives.returnLife();
		Assert.Equal(LifeManager.MAX_LIVES, lives.lifeQuantity);

		while (lives.lifeQuantity > 0) lives.useLife();
		bool? given = null;
		// The ulives gift grants unlimited lives, so useLife succeeds at zero lives and a level
		// can still start.
		ApiPayments.Instance.acceptGift("ulives", ok => given = ok);
		GameRun.until(() => given != null);
		Assert.True(lives.isUnlimitedLives());
		Assert.True(lives.useLife());
		Assert.Equal(0, lives.lifeQuantity);
		Assert.True(lives.canStartLevel());
	}
}

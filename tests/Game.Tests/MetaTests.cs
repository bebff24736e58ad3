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
		scene = GameRun.signIn();
		return Api.Instance.currentPlayer;
	}

	[Fact]
	public void StarBoxOpensOnceAndItsCoinsBuyBoosters()
	{
		var player = signIn();
		var bombs = ProductId.getBoosterPurhcases(Booster.Bomb);
		Assert.False(CoinsManager.Instance.isEnoughCoinsForProduct(bombs[0]));

		Assert.Equal(40, openBox(true).quantity);
		Assert.Equal(LevelBoxMode.Open, LevelBoxManager.Instance.getBoxState(1, (int)LevelBoxStars.Star_45));
		openBox(false);
		Assert.Equal(40, player.coins);

		bool? bought = null;
		scene.buyInnerProductRoute.startBuyInnerProductRoute(bombs[1], new BuyInnerProductRoute.Params { immediateTransaction = true }, ok => bought = ok);
		GameRun.until(() => bought != null);
		Assert.True(bought);
		Assert.Equal(21, player.coins);
		Assert.Equal(3, BoosterManager.Instance.getBoosterQuantity(Booster.Bomb));

		Assert.False(CoinsManager.Instance.isEnoughCoinsForProduct(bombs[2]));
		bool? error = null, success = null;
		ApiPayments.Instance.performInnerPayment(bombs[2], (e, s) => { error = e; success = s; });
		GameRun.until(() => success != null);
		Assert.False(error);
		Assert.False(success);
		Assert.Equal(21, player.coins);

		var manager = BoosterManager.Instance;
		var events = new List<string>();
		manager.signalInitiateBoosterBuyPopUp.AddListener(b => events.Add("buy " + b));
		manager.signalBoosterStartProcessing.AddListener(() => events.Add("start"));
		manager.signalBoosterEndProcessing.AddListener(() => events.Add("end"));
		manager.signalBoosterUsed.AddListener(b => events.Add("used " + b));
		manager.useBooster(Booster.Shuffle);
		manager.useBooster(Booster.Bomb);
		GameRun.until(() => events.Count == 4);
		Assert.Equal(new[] { "buy Shuffle", "start", "end", "used Bomb" }, events);
		Assert.Equal(2, manager.getBoosterQuantity(Booster.Bomb));
	}

	[Fact]
	public void RealMoneyIsCreditedOnlyForAPaidPurchase()
	{
		var player = signIn();
		var coins = ProductId.getInAppProduct(ProductId.InApp_Coins55);
		PaymentsManager.PaymentResult refused = null;
		PaymentsManager.Instance.buyProduct(coins, PaymentCategory.None, r => refused = r);
		GameRun.until(() => refused != null);
		Assert.True(refused.canceled);
		Assert.False(refused.canceledNetworkError);

		bool? checked_ok = null;
		var unpaid = new PaymentsManager.PaymentResult { paymentId = "unknown", transactionId = "GPA.forged" };
		ApiPayments.Instance.isTransactionFinished(unpaid, (ok, status) => checked_ok = ok && status == ApiPayments.TransactionStatus.Finished);
		GameRun.until(() => checked_ok != null);
		Assert.False(checked_ok);
		Assert.Empty(player.pendingPayments);
		Assert.Equal(0, player.coins);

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
		lives.returnLife();
		Assert.Equal(LifeManager.MAX_LIVES, lives.lifeQuantity);

		while (lives.lifeQuantity > 0) lives.useLife();
		bool? given = null;
		ApiPayments.Instance.acceptGift("ulives", ok => given = ok);
		GameRun.until(() => given != null);
		Assert.True(lives.isUnlimitedLives());
		Assert.True(lives.useLife());
		Assert.Equal(0, lives.lifeQuantity);
		Assert.True(lives.canStartLevel());
	}

	[Fact]
	public void DailyBonusIsGivenOncePerDay()
	{
		signIn();
		var bonus = DailyBonusManager.Instance;
		Assert.True(bonus.getDailyBonusStatus().nowNextDay);
		Assert.Equal(0, bonus.getDailyBonusStatus().todayDay);

		var gifts = new List<DailyBonusGift>();
		for (int i = 0; i < 2; i++) {
			bool? ok = null;
			bonus.getDayRewardInDailyBonus((success, gift) => { ok = success; gifts.Add(gift); });
			GameRun.until(() => ok != null);
			Assert.True(ok);
		}
		Assert.Equal(Booster.Start_BombStripe, gifts[0].boosterId);
		Assert.Equal(1, gifts[0].quantity);
		Assert.Null(gifts[1]);
		Assert.False(bonus.getDailyBonusStatus().nowNextDay);

		var start = new List<Booster> { Booster.Start_BombStripe };
		var results = new List<string>();
		for (int i = 0; i < 2; i++) {
			BoosterManager.Instance.useMultipleBoosters(start, (ok, network) => results.Add(ok + " " + network));
			GameRun.until(() => results.Count == i + 1);
		}
		Assert.Equal(new[] { "True False", "False False" }, results);
		Assert.Equal(0, BoosterManager.Instance.getBoosterQuantity(Booster.Start_BombStripe));
	}

	[Fact]
	public void ReAuthenticationResetsTheManagers()
	{
		var guest = signIn();
		LifeManager.Instance.useLife();
		bool? claimed = null;
		DailyBonusManager.Instance.getDayRewardInDailyBonus((ok, gift) => claimed = ok);
		GameRun.until(() => claimed != null);

		var social = new SocialAuthData { userId = "u-" + Guid.NewGuid().ToString("N") };
		ApiAuth.Instance.makeSocialLoggenIn();
		GameRun.reAuthenticate(social);
		Assert.Equal(LifeManager.MAX_LIVES - 1, LifeManager.Instance.lifeQuantity);

		ApiAuth.Instance.makeSocialLoggedOut();
		GameRun.reAuthenticate(null);
		Assert.NotEqual(guest.playerId, Api.Instance.currentPlayer.playerId);
		Assert.True(LifeManager.Instance.isFullLife());
		Assert.True(DailyBonusManager.Instance.getDailyBonusStatus().nowNextDay);
		Assert.Equal(0, BoosterManager.Instance.getBoosterQuantity(Booster.Start_BombStripe));
	}
}

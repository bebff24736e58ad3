using System;
using UnityEngine;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The API client against the backend stand-in on this machine.
/// </summary>
public class ApiTests
{
	public ApiTests()
	{
		GameRun.start();
		// Wipes saved preferences so nothing stored by an earlier test carries into this one.
		PlayerPrefs.DeleteAll();
	}

	static Player signIn()
	{
		GameRun.signIn();
		return Api.Instance.currentPlayer;
	}

	[Fact]
	public void SignInGivesAPlayerFromTheServer()
	{
		var player = signIn();
		Assert.True(ApiOnline.isOnline);
		Assert.False(string.IsNullOrEmpty(player.playerId));
		Assert.True(player.isMe);
		Assert.Equal(1, player.launch);
	}

	[Fact]
	public void LevelScoreIsSavedAndReadBack()
	{
		signIn();
		bool stored = false;
		LevelManager.Instance.setLevelScore(1, 1200, () => stored = true);
		GameRun.until(() => stored);
		// A lower score, sent without waiting; after the fresh sign-in below, 1200 is still
		// expected, so the higher score is the one that stays.
		LevelManager.Instance.setLevelScore(1, 700);
		var player = signIn();
		Assert.Equal(1200, LevelManager.Instance.getPlayerScore(player, 1));
		// With level 1 scored, the next level to play is 2.
		Assert.Equal(2, LevelManager.Instance.playerNextLevel);
	}

	[Fact]
	public void ReAuthenticationSwitchesAccountsAndResetsTheGame()
	{
		var guest = signIn();
		LifeManager.Instance.useLife();
		// A new user id on each run, so the social account never exists on the server beforehand.
		var social = new SocialAuthData { userId = "u-" + Guid.NewGuid().ToString("N"), name = "Ann" };
		ApiAuth.Instance.makeSocialLoggenIn();
		GameRun.reAuthenticate(social);
		Assert.True(ApiAuth.Instance.isSocialLoggedIn);
		// The social account takes over the guest's player id and gets the social name.
		Assert.Equal(guest.playerId, Api.Instance.currentPlayer.playerId);
		Assert.Equal("Ann", Api.Instance.currentPlayer.name);
		var manager = LevelManager.Instance;
		Assert.NotNull(manager.activeCollection);

		ApiAuth.Instance.makeSocialLoggedOut();
		GameRun.reAuthenticate(null);
		// Logging out gives a different guest, a new LevelManager and full lives again, even
		// though a life was used above.
		Assert.NotEqual(guest.playerId, Api.Instance.currentPlayer.playerId);
		Assert.NotSame(manager, LevelManager.Instance);
		Assert.True(LifeManager.Instance.isFullLife());
		Assert.NotNull(LevelManager.Instance.activeCollection);

		ApiAuth.Instance.makeSocialLoggenIn();
		GameRun.reAuthenticate(social);
		// Signing back in with the same social data returns to the first player id.
		Assert.Equal(guest.playerId, Api.Instance.currentPlayer.playerId);
	}
}

using System;
using Facebook.Unity;
using UnityEngine;
using UnityStandIn;
using Xunit;

/// <summary>
/// The social sign-in, friends and life requests on the social SDK stand-in: two devices in one
/// process, each with its own player prefs.
/// </summary>
public class SocialTests : IDisposable
{
	public SocialTests()
	{
		GameRun.start();
		Match3Setup.init();
	}

	public void Dispose()
	{
		Engine.useDevice("");
	}

	/// <summary>
	/// A new device whose guest has won level 1 signs in from the lives pop-up (Ask friends, Log
	/// in); the game then reloads onto the map.
	/// </summary>
	static ChooseLevelScene signInFromLives(string device)
	{
		Engine.useDevice(device);
		PlayerPrefs.DeleteAll();
		LoadingScene loading = GameRun.signIn();
		bool stored = false;
		LevelManager.Instance.setLevelScore(1, 100, () => stored = true);
		GameRun.until(() => stored);
		loading.livesRoute.startShowLifePopUpRoute(ok => { });
		GameRun.click(GameRun.opened<LivesPopUp>().askFriendsButtons[0]);
		GameRun.click(GameRun.opened<SocialLogInPopUp>().logInButton);
		return GameRun.next<ChooseLevelScene>();
	}

	/// <summary>
	/// The game started again on a device used before.
	/// </summary>
	static ChooseLevelScene restart(string device)
	{
		Engine.useDevice(device);
		GameRun.signIn();
		LoadGame.openFirstScene();
		return GameRun.next<ChooseLevelScene>();
	}

	[Fact]
	public void PlayersSignedInFromTheLivesPopUpAreFriendsUntilLogOut()
	{
		signInFromLives("a");
		Player a = Api.Instance.currentPlayer;
		Assert.True(ApiAuth.Instance.isSocialLoggedIn);
		Assert.Equal(AccessToken.CurrentAccessToken.UserId, a.socialId);

		signInFromLives("b");
		Player b = Api.Instance.currentPlayer;
		Assert.NotNull(FriendsManager.Instance.getFriendById(a.playerId));
		Assert.Contains(FriendsManager.Instance.askLivesFriends, friend => friend.id == a.socialId);

		ChooseLevelScene map_a = restart("a");
		Assert.Equal(a.playerId, Api.Instance.currentPlayer.playerId);
		Assert.NotNull(FriendsManager.Instance.getFriendById(b.playerId));

		GameRun.click(map_a.rightPanel.settingsPanel.socialLogOut);
		GameRun.until(() => GameScene.activeScene is LevelScene);
		Assert.False(FB.IsLoggedIn);
		Assert.NotEqual(a.playerId, Api.Instance.currentPlayer.playerId);
		Assert.Empty(FriendsManager.Instance.gameFriends);
		Assert.Empty(FriendsManager.Instance.askLivesFriends);
	}

	[Fact]
	public void ALifeAskedThroughTheFriendListIsSeenOnTheMapAndSentBack()
	{
		signInFromLives("a");
		string a = Api.Instance.currentPlayer.name;
		ChooseLevelScene map_b = signInFromLives("b");
		map_b.livesRoute.startShowLifePopUpRoute(ok => { });
		GameRun.click(GameRun.opened<LivesPopUp>().askFriendsButtons[0]);
		FriendListPopUp list = GameRun.opened<FriendListPopUp>();
		list.searchInput.value = a;
		list.onSearch();
		GameRun.click(list.selectAllButton);
		GameRun.click(list.friendButton);

		IncomingMessageRow asked = restart("a").rightPanel.messagePanel.sendLives;
		GameRun.until(() => asked.label.uilabel.text.EndsWith(" asked for help. Send life?"));
		GameRun.click(asked.actionButton);
		GameRun.until(() => !asked.gameObject.activeSelf);

		IncomingMessageRow given = restart("b").rightPanel.messagePanel.acceptLives;
		LifeManager.Instance.useLife();
		GameRun.until(() => given.label.uilabel.text.EndsWith(" gave you a life!"));
		GameRun.click(given.actionButton);
		GameRun.until(() => LifeManager.Instance.isFullLife());
	}
}

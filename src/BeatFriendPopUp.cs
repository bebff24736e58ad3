using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// After a win: the player's new score passed a friend's score on this level that their last high
/// score had not. Share shares it and raises signalShareClick; invite raises signalInviteFriends;
/// X or overlay raise signalCloseClick.
/// </summary>
public class BeatFriendPopUp : PopUp
{
	public class BeatInfo
	{
		public LevelInfo level;
		public PlayerShort friend;
		public int friendScore;
		public int score;
	}

	[NonSerialized]
	public SignalVoid signalCloseClick = new SignalVoid();
	[NonSerialized]
	public SignalVoid signalShareClick = new SignalVoid();
	[NonSerialized]
	public SignalVoid signalInviteFriends = new SignalVoid();

	[Header("BeatFriendPopUp config")]
	public CandyLabel description;
	public WebSprite friendPhoto;
	public CandyButton shareButton;
	public CandyButton inviteButton;

	private BeatInfo _info;

	void Start()
	{
		title = Translation._("New high score!");
		description.text = Translation._("You beat {name} on Level {level_number}: {score} against {friend_score}!", new Dictionary<string, string>() {
			{"name", _info.friend.name},
			{"level_number", _info.level.levelId.ToString()},
			{"score", LevelManager.formatScore(_info.score)},
			{"friend_score", LevelManager.formatScore(_info.friendScore)}
		});
		friendPhoto.spriteUrl = _info.friend.photo;

		shareButton.signalOnClick.AddListener(onShareClick);
		inviteButton.signalOnClick.AddListener(onInviteClick);
		signalOnClose.AddListener(signalCloseClick);
	}

	void onShareClick()
	{
		if (hideStarted)
		{
			return;
		}
		hide();
		ShareManager.Instance.shareBeatFriend(_info.level, _info.friend, (bool success) => {
			signalShareClick.Invoke();
		});
	}

	void onInviteClick()
	{
		if (hideStarted)
		{
			return;
		}
		signalInviteFriends.Invoke();
		hide();
	}

	/// <summary>
	/// The best friend whose score was at least the player's last high score on the level and is
	/// now below the player's score; null when there is none.
	/// </summary>
	public static BeatInfo getBeatInfo(LevelInfo level)
	{
		int last_score = LevelManager.Instance.getLastHighScore(level.levelId);
		int score = LevelManager.Instance.getPlayerScore(Api.Instance.currentPlayer, level.levelId);
		foreach (FriendScore friend in LevelManager.Instance.getFriendsScoreListByLevelId(level.levelId))
		{
			if (!friend.is_me && friend.score >= last_score && friend.score < score)
			{
				return new BeatInfo { level = level, friend = friend.player, friendScore = friend.score, score = score };
			}
		}
		return null;
	}

	public static bool isTimeToShowPopUp(LevelInfo level)
	{
		return getBeatInfo(level) != null;
	}

	public static void createPopUp(GameScene parent, BeatInfo info, Callback<BeatFriendPopUp> callback)
	{
		openPopUp<BeatFriendPopUp>(parent, "BeatFriendPopUp", (popup) =>
		{
			popup._info = info;
			callback(popup);
		});
	}
}

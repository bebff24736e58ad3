using System.Collections.Generic;

/// <summary>
/// Friends of the current player: gameFriends play the game (set at sign-in); the social lists are
/// the people offered in the friend pickers.
/// </summary>
public class FriendsManager {
	private static FriendsManager instance = null;

	public List<PlayerShort> gameFriends = new List<PlayerShort>();
	public List<SocialFriend> invitableFriends = new List<SocialFriend>();
	public List<SocialFriend> askLivesFriends = new List<SocialFriend>();
	public List<SocialFriend> sendLivesFriend = new List<SocialFriend>();

	/// <summary>
	/// null when no game friend has this id.
	/// </summary>
	public PlayerShort getFriendById(string id) {
		foreach (var friend in gameFriends) {
			if (friend.playerId == id) {
				return friend;
			}
		}
		return null;
	}

	public static FriendsManager Instance {
		get {
			if (instance == null) {
				instance = new FriendsManager();
			}
			return instance;
		}
	}
}

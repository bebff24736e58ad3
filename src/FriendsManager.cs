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
	/// Sets the game friends of a sign-in; those with a social id are the people offered in the
	/// pickers. The social lists are refilled, not replaced: FriendListPopUp keeps them.
	/// </summary>
	public void setFriends(List<PlayerShort> friends) {
		gameFriends = friends;
		invitableFriends.Clear();
		askLivesFriends.Clear();
		sendLivesFriend.Clear();
		foreach (var friend in friends) {
			if (!string.IsNullOrEmpty(friend.socialId)) {
				var social = new SocialFriend { id = friend.socialId, name = friend.name, photo = friend.photo };
				invitableFriends.Add(social);
				askLivesFriends.Add(social);
				sendLivesFriend.Add(social);
			}
		}
	}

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

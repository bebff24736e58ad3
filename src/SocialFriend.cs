/// <summary>
/// A friend from the social network.
/// </summary>
public class SocialFriend {
	public string id;
	public string name;
	public string photo;
}

using System.Collections.Generic;

/// <summary>
/// A social sign-in, sent to the server by ApiAuth.
/// </summary>
public class SocialAuthData {
	public string userId;
	public string accessToken;
	public string name;
	public string photo;
	public List<string> friendIds = new List<string>();
}

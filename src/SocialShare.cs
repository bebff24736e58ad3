/// <summary>
/// Posts shared by ShareManager.
/// </summary>
public class SocialShare {
	public class Share {
		public string image;
		public string refId;
		public string title;
		public string description;
	}
}

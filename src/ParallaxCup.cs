/*
 * Shows a collection's cup and reports clicks with its collection id. init also sets a photo from
 * the winning friend that LevelManager returns for the collection, and leaves the photo unchanged
 * when there is none.
 */
using UnityEngine;

public class ParallaxCup : ParallaxClickableNode {
	public WebSprite photo;

	[System.NonSerialized]
	public SignalInt signalOnCupClick = new SignalInt();

	private int collection_id = 1;

	private void onClick() {
		signalOnCupClick.Invoke(collection_id);
	}

	public void init(int collection_id) {
		this.collection_id = collection_id;
		button.signalOnClick.AddListener(onClick);

		var friend_score = LevelManager.Instance.getCollectionWinFriend(collection_id);
		if (friend_score == null) {
			return;
		}
		photo.spriteUrl = friend_score.player.photo;
	}
}

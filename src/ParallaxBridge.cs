/*
 * Shows the bridge to another collection as opened or closed, depending on progress, and sends its
 * stored target collection id when clicked. init must run before isOpened is read, and the button
 * is enabled only when the bridge is open.
 */
using UnityEngine;

public class ParallaxBridge : ParallaxClickableNode {
	public UI2DSprite spriteBackground;

	[Header("Sprite Background")]
	public Sprite textureOpen;
	public Sprite textureClosed;

	[System.NonSerialized]
	public bool isOpened;
	
	[System.NonSerialized]
	public SignalInt signalOnBridgeClick = new SignalInt();

	private int next_collection_id = 1;

	private void onClick() {
		signalOnBridgeClick.Invoke(next_collection_id);
	}

	public void init(int next_collection_id) {
		this.next_collection_id = next_collection_id;
		button.signalOnClick.AddListener(onClick);

		bool is_bridge_opened;
		// Id 0 has no target collection, so the bridge opens once all levels are passed; any other
		// id follows whether that collection is opened.
		if (next_collection_id == 0) {
			is_bridge_opened = LevelManager.Instance.isAllLevelsPassed();
		} else {
			is_bridge_opened = LevelManager.Instance.isCollectionOpened(next_collection_id);
		}
		isOpened = is_bridge_opened;

		if (is_bridge_opened == false) {
			spriteBackground.sprite2D = textureClosed;
			button.isEnabled = false;
		} else {
			spriteBackground.sprite2D = textureOpen;
			button.isEnabled = true;
		}
	}
}

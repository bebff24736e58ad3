// The scene table (Unity's build settings) and what the scene and prefab files hold that the
// stand-in cannot guess: the rows, cells and sprites their lists are indexed by.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandIn;

public static class Scenes
{
	public static void register()
	{
		// Each popup name below is registered with the same MessagePopUp component.
		Engine.registerScene("Loading", typeof(LoadingScene));
		foreach (string name in new[] { "InWorkPopUp", "FreeUlivesPopUp", "LikeGamePopUp", "InviteForCoinsPopUp", "NoInternetPopUp",
			"TransactionProcessingPopUp", "NotificationPopUp", "RateGamePopUp", "ReferralFriendPopUp", "SharePermissionsPopUp" })
			Engine.registerScene(name, typeof(MessagePopUp));
		// Each scene callback gets the scene root's component of that type. It fills the lists
		// that the scene's rows, cells and sprites are indexed by.
		scene<LevelScene>(level => {
			BasicAnimation animation = level._animation;
			animation.extensionPrefabs.GetComponent<TimerFruit_Prefab>();
			animation.aimPanel = level.panel.aims;
			animation.scoreZone = level.scoreZone;
			animation.movesLabel = level.panel.movesLabel;
		});
		scene<ChooseLevelScene>(map => {
			ParallaxBackground parallax = map.parallaxBackground;
			// Stars use four sprites, "stars-0" to "stars-3".
			parallax.prefabLevel.GetComponent<ParallaxLevel>().textureStars = sprites("stars", 4);
			boxSprites(parallax.prefabBox.GetComponent<ParallaxBox>());
			RightPanel panel = map.rightPanel;
			panel.messageSprites = sprites("message", 2);
			panel.roadSprites = sprites("road", 2);
			panel.settingsSprites = sprites("settings", 2);
			// Both the sendLives and acceptLives panels get three WebSprite child photos.
			panel.messagePanel.sendLives.photos = children<WebSprite>(panel.messagePanel.sendLives, 3);
			panel.messagePanel.acceptLives.photos = children<WebSprite>(panel.messagePanel.acceptLives, 3);
			RoadOneCollection road = panel.roadPanel.oneItemPrefab.GetComponent<RoadOneCollection>();
			road.friendPhotos = children<WebSprite>(road, 3);
			// The photo transforms are taken from the same three children, so the two lists line
			// up index by index.
			road.transformFriendPhotos = road.friendPhotos.ConvertAll(photo => photo.transform);
		});
		scene<LevelPopUp>(popup => {
			popup.starsSprites = sprites("star", 2);
			ScoreOneFriend row = popup.scoreFriendList.oneItemPrefab.GetComponent<ScoreOneFriend>();
			row.meColors = new List<Color> { Color.white, Color.white };
			row.opponentColors = new List<Color> { Color.white, Color.white };
		});
		// There is one sprite per PaymentConfirmationInfo.Icon value, so the count follows the
		// enum.
		scene<PurchasePopUp>(popup => popup.iconSprites = sprites("purchase", Enum.GetValues(typeof(PaymentConfirmationInfo.Icon)).Length));
		scene<NotEnoughBoxStarsPopUp>(popup => boxSprites(popup.parallaxBox));
		scene<CoinsPopUp>(popup => popup.rows = children<CoinsPopUpOneRow>(popup, 5));
		scene<BuyBoosterPopUp>(popup => {
			popup.rows = children<BoosterPopUpOneRow>(popup, 4);
			foreach (BoosterPopUpOneRow row in popup.rows)
				row.boostersSprites = sprites("booster", Enum.GetValues(typeof(Booster)).Length);
		});
		scene<DailyBonusPopUp>(popup => popup.days = children<OneDay>(popup, 5));
		scene<FriendListPopUp>(popup => popup.buttonSprites = sprites("friend-button", 3));
		scene<LivesPopUp>(popup => {
			popup.askFriendsButtons = children<CandyButton>(popup, 1);
			popup.refillButtons = children<CandyButton>(popup, 1);
			popup.rewardButtons = children<CandyButton>(popup, 1);
		});
	}

	static void scene<T>(Action<T> build) where T : Component
	{
		// A scene is registered under its type's name, for example "LevelPopUp". build runs on the
		// root's T component.
		Engine.registerScene(typeof(T).Name, typeof(T), root => build(root.GetComponent<T>()));
	}

	static void boxSprites(ParallaxBox box)
	{
		box.texturesOpen = sprites("box-open", 3);
		box.texturesClosed = sprites("box-closed", 3);
	}

	static List<Sprite> sprites(string name, int count)
	{
		List<Sprite> list = new List<Sprite>();
		// Sprites load as name plus "-" plus index. For example, sprites("box-open", 3) loads
		// "box-open-0" to "box-open-2". A count of zero gives an empty list.
		for (int i = 0; i < count; i++)
			list.Add(Resources.Load<Sprite>(name + "-" + i));
		return list;
	}

	static List<T> children<T>(Component parent, int count) where T : Component
	{
		List<T> list = new List<T>();
		for (int i = 0; i < count; i++) {
			// Children are named by type and index, for example "OneDay0" to "OneDay4". Each is
			// put under parent, and its T component is collected in order.
			GameObject child = Engine.createObject(typeof(T).Name + i, typeof(T));
			child.transform.parent = parent.transform;
			list.Add(child.GetComponent<T>());
		}
		return list;
	}
}

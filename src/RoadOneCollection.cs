/*
 * Fills one row of the road list from a RoadInfo. A collection that is not open gets a disabled
 * button and keeps its default sprite. The row shows up to three friend photos, taken from
 * friends_collection at the collection's id. Clicking the row raises signalCollectionClick with
 * the collection id.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadOneCollection : MonoBehaviour {
	public GGButton meButton;
	public CandyLabel collectionTitle, starsTitle, collectionIndexTitle, collectionLevelsFromTo;
	public UI2DSprite collectionSprite;

	[System.NonSerialized]
	public bool is_opened;

	RoadInfo info;

	[System.NonSerialized]
	[Header("CupFriendPopUp config")]
	public SignalInt signalCollectionClick = new SignalInt();

	public List<WebSprite> friendPhotos = new List<WebSprite>();
	public List<Transform> transformFriendPhotos = new List<Transform>();

	void Start() {
	}

	void onCollectionClick() {
		signalCollectionClick.Invoke(info.collection_id);
	}

	public void setScrollView(UIScrollView scrool_view) {
		UIDragScrollView drag = GetComponent<UIDragScrollView>();
		drag.scrollView = scrool_view;
	}

	public void createRoadOneCollection(RoadInfo road_item, List<PlayerShort>[] friends_collection) {
		info = road_item;
		is_opened = LevelManager.Instance.isCollectionOpened(road_item.collection_id);
		meButton.signalOnClick.AddListener(onCollectionClick);
		// Locked collections cannot be clicked.
		meButton.isEnabled = is_opened;
		collectionIndexTitle.text = road_item.collection_id.ToString();
		// String plus char concatenates, so levels 1 and 15 give "1-15".
		collectionLevelsFromTo.text = road_item.first_level.ToString() + '-' + road_item.last_level.ToString();
		if (is_opened)
			collectionSprite.sprite2D = LevelManager.Instance.getCollectionFlag(road_item.collection_id);
		collectionTitle.text = road_item.city._();
		starsTitle.text = road_item.cur_stars.ToString() + "/" + road_item.max_stars.ToString();
		// The array is indexed by collection id, so it needs an entry for every id the road
		// contains.
		var friends = friends_collection[road_item.collection_id];
		// There are three photo slots, so both photo lists need at least three entries. Two
		// friends show slots 0 and 1 and hide slot 2.
		for (int i = 0; i < 3; i++) {
			if (i < friends.Count) {
				transformFriendPhotos[i].gameObject.SetActive(true);
				friendPhotos[i].spriteUrl = friends[i].photo;
			} else
				transformFriendPhotos[i].gameObject.SetActive(false);
		}
	}
}

/*
 * Road tab of the side panel. On the first call it creates one row per collection from
 * LevelManager, hooks each row's click to open that collection, lays the rows out, and centers the
 * scroll view on the current collection.
 */
using UnityEngine;

public class RoadPanel : MonoBehaviour {
	[Header("RoadPanel config")]
	public GameObject oneItemPrefab;
	public UITable itemList;
	public UIScrollView scrollViewRoad;

	bool is_initialized;

	void Start() {
	}

	void onCollectionClick(int coll_id) {
		LevelManager.Instance.openCollectionById(coll_id, null);
	}

	public void createRoadPanel() {
		RoadOneCollection current_collection = null;
		// The rows are built once. current_collection is only set here, so centering happens only
		// on the call that builds the rows.
		if (!is_initialized) {
			is_initialized = true;
			var friends_collection = LevelManager.Instance.getFriendsOnCollection();
			var road_info = LevelManager.Instance.getRoadInfo();
			for (int i = 0; i < road_info.Count; i++) {
				var road_item = road_info[i];
				var current_item = NGUITools.AddChild(itemList.gameObject, oneItemPrefab);
				var script_road_collection = current_item.GetComponent<RoadOneCollection>();
				script_road_collection.createRoadOneCollection(road_item, friends_collection);
				script_road_collection.setScrollView(scrollViewRoad);
				script_road_collection.signalCollectionClick.AddListener(onCollectionClick);
				// The last open collection in road order wins. With collections 1–4 open and 5
				// locked, the view centers on 4.
				if (script_road_collection.is_opened) {
					current_collection = script_road_collection;
				}
			}
			itemList.Reposition();
		}
		if (current_collection != null)
			ScrollViewExtenstions.centerOn(scrollViewRoad, current_collection.transform);
	}
}

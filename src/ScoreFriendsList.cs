/*
 * Builds the friends score list for a level. It hides the invite button, adds one row per score in
 * the order LevelManager returns them, lays out the grid, and then scrolls to the row marked is_me
 * if there is one.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScoreFriendsList : MonoBehaviour {
	[Header("ScoreFriendsList config")]
	public GameObject oneItemPrefab;
	public UIGrid itemList;
	public UIPanel scrollView;
	public CandyButton inviteButton;

	private int level_id;

	public SignalVoid signalInviteFriendsClick = new SignalVoid();
	
	private void onInviteButtonClick() {
		signalInviteFriendsClick.Invoke();
	}
	
	public void createScrollFriendList(int level_id) {
		inviteButton.gameObject.SetActive(false);
		ScoreOneFriend scoreWithMe = null;
		this.level_id = level_id;
		List<FriendScore> scoreList = LevelManager.Instance.getFriendsScoreListByLevelId(this.level_id);
		for (int i = 0; i < scoreList.Count; i++) {
			FriendScore info = scoreList[i];
			GameObject go = NGUITools.AddChild(itemList.gameObject, oneItemPrefab);
			ScoreOneFriend score = go.GetComponent<ScoreOneFriend>();
			score.createRow(info, i);
			if (info.is_me) {
				scoreWithMe = score;
			}
		}
		// Reposition runs before centring, so centring uses the row's final grid position.
		itemList.Reposition();
		if (scoreWithMe != null ) {
			// Expects a UIScrollView on the same object as the panel.
			scrollView.GetComponent<UIScrollView>().centerOn(scoreWithMe.transform);
		}
	}
}

/*
 * Shows one row of incoming life requests. A null or empty list hides the row. Otherwise the row
 * builds a sentence from the first friend's name, with a count of the others, and fills its photo
 * slots from the list. Clicks on its action button are forwarded through signalOnActionClick.
 */
using System.Collections.Generic;
using UnityEngine;

public class IncomingMessageRow : MonoBehaviour {
	public enum MessageType { Send, Accept }
	public List<WebSprite> photos;
	public CandyButton actionButton;
	public CandyLabel label;

	public SignalVoid signalOnActionClick;

	void Start() {
		ExtendUnityEvent.AddListener(actionButton.signalOnClick, signalOnActionClick);
	}

	public void updateList(MessageType type, List<SocialRequests.ObjectRequest> list) {
		// Unity's overloaded equality makes this true once the component is destroyed, so a late
		// call after teardown does nothing.
		if (this == null)
			return;
		if (list == null || list.Count == 0) {
			gameObject.SetActive(false);
			return;
		} else {
			gameObject.SetActive(true);
		}
		bool many = false;
		// Concatenating with string.Empty turns a null first name into an empty string. With three
		// requests, others_count is "2".
		var peopleName = string.Empty + list[0].friend.firstName;
		if (list.Count > 1) {
			many = true;
			peopleName = "{name} and {others_count} others"._(new System.Collections.Generic.Dictionary<string, string> {
					{ "name", peopleName },
					{ "others_count", (list.Count - 1).ToString() }
			});
		}
		string label_text = null;
		var param = new Dictionary<string, string>();
		param.Add("name", peopleName);
		param.Add("names", peopleName);
		if (type == MessageType.Accept) {
			if (many)
				label_text = "{names} gave you a life!"._(param);
			else
				label_text = "{name} gave you a life!"._(param);
		} else {
			if (many)
				label_text = "{names} asked for help. Send life?"._(param);
			else
				label_text = "{name} asked for help. Send life?"._(param);
		}
		label.text = label_text;
		// With 5 requests and 3 slots, 3 photos are filled. With 1 request, slot 0 is filled and
		// the next loop hides slots 1 and 2. Null slots are skipped.
		var count = Mathf.Min(list.Count, photos.Count);
		for (int i = 0; i < count; i++) {
			var photo = photos[i];
			if (photo != null) {
				photo.gameObject.SetActive(true);
				photo.spriteUrl = list[i].friend.photo;
			}
		}
		for (int i = count; i < photos.Count; i++) {
			var photo = photos[i];
			if (photo != null)
				photo.gameObject.SetActive(false);
		}
	}
}

/*
 * Messages tab of the side panel. Its two rows list incoming life requests from RequestsManager.
 * Each row's button sends one batch reply while the loading overlay is shown, then both rows are
 * refreshed. Invite clicks go through signalOnInvite, which createMessagePanel rewires to open the
 * invite-friends screen.
 */
using UnityEngine;

public class MessagePanel : MonoBehaviour {
	public CandyButton inviteButton;
	public UIGrid incomingGrid;

	public IncomingMessageRow sendLives;
	public IncomingMessageRow acceptLives;

	public LoadingOverlay loading;
	public ChooseLevelScene scene;

	[System.NonSerialized]
	[Header("MessagePanel config")]
	public SignalVoid signalOnInvite = new SignalVoid();

	void Start() {
		inviteButton.gameObject.SetActive(false);
		sendLives.signalOnActionClick.AddListener(onSendClick);
		acceptLives.signalOnActionClick.AddListener(onAcceptClick);
		updateMessages();
	}

	void onSendClick() {
		loading.show();
		// The success flag is ignored. The overlay is hidden and the rows are refreshed either
		// way, so each show is matched by one hide.
		RequestsManager.Instance.askLiveAccept(RequestsManager.Instance.askForLivesRequests, delegate (bool success) {
			loading.hide();
			updateMessages();
		});
	}

	void onAcceptClick() {
		loading.show();
		RequestsManager.Instance.sendLivesAccept(RequestsManager.Instance.sendLiveRequests, delegate (bool success) {
			loading.hide();
			updateMessages();
		});
	}

	void updateMessages() {
		var ask_for_lives_requests = RequestsManager.Instance.askForLivesRequests;
		var send_lives_requests = RequestsManager.Instance.sendLiveRequests;
		// The "Send" row shows requests asking for lives, and the "Accept" row shows lives sent to
		// the player.
		sendLives.updateList(IncomingMessageRow.MessageType.Send, ask_for_lives_requests);
		acceptLives.updateList(IncomingMessageRow.MessageType.Accept, send_lives_requests);
		// Rows may have just been shown or hidden, so the grid lays out again.
		incomingGrid.Reposition();
	}

	public void onInviteClick() {
		signalOnInvite.Invoke();
	}

	/// <summary>
	/// Replaces the invite handler on each call, so opening the panel repeatedly keeps one.
	/// </summary>
	public void createMessagePanel() {
		signalOnInvite.RemoveAllListeners();
		signalOnInvite.AddListener(delegate {
			InviteFriends.showInviteFriends(scene, delegate { });
		});
	}
}

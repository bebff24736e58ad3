using UnityEngine;

/// <summary>
/// Shows the pending request count as a badge, hidden at zero or below.
/// </summary>
public class CounterRequests : MonoBehaviour {
	public Transform counterParent;
	public UILabel counterLabel;

	void Start() {
		// Start sets the initial value since no update signal may arrive before then.
		onRequestsUpdated();
	}

	/// <summary>
	/// Subscription follows enable state, so a disabled badge receives no updates until re-enabled;
	/// re-enabling refreshes the count.
	/// </summary>
	void OnEnable() {
		RequestsManager.Instance.signalOnRequestUpdated.AddListener(onRequestsUpdated);
		onRequestsUpdated();
	}

	void OnDisable() {
		RequestsManager.Instance.signalOnRequestUpdated.RemoveListener(onRequestsUpdated);
	}

	void onRequestsUpdated() {
		var count = RequestsManager.Instance.getRequestQuantity();
		setCount(count);
	}

	void setCount(int count) {
		if (count <= 0) {
			counterParent.gameObject.SetActive(false);
		} else {
			counterParent.gameObject.SetActive(true);
			counterLabel.text = count.ToString();
		}
	}
}

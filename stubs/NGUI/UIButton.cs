// Stand-in for NGUI's UIButton: enabling it enables the collider that takes its clicks.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	/// <summary>
	/// Switches the BoxCollider2D on this object, or the button itself when there is none.
	/// </summary>
	public bool isEnabled {
		get {
			if (!enabled) {
				return false;
			}
			BoxCollider2D c = GetComponent<BoxCollider2D>();
			return c != null && c.enabled;
		}
		set {
			if (isEnabled == value) {
				return;
			}
			BoxCollider2D c = GetComponent<BoxCollider2D>();
			if (c != null) {
				c.enabled = value;
			} else {
				enabled = value;
			}
		}
	}
}

// Stand-in for NGUI's UIScrollView: moves its panel's content against the panel's clip region.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }

	public Movement movement = Movement.Horizontal;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	/// <summary>
	/// Scrolls along the allowed axes so the content's top-left corner meets the clip region's
	/// top-left corner.
	/// </summary>
	public void ResetPosition()
	{
		Bounds b = UIWidget.relativeBounds(transform, transform, false);
		if (b.extents.x == 0f || b.extents.y == 0f) {
			return;
		}
		Vector4 clip = panel.baseClipRegion;
		Vector2 offset = panel.clipOffset;
		Vector3 relative = Vector3.zero;
		if (movement != Movement.Vertical) {
			relative.x = clip.x + offset.x - clip.z * 0.5f - (b.center.x - b.extents.x);
		}
		if (movement != Movement.Horizontal) {
			relative.y = clip.y + offset.y + clip.w * 0.5f - (b.center.y + b.extents.y);
		}
		MoveRelative(relative);
	}

	/// <summary>
	/// Moves the content by relative while the clip region stays in place.
	/// </summary>
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		Vector2 offset = panel.clipOffset;
		offset.x -= relative.x;
		offset.y -= relative.y;
		panel.clipOffset = offset;
	}
}

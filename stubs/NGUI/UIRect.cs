// Stand-in for NGUI's UIRect: the base of widgets and panels, with alpha and the four anchors.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	/// <summary>
	/// An anchor follows its target only when one is set; Set only stores the offsets.
	/// </summary>
	[System.Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint() { }

		public AnchorPoint(float relative) { this.relative = relative; }

		public void Set(float relative, float absolute)
		{
			this.relative = relative;
			this.absolute = Mathf.FloorToInt(absolute + 0.5f);
		}
	}

	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public abstract float alpha { get; set; }

	/// <summary>
	/// Anchors all four sides to go's sides with the given offsets and applies them at once.
	/// </summary>
	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go != null ? go.transform : null;
		leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = t;
		leftAnchor.relative = bottomAnchor.relative = 0f;
		rightAnchor.relative = topAnchor.relative = 1f;
		leftAnchor.absolute = left;
		bottomAnchor.absolute = bottom;
		rightAnchor.absolute = right;
		topAnchor.absolute = top;
		if (t == null) {
			return;
		}
		// Left, top, right and bottom side midpoints of the target, in this object's parent space.
		Vector3[] sides = new Vector3[4];
		UIRect rect = t.GetComponent<UIRect>();
		for (int i = 0; i < 4; i++) {
			Vector3 world = rect != null && rect != this ? t.TransformPoint(rect.localSide(i)) : t.position;
			sides[i] = transform.parent != null ? transform.parent.InverseTransformPoint(world) : world;
		}
		OnAnchor(sides[0].x + (sides[2].x - sides[0].x) * leftAnchor.relative + left,
			sides[3].y + (sides[1].y - sides[3].y) * bottomAnchor.relative + bottom,
			sides[0].x + (sides[2].x - sides[0].x) * rightAnchor.relative + right,
			sides[3].y + (sides[1].y - sides[3].y) * topAnchor.relative + top);
	}

	/// <summary>
	/// Midpoint of side i (left, top, right, bottom) in local space.
	/// </summary>
	internal abstract Vector3 localSide(int i);

	/// <summary>
	/// Fits the rect to the given edges, in its parent's space.
	/// </summary>
	protected abstract void OnAnchor(float left, float bottom, float right, float top);
}

// Stand-in for NGUI's UIPanel: depth, alpha and clip region of the widgets under it; nothing is drawn.
using System;
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] float _alpha = 1f;
	[SerializeField] int _depth;
	[SerializeField] Vector4 _clip_range = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 _clip_offset = Vector2.zero;

	/// <summary>
	/// Kept within 0..1.
	/// </summary>
	public override float alpha { get { return _alpha; } set { _alpha = Math.Clamp(value, 0f, 1f); } }

	public int depth { get { return _depth; } set { _depth = value; } }

	/// <summary>
	/// Centre x, y and size w, h of the clip region in the panel's local space.
	/// </summary>
	public Vector4 baseClipRegion { get { return _clip_range; } set { _clip_range = value; } }

	/// <summary>
	/// How far the clip region has been scrolled away from baseClipRegion.
	/// </summary>
	public Vector2 clipOffset { get { return _clip_offset; } set { _clip_offset = value; } }

	internal override Vector3 localSide(int i)
	{
		float x = _clip_range.x + _clip_offset.x, y = _clip_range.y + _clip_offset.y;
		float hw = _clip_range.z * 0.5f, hh = _clip_range.w * 0.5f;
		return new Vector3(i == 0 ? x - hw : i == 2 ? x + hw : x, i == 1 ? y + hh : i == 3 ? y - hh : y, 0f);
	}

	/// <summary>
	/// The clip region (every panel here clips) takes the edges, less the panel's position and
	/// clip offset.
	/// </summary>
	protected override void OnAnchor(float left, float bottom, float right, float top)
	{
		Vector3 pos = transform.localPosition;
		float dx = pos.x + _clip_offset.x, dy = pos.y + _clip_offset.y;
		_clip_range = new Vector4((left + right) * 0.5f - dx, (bottom + top) * 0.5f - dy,
			Math.Max(2f, right - left), Math.Max(2f, top - bottom));
	}
}

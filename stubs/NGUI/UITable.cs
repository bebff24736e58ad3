// Stand-in for NGUI's UITable: lays its active children out in one row by their widgets' sizes, left first.
using System;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public void Reposition()
	{
		float x_offset = 0f;
		for (int i = 0; i < transform.childCount; i++) {
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) {
				continue;
			}
			Bounds b = UIWidget.relativeBounds(t, t, false);
			Vector3 s = t.localScale;
			float left = (b.center.x - b.extents.x) * s.x, right = (b.center.x + b.extents.x) * s.x;
			Vector3 pos = t.localPosition;
			pos.x = x_offset - left;
			pos.y = -(b.center.y + b.extents.y) * s.y;
			t.localPosition = pos;
			// The cell reaches from the origin to the widget's far edge, as NGUI's Encapsulate does.
			x_offset += Math.Max(0f, right) - Math.Min(0f, left);
		}
	}
}

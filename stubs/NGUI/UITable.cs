// Stand-in for NGUI's UITable: lays its children out by their widgets' sizes in columns, top-left first.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	/// <summary>
	/// Children per row; 0 puts every child on one row.
	/// </summary>
	public int columns = 0;
	public Vector2 padding = Vector2.zero;
	public bool hideInactive = true;

	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++) {
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) {
				children.Add(t);
			}
		}
		int cols = columns > 0 ? columns : Math.Max(1, children.Count);
		int rows = (children.Count + cols - 1) / cols;
		Bounds[] bounds = new Bounds[children.Count];
		// Column widths and row heights, each measured from the origin as NGUI's Encapsulate does.
		Vector2[] col_x = new Vector2[cols];
		Vector2[] row_y = new Vector2[rows];
		for (int i = 0; i < children.Count; i++) {
			Bounds b = UIWidget.relativeBounds(children[i], children[i], !hideInactive);
			Vector3 s = children[i].localScale;
			b = new Bounds(new Vector3(b.center.x * s.x, b.center.y * s.y), new Vector3(b.extents.x * s.x * 2f, b.extents.y * s.y * 2f));
			bounds[i] = b;
			int c = i % cols, r = i / cols;
			col_x[c] = new Vector2(Math.Min(col_x[c].x, b.center.x - b.extents.x), Math.Max(col_x[c].y, b.center.x + b.extents.x));
			row_y[r] = new Vector2(Math.Min(row_y[r].x, b.center.y - b.extents.y), Math.Max(row_y[r].y, b.center.y + b.extents.y));
		}
		float x_offset = 0f;
		float y_offset = 0f;
		for (int i = 0; i < children.Count; i++) {
			Bounds b = bounds[i];
			int c = i % cols, r = i / cols;
			Vector3 pos = children[i].localPosition;
			pos.x = x_offset - (b.center.x - b.extents.x) + padding.x;
			pos.y = -y_offset - (b.center.y + b.extents.y) - padding.y;
			children[i].localPosition = pos;
			x_offset += col_x[c].y - col_x[c].x + padding.x * 2f;
			if (c == cols - 1) {
				x_offset = 0f;
				y_offset += row_y[r].y - row_y[r].x + padding.y * 2f;
			}
		}
	}
}

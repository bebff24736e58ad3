// Stand-in for NGUI's UIWidget: a sized, coloured rectangle with a depth and a pivot; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public enum AspectRatioSource { Free }

	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;

	[SerializeField] Color _color = Color.white;
	[SerializeField] Pivot _pivot = Pivot.Center;
	[SerializeField] int _width = 100;
	[SerializeField] int _height = 100;
	[SerializeField] int _depth;

	public Color color { get { return _color; } set { _color = value; } }

	public override float alpha { get { return _color.a; } set { _color.a = value; } }

	public int depth { get { return _depth; } set { _depth = value; } }

	/// <summary>
	/// A size below 2 is raised to 2.
	/// </summary>
	public int width {
		get { return _width; }
		set { _width = Math.Max(2, value); }
	}

	public int height {
		get { return _height; }
		set { _height = Math.Max(2, value); }
	}

	/// <summary>
	/// Changing the pivot moves the transform so the widget stays where it was.
	/// </summary>
	public Pivot pivot {
		get { return _pivot; }
		set {
			if (_pivot == value) {
				return;
			}
			Vector3 before = transform.TransformPoint(corner(0));
			_pivot = value;
			Vector3 after = transform.TransformPoint(corner(0));
			Vector3 pos = transform.position;
			pos.x += before.x - after.x;
			pos.y += before.y - after.y;
			transform.position = pos;
		}
	}

	/// <summary>
	/// Corner i of the rectangle in local space: bottom-left, top-left, top-right, bottom-right.
	/// </summary>
	Vector3 corner(int i)
	{
		int p = (int)_pivot;
		float x0 = -(p % 3) * 0.5f * _width;
		float y0 = -(1f - (p / 3) * 0.5f) * _height;
		return new Vector3(i < 2 ? x0 : x0 + _width, i == 1 || i == 2 ? y0 + _height : y0, 0f);
	}

	internal override Vector3 localSide(int i)
	{
		Vector3 a = corner(i), b = corner((i + 1) % 4);
		return (a + b) * 0.5f;
	}

	protected override void OnAnchor(float left, float bottom, float right, float top)
	{
		int p = (int)_pivot;
		_width = Math.Max(2, Mathf.RoundToInt(right - left));
		_height = Math.Max(2, Mathf.RoundToInt(top - bottom));
		Vector3 pos = transform.localPosition;
		pos.x = left + (p % 3) * 0.5f * _width;
		pos.y = bottom + (1f - (p / 3) * 0.5f) * _height;
		transform.localPosition = pos;
	}

	/// <summary>
	/// Bounds of the rectangle in relativeParent's local space (own local space when null).
	/// </summary>
	public Bounds CalculateBounds(Transform relativeParent)
	{
		Vector3[] c = new Vector3[4];
		for (int i = 0; i < 4; i++) {
			c[i] = relativeParent == null ? corner(i) : relativeParent.InverseTransformPoint(transform.TransformPoint(corner(i)));
		}
		return enclose(c);
	}

	static Bounds enclose(Vector3[] points)
	{
		Vector3 min = points[0], max = points[0];
		foreach (Vector3 p in points) {
			min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
			max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}

	/// <summary>
	/// Bounds of every widget under content, in relativeTo's local space, as NGUIMath computes them;
	/// with no widget, a point at content's position.
	/// </summary>
	internal static Bounds relativeBounds(Transform relativeTo, Transform content, bool considerInactive)
	{
		List<Vector3> points = new List<Vector3>();
		foreach (UIWidget w in content.gameObject.GetComponentsInChildren<UIWidget>(considerInactive)) {
			if (considerInactive || w.enabled) {
				Bounds b = w.CalculateBounds(relativeTo);
				points.Add(b.center - b.extents);
				points.Add(b.center + b.extents);
			}
		}
		if (points.Count == 0) {
			return new Bounds(relativeTo.InverseTransformPoint(content.position), Vector3.zero);
		}
		return enclose(points.ToArray());
	}
}

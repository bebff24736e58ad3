using UnityEngine;

public static class ScrollViewExtenstions
{
	/// <summary>
	/// Scrolls, along the directions the view moves in, so that target sits in the middle of its
	/// clip region.
	/// </summary>
	public static void centerOn(this UIScrollView scrollView, Transform target)
	{
		UIPanel panel = scrollView.panel;
		Vector4 clip = panel.baseClipRegion;
		Vector2 offset = panel.clipOffset;
		Vector3 local = panel.transform.InverseTransformPoint(target.position);
		Vector3 move = new Vector3(clip.x + offset.x - local.x, clip.y + offset.y - local.y, 0);

		if (scrollView.movement == UIScrollView.Movement.Horizontal)
		{
			move.y = 0;
		}
		else if (scrollView.movement == UIScrollView.Movement.Vertical)
		{
			move.x = 0;
		}
		scrollView.MoveRelative(move);
	}
}

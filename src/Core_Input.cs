using System;

/// <summary>
/// Cell taps: a tap applies a chosen booster, or selects a cell that a tap on a neighbour swaps.
/// </summary>
public class Core_Input {
	public delegate void HookPointPtr(PointPtr point);

	/// <summary>
	/// Told of every tap, null included.
	/// </summary>
	public HookPointPtr hook_setClickPoint;

	/// <summary>
	/// No swipe while a booster waits for its cell.
	/// </summary>
	public bool swipeDisabled;

	ShuffleMatch3Core core;
	PointPtr selected;

	public void init(ShuffleMatch3Core core) { this.core = core; }

	/// <summary>
	/// Null clears the selection.
	/// </summary>
	public void setClickPoint(PointPtr point) {
		swipeDisabled = core.boosters.shouldApplySinglePointBooster;
		if (hook_setClickPoint != null) {
			hook_setClickPoint(point);
		}
		if (point == null) {
			selected = null;
		} else if (core.boosters.shouldApplySinglePointBooster) {
			selected = null;
			core.boosters.applyBoosterToPointIfCan(point);
		} else if (selected != null && Math.Abs(selected.x - point.x) + Math.Abs(selected.y - point.y) == 1) {
			Point from = selected;
			selected = null;
			core.swipe.swipe(from, point);
		} else {
			selected = point;
		}
	}

	public void disableSwipe() {
		swipeDisabled = true;
	}
}

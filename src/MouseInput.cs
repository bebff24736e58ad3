using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The board's touch and mouse input: a press and release on one cell is a tap for core.input,
/// a drag from a cell into another one is a swipe toward it for core.swipe. Nothing is taken
/// while the animation plays or before startTrackingTouch.
/// </summary>
public class MouseInput : ShuffleMatch3Input {
	ShuffleMatch3Core core;
	BasicAnimation animation;
	bool tracking;
	bool animating;
	/// <summary>
	/// Null: any cell; otherwise only these cells can be tapped, and a swipe needs both of its
	/// cells in the list.
	/// </summary>
	List<Point> onlySwipePoints;
	PointPtr touchStart;
	bool swiped;

	public override void setGameManager(ShuffleMatch3Core manager) {
		core = manager;
	}

	public override void init(AnimationInterface animation) {
		this.animation = (BasicAnimation)animation;
		this.animation.signalAnimationStarted.AddListener(onAnimationStarted);
		this.animation.signalAnimationFinished.AddListener(onAnimationFinished);
	}

	public override void startTrackingTouch() {
		tracking = true;
	}

	public void stopTrackingTouch() {
		tracking = false;
		touchStart = null;
	}

	public void setOnlySwipePoints(List<Point> points) {
		onlySwipePoints = points;
	}

	/// <summary>
	/// The scene is gone: no more input reaches the game.
	/// </summary>
	public void destroy() {
		stopTrackingTouch();
		if (animation != null) {
			animation.signalAnimationStarted.RemoveListener(onAnimationStarted);
			animation.signalAnimationFinished.RemoveListener(onAnimationFinished);
		}
		core = null;
	}

	void onAnimationStarted() {
		animating = true;
		touchStart = null;
	}

	void onAnimationFinished() {
		animating = false;
	}

	bool allowed(Point p) {
		return onlySwipePoints == null || onlySwipePoints.Contains(p);
	}

	/// <summary>
	/// The UI camera looks at the world origin with one unit a pixel.
	/// </summary>
	PointPtr cellAt(Vector3 screen) {
		return animation.realWorldSpaceToTablePoint(new Vector3(screen.x - Screen.width * 0.5f, screen.y - Screen.height * 0.5f, 0));
	}

	void Update() {
		if (!tracking || core == null || animating) {
			return;
		}
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began) {
				onPress(touch.position);
			} else if (touch.phase == TouchPhase.Moved) {
				onDrag(touch.position);
			} else if (touch.phase == TouchPhase.Ended) {
				onRelease();
			} else if (touch.phase == TouchPhase.Canceled) {
				touchStart = null;
			}
		} else if (Input.GetMouseButtonDown(0)) {
			onPress(Input.mousePosition);
		} else if (Input.GetMouseButton(0)) {
			onDrag(Input.mousePosition);
		} else if (Input.GetMouseButtonUp(0)) {
			onRelease();
		}
	}

	void onPress(Vector3 screen) {
		touchStart = cellAt(screen);
		swiped = false;
	}

	/// <summary>
	/// Once the finger is over another cell, the swipe goes one cell along the longer side of
	/// the drag.
	/// </summary>
	void onDrag(Vector3 screen) {
		PointPtr current = cellAt(screen);
		if (touchStart == null || swiped || current == null) {
			return;
		}
		int dx = current.x - touchStart.x;
		int dy = current.y - touchStart.y;
		if (dx == 0 && dy == 0) {
			return;
		}
		swiped = true;
		Point from = touchStart;
		Point to = Math.Abs(dx) >= Math.Abs(dy) ? new Point(from.x + Math.Sign(dx), from.y) : new Point(from.x, from.y + Math.Sign(dy));
		if (allowed(from) && allowed(to)) {
			core.input.setClickPoint(null);
			core.swipe.swipe(from, to);
		}
	}

	void onRelease() {
		if (touchStart != null && !swiped && allowed(touchStart)) {
			core.input.setClickPoint(touchStart);
		}
		touchStart = null;
	}
}

/*
 * Animates a pop-up in and out. On Start it either fades in or slides in from off-screen, and hide
 * slides or fades it out before running a callback. The tween node and manager are fetched or
 * added on first use and shared by all the animations, and the widget cached in Awake supplies the
 * size that sets how far the pop-up travels.
 */
using UnityEngine;

public class PopUpHolder : MonoBehaviour {
	/// <summary>
	/// updateSize gives Small, Big and BlackPopUp fixed anchors; Custom keeps the anchors already
	/// set on the widget.
	/// </summary>
	public enum Size {
		Small,
		Big,
		BlackPopUp,
		Custom
	}
	public bool forceFadeIn = false;
	public bool moveBottomToTop = false;
	public Size popUpSize;

	private UTweenManager _tween;
	private UTweenable _node;
	private UIWidget widget;

	private UTweenable node {
		get {
			if (_node == null) {
				_node = GetComponent<UTweenable>();
				// Uses Unity's object truth test, so a missing or destroyed component also leads
				// to a new one being added.
				if (_node == false) {
					_node = gameObject.AddComponent<UTweenable>();
				}
			}
			return _node;
		}
	}

	private UTweenManager tween {
		get {
			if (_tween == null) {
				_tween = GetComponent<UTweenManager>();
				if (_tween == false) {
					_tween = gameObject.AddComponent<UTweenManager>();
				}
			}
			return _tween;
		}
	}

	private void updateSize() {
		if (widget == null) {
			widget = GetComponent<UIWidget>();
		}
		if (popUpSize == Size.Small) {
			// Small spans from 290 above to 290 below the parent centre (580 tall) and from 245
			// left to 248 right (493 wide); Big is 780 tall with the same width.
			widget.topAnchor.Set(0.5f, 290f);
			widget.bottomAnchor.Set(0.5f, -290f);
			widget.leftAnchor.Set(0.5f, -245f);
			widget.rightAnchor.Set(0.5f, 248f);
		} else if (popUpSize == Size.Big) {
			widget.topAnchor.Set(0.5f, 390f);
			widget.bottomAnchor.Set(0.5f, -390f);
			widget.leftAnchor.Set(0.5f, -245f);
			widget.rightAnchor.Set(0.5f, 248f);
		} else if (popUpSize == Size.BlackPopUp) {
			// Stretches the pop-up to fill its anchor target on every side.
			widget.topAnchor.Set(1, 0);
			widget.bottomAnchor.Set(0, 0);
			widget.leftAnchor.Set(0, 0);
			widget.rightAnchor.Set(1, 0);
		}
	}

	private void Awake() {
		if (widget == null) {
			widget = GetComponent<UIWidget>();
		}
	}

	private void Start() {
		show();
	}

	private void moveIn() {
		UTweenable node = this.node;
		UTweenManager tween = this.tween;

		if (moveBottomToTop == true) {
			// Starts two widget heights below or two widths to the left; a pop-up 500 wide starts
			// at x -1000 and eases back to the origin over 0.8 seconds.
			float height = widget.height * 2.0f;
			node.setPosition(new Vector2(0.0f, -height));
		} else {
			float width = widget.width * 2.0f;
			node.setPosition(new Vector2(-width, 0.0f));
		}
		
		tween.runAction(node, UTweenAction
				.Ease(Easing.EaseOutBack, UTweenAction
						.MoveTo(0.8f, new Vector2(0.0f, 0.0f))));
	}
	
	private void fadeIn() {
		UTweenable node = this.node;
		UTweenManager tween = this.tween;
		
		node.setAlphaWidget(0.0f);
		
		tween.runAction(node, UTweenAction
		                .FadeToWidget(0.4f, 1.0f));
	}

	private void moveOut(CallbackVoid callback) {
		UTweenable node = this.node;
		UTweenManager tween = this.tween;
		// Stopping running actions first keeps a slide-in that is still playing from fighting the
		// slide-out.
		tween.stopAllActions(node);

		Vector2 end_pos = new Vector2(widget.width * 2.0f, 0);
		if (moveBottomToTop == true) {
			end_pos = new Vector2(0, widget.height * 2.0f);
		}
		tween.runAction(node, 
		                UTweenAction.MoveTo(0.2f, end_pos).then(
					UTweenAction.CallFunc(callback)
				));
	}
	
	private void fadeOut(CallbackVoid callback) {
		UTweenable node = this.node;
		UTweenManager tween = this.tween;
		tween.stopAllActions(node);
		
		tween.runAction(node,
		                UTweenAction.FadeToWidget(0.2f, 0.0f).then(
					UTweenAction.CallFunc(callback)
				));       
	}

	private void show() {
		// forceFadeIn affects only showing; hide still slides out unless the size is BlackPopUp.
		if (popUpSize == Size.BlackPopUp || forceFadeIn == true) {
			fadeIn();
		} else {
			moveIn();
		}
	}
	
	private bool _hide_started = false;
	public void hide(CallbackVoid callback) {
		// Later calls are ignored and their callbacks never run, so only the first caller is
		// notified.
		if (_hide_started == false) {
			_hide_started = true;
			if (popUpSize == Size.BlackPopUp) {
				fadeOut(callback);
			} else {
				moveOut(callback);
			}
		}
	}
}

/*
 * Gives a map node a button, and lets drags on the node scroll the given scroll view.
 */
using UnityEngine;

public class ParallaxClickableNode : ParallaxNode {
	public GGButton button;

	public void dragScrollView(UIScrollView scroll) {
		NGUITools.AddMissingComponent<UIDragScrollView>(gameObject).scrollView = scroll;
	}
}

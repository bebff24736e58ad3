/*
 * Base for map nodes; the map sizes and positions the widget that this holds.
 */
using UnityEngine;

public class ParallaxNode : MonoBehaviour {
	public UIWidget widget;
}

/*
 * A map node for a plain sprite, whose texture the map sets from the collection's resources.
 */
using UnityEngine;

public class ParallaxSprite : ParallaxNode {
	public UI2DSprite sprite;
}

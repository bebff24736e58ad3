// Stand-in for NGUI's UIBasicSprite: the sprite widget base with its flip setting.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	[SerializeField] Flip _flip = Flip.Nothing;

	public Flip flip { get { return _flip; } set { _flip = value; } }
}

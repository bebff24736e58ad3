// Stand-in for NGUI's UI2DSprite: a widget showing a Unity Sprite.
using UnityEngine;

public class UI2DSprite : UIBasicSprite
{
	[SerializeField] Sprite _sprite;

	public Sprite sprite2D { get { return _sprite; } set { _sprite = value; } }
}

// Stand-in for NGUI's UILabel: a widget holding text and an effect (shadow/outline) colour.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string _text = "";

	public Color effectColor = new Color(0f, 0f, 0f, 1f);

	/// <summary>
	/// Null is stored as an empty string.
	/// </summary>
	public string text { get { return _text; } set { _text = value ?? ""; } }
}

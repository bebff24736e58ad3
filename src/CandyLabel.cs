using UnityEngine;

/// <summary>
/// The game's text: the UILabel on the same object.
/// </summary>
public class CandyLabel : MonoBehaviour
{
	public UILabel uilabel
	{
		get { return GetComponent<UILabel>(); }
	}

	public string text
	{
		set { uilabel.text = value; }
	}
}

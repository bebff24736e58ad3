using UnityEngine;

/// <summary>
/// A box that a click ticks or unticks; the check mark shows while it is ticked.
/// </summary>
public class CheckBox : MonoBehaviour
{
	public UI2DSprite checkMark;

	bool is_checked;

	public void setValue(bool value)
	{
		is_checked = value;
		checkMark.gameObject.SetActive(value);
	}

	public bool isChecked()
	{
		return is_checked;
	}

	void OnClick()
	{
		setValue(!is_checked);
	}
}

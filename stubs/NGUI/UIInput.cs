// Stand-in for NGUI's UIInput: a text field's current text.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	[SerializeField] string _value = "";

	public string value { get { return _value; } set { _value = value ?? ""; } }
}

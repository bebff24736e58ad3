// Stand-in for NGUI's UIToggle: a checkbox state.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	[SerializeField] bool _value;

	public bool value { get { return _value; } set { _value = value; } }
}

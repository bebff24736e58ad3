using System;
using UnityEngine;

/// <summary>
/// The map's sale icon.
/// </summary>
public class SaleButton : MonoBehaviour
{
	[NonSerialized]
	public SignalVoid signalSaleClick = new SignalVoid();

	void OnClick()
	{
		signalSaleClick.Invoke();
	}
}

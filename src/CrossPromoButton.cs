using UnityEngine;

/// <summary>
/// The map's button that opens the other games' pop-up.
/// </summary>
public class CrossPromoButton : MonoBehaviour
{
	public GGButton button;
}

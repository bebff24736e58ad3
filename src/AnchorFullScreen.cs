using UnityEngine;

/// <summary>
/// Stretches the UIWidget on this object over a parent.
/// </summary>
public class AnchorFullScreen : MonoBehaviour
{
	public void AttachTo(GameObject parent)
	{
		GetComponent<UIWidget>().SetAnchor(parent, 0, 0, 0, 0);
	}
}

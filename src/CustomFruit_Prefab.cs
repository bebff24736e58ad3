using UnityEngine;

/// <summary>
/// Assets of a feature's own fruit, found through BasicAnimation.getExtensionPrefab by the feature's name.
/// </summary>
public class CustomFruit_Prefab : MonoBehaviour {
}

using UnityEngine;

/// <summary>
/// Places copies of a prefab under a parent.
/// </summary>
public class ChildPrefab : MonoBehaviour
{
	public Transform parent;
	public GameObject prefab;

	public T create<T>() where T : Component
	{
		return NGUITools.AddChild(parent.gameObject, prefab).GetComponent<T>();
	}
}

// Stand-in for NGUI's NGUITools: creating, finding and destroying objects in the UI hierarchy.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Instantiates prefab under parent at local zero position and unit scale.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null) {
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localScale = new Vector3(1f, 1f, 1f);
		}
		return go;
	}

	public static T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null) {
			comp = go.AddComponent<T>();
		}
		return comp;
	}

	/// <summary>
	/// A GameObject (or a Transform's) is deactivated and detached at once, then destroyed.
	/// </summary>
	public static void Destroy(Object obj)
	{
		if (!obj) {
			return;
		}
		GameObject go = obj as GameObject;
		if (obj is Transform) {
			go = ((Transform)obj).gameObject;
		}
		if (go != null) {
			go.SetActive(false);
			go.transform.parent = null;
			Object.Destroy(go);
		} else {
			Object.Destroy(obj);
		}
	}

	public static void DestroyChildren(this Transform t)
	{
		while (t.childCount != 0) {
			Transform child = t.GetChild(0);
			child.parent = null;
			Object.Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// NGUI refreshes the widgets' cached panel here; the stand-in keeps no such cache.
	/// </summary>
	public static void MarkParentAsChanged(GameObject go)
	{
	}
}

// Stand-in for NGUI's UIGrid: lays its children out in one row of fixed-size cells, left to right.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	const float CellWidth = 200f;

	public void Reposition()
	{
		for (int i = 0; i < transform.childCount; i++) {
			Transform t = transform.GetChild(i);
			t.localPosition = new Vector3(CellWidth * i, 0f, t.localPosition.z);
		}
	}
}

// Stand-in for NGUI's UIGrid: lays its children out in fixed-size cells, left to right, then down.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>
	/// Cells per row; 0 puts every child on one row.
	/// </summary>
	public int maxPerLine = 0;
	public bool hideInactive = false;

	public void Reposition()
	{
		int x = 0;
		int y = 0;
		for (int i = 0; i < transform.childCount; i++) {
			Transform t = transform.GetChild(i);
			if (hideInactive && !t.gameObject.activeSelf) {
				continue;
			}
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0) {
				x = 0;
				++y;
			}
		}
	}
}

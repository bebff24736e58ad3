using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tutorial's mask over the board: every cell but the highlighted ones is covered with the
/// level's background, so only those cells show through.
/// </summary>
public class TableRenderer : MonoBehaviour {
	public void createInvertedTable(Table table, float cellSize, List<Point> highlight, UI2DSprite background, BasicAnimation anim) {
		transform.DestroyChildren();
		int size = Mathf.RoundToInt(cellSize);
		table.forEach(delegate (Cell cell, Point p) {
			if (highlight.Contains(p)) {
				return;
			}
			GameObject obj = new GameObject("cover " + p);
			obj.transform.parent = transform;
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.transform.localPosition = transform.InverseTransformPoint(anim.tablePointToRealWorldSpace(p));
			UI2DSprite cover = obj.AddComponent<UI2DSprite>();
			cover.sprite2D = background.sprite2D;
			cover.width = size;
			cover.height = size;
		});
	}
}

/*
 * Fills one task row with its title and an icon: the closed sprite for closed tasks, otherwise the
 * sprite passed in, with a white tint in both cases.
 */
using UnityEngine;

public class TaskPopUpOneRow : MonoBehaviour {	
	public CandyLabel title;
	public UI2DSprite taskIcon;
	public Sprite closedSprite;
	
	public void createRow(TaskInfo info, Sprite color_sprite, Color tintColor) {
		title.text = info.taskTitle;
		if (info.isClosed) {
			taskIcon.color = Color.white;
			taskIcon.sprite2D = closedSprite;
		} else {
			taskIcon.color = Color.white;
			taskIcon.sprite2D = color_sprite;
		}
	}
}

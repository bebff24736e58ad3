/*
 * Holds the label prefab and one outline colour per fruit colour. A fruit's colour id indexes the
 * list, and white is returned when the id is past the end.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimerFruit_Prefab : CustomFruit_Prefab
{
	public GameObject prefabLabel;
	public List<Color> timerOutlineColors;

	public Color getTimerOutlineColor(Fruit fruit)
	{
		if (fruit.color < timerOutlineColors.Count)
			return timerOutlineColors[fruit.color];
		return Color.white;
	}
}

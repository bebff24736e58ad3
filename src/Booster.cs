/*
 * Seven booster kinds numbered zero to six, with the Start_ ones last.
 */
using UnityEngine;

public enum Booster
{
	Bomb		= 0,
	Stripes		= 1,
	Shuffle		= 2,
	Swipe		= 3,
	Start_Moves5 = 4,
	Start_BombStripe = 5,
	Start_Super = 6,
}

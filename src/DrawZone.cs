/*
 * Four drawing zones, with Default as zero.
 */
using UnityEngine;

public enum DrawZone
{
	Default = 0,
	FruitZone = 1,
	ScoreZone = 2,
	UnderZone = 3,
}

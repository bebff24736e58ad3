/*
 * Open or closed modes for level boxes and three star tiers, all numbered from zero.
 */
using UnityEngine;
using UnityEngine.UI;

public enum LevelBoxMode
{
    Open = 0,
    Close = 1
}

public enum LevelBoxStars
{
	Star_20 = 0,
	Star_30 = 1,
	Star_45 = 2
}

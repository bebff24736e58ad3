/*
 * Banner position and size codes start at one, and the tablet size is marked obsolete.
 */
using UnityEngine;

using AnimationOrTween;

public enum IronSourceBannerPosition
{
	TOP = 1,
	BOTTOM= 2,
}

public enum IronSourceBannerSize
{
	BANNER = 1,
	LARGE_BANNER = 2,
	RECTANGLE_BANNER = 3,
	[System.ObsoleteAttribute]
	TABLET_BANNER = 4,
	SMART_BANNER = 5,
}

/*
 * Eight replacement kinds numbered zero to seven, from Gum to Bomb.
 */
using UnityEngine;

public enum Replacement
{
	Gum			= 0,
	Chocolate	= 1,
	Beton		= 2,
	Spiral		= 3,
	StripedFruit = 4,
	Grate		= 5,
	SuperFruit	= 6,
	Bomb		= 7
}

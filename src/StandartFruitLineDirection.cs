/*
 * Ids for line fruit directions, where Both sweeps a cross.
 */
using UnityEngine;

public class StandartFruitLineDirection
{
	public static int Vertical = 0;

	public static int Horizontal;

	public static int Both;
}

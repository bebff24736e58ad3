/*
 * Named colour ids for fruits; only Green is given a value here.
 */
using UnityEngine;

public class StandartFruitColor
{
	public static int Green = 0;

	public static int Yellow;

	public static int Violet;

	public static int Orange;

	public static int Red;

	public static int Blue;

	public static int Pink;
}

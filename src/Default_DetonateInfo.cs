/*
 * Extra data attached to a fruit animation state: sound id, replacement fruit, line direction and
 * bomb radius.
 */
using UnityEngine;

public class Default_DetonateInfo
{
	public int normalSoundId;

	public Fruit replacementFruit;

	public int lineDirection;

	public bool showLineDirection;

	public int bombRadius = 1;
}

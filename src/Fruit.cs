using System.Collections.Generic;

/// <summary>
/// A piece on the board. delayedDetonation: 0 nothing pending, above 1 counts down one per pass,
/// 1 goes off on the next pass, -1 and -2 a bomb that blew once and blows again with radius 1 or 2.
/// </summary>
public class Fruit
{
	private static HashSet<int> colorFruitTypes = new HashSet<int>();

	private int id;

	public int color;

	public int type;

	public int lineDirection;

	public int delayedDetonation;

	public int ID
	{
		get { return id; }
	}

	public Fruit(int id, int color, int type, int lineDirection = 0)
	{
		this.id = id;
		this.color = color;
		this.type = type;
		this.lineDirection = lineDirection;
	}

	public Fruit(Fruit other)
	{
		this.id = other.id;
		this.color = other.color;
		this.type = other.type;
		this.lineDirection = other.lineDirection;
		this.delayedDetonation = other.delayedDetonation;
	}

	/// <summary>
	/// Fruits of a registered type match by colour.
	/// </summary>
	public static void registerColorFruitType(int type)
	{
		colorFruitTypes.Add(type);
	}

	public static bool hasColor(Fruit fruit)
	{
		return fruit != null && colorFruitTypes.Contains(fruit.type);
	}
}

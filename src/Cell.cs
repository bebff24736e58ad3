using System.Collections.Generic;

/// <summary>
/// One board cell. A hole in the board has no Cell at all.
/// </summary>
public class Cell
{
	public Fruit fruit;

	/// <summary>
	/// False for a cell that is not drawn and gets no fruit.
	/// </summary>
	public bool showable = true;

	/// <summary>
	/// The cell's content cannot move: its fruit neither falls nor is swiped, and nothing falls
	/// into it.
	/// </summary>
	public bool blockMovement;

	/// <summary>
	/// Layer id to layer count.
	/// </summary>
	public Dictionary<int, int> layers = new Dictionary<int, int>();

	public Cell()
	{
	}

	/// <summary>
	/// A deep copy: the fruit and the layers are copied too.
	/// </summary>
	public Cell(Cell other)
	{
		if (other.fruit != null)
		{
			fruit = new Fruit(other.fruit);
		}
		showable = other.showable;
		blockMovement = other.blockMovement;
		layers = new Dictionary<int, int>(other.layers);
	}

	public static bool hasFruit(Cell cell)
	{
		return cell != null && cell.fruit != null;
	}

	public static bool canSwipeCell(Cell cell)
	{
		return hasFruit(cell) && !cell.blockMovement;
	}

	/// <summary>
	/// The fruit's colour when its type matches by colour, otherwise -1.
	/// </summary>
	public static int getCellColor(Cell cell)
	{
		if (hasFruit(cell) && Fruit.hasColor(cell.fruit))
		{
			return cell.fruit.color;
		}
		return -1;
	}
}

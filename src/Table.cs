/// <summary>
/// The board: width by height cells, x to the right, y = 0 at the bottom; holes are null.
/// </summary>
public class Table
{
	public delegate void CellCallback(Cell cell, Point point);

	public int width;

	public int height;

	/// <summary>
	/// Maps a point of the logical board to the drawn one; null when the board is not turned.
	/// </summary>
	public Point.Modifier direction_backModifier;

	private Cell[,] cells;

	public Table(int width, int height)
	{
		this.width = width;
		this.height = height;
		cells = new Cell[width, height];
	}

	/// <summary>
	/// A deep copy of every cell, fruit and layer.
	/// </summary>
	public Table(Table other) : this(other.width, other.height)
	{
		direction_backModifier = other.direction_backModifier;
		other.forEach(delegate (Cell cell, Point p) {
			cells[p.x, p.y] = new Cell(cell);
		});
	}

	/// <summary>
	/// Null outside the board and for holes.
	/// </summary>
	public Cell getCell(Point p)
	{
		return getCell2(p.x, p.y);
	}

	public Cell getCell2(int x, int y)
	{
		if (x < 0 || y < 0 || x >= width || y >= height)
		{
			return null;
		}
		return cells[x, y];
	}

	public void setCell(Point p, Cell cell)
	{
		cells[p.x, p.y] = cell;
	}

	/// <summary>
	/// Visits every cell that exists, column by column from the bottom.
	/// </summary>
	public void forEach(CellCallback callback)
	{
		for (int x = 0; x < width; x++)
		{
			for (int y = 0; y < height; y++)
			{
				if (cells[x, y] != null)
				{
					callback(cells[x, y], new Point(x, y));
				}
			}
		}
	}
}

/*
 * Finds lines of at least MinLine same-coloured cells in a row or column. findMoves tests each
 * adjacent pair by swapping the two fruits in place, asking the combo processors and the line
 * test, then swapping back, so the board ends unchanged. findFigures collects the maximal lines on
 * the board and merges lines that share a cell into one Figure, recording the shared cells as its
 * intersections. The static helpers turn lines and figures into cell lists for the rest of the
 * core.
 */
using System.Collections.Generic;

/// <summary>
/// Matches on the board: the lines of three or more of one colour, the figures they make, and
/// every swap that is a move.
/// </summary>
public class Core_FindMoves {
	public const int MinLine = 3;

	ShuffleMatch3Core core;

	/// <summary>
	/// The moves of the board as it stands, one per pair of cells.
	/// </summary>
	public List<GameMove> moves = new List<GameMove>();

	public void init(ShuffleMatch3Core core) { this.core = core; }

	public void findMoves() {
		List<GameMove> list = new List<GameMove>();
		Table table = core.algorithm.table;
		table.forEach(delegate (Cell cell, Point p) {
			// Only the right and upper neighbours are tried, so each adjacent pair is checked
			// once.
			foreach (Point q in new Point[] { new Point(p.x + 1, p.y), new Point(p.x, p.y + 1) }) {
				if (isMove(p, q)) {
					list.Add(new GameMove(p, q));
				}
			}
		});
		moves = list;
	}

	bool isMove(Point p, Point q) {
		Table table = core.algorithm.table;
		Cell a = table.getCell(p);
		Cell b = table.getCell(q);
		if (!Cell.canSwipeCell(a) || !Cell.canSwipeCell(b)) {
			return false;
		}
		SwipeInfo info = new SwipeInfo();
		info.swipe = p;
		info.to = q;
		info.swipeCell = a;
		info.toCell = b;
		// The swap is made in place so that the combo processors and hasMatchAt see the board as
		// it would be after the move. It is undone before the method returns.
		Fruit fruit = a.fruit;
		a.fruit = b.fruit;
		b.fruit = fruit;
		bool result = findCombo(info) != null || hasMatchAt(p) || hasMatchAt(q);
		b.fruit = a.fruit;
		a.fruit = fruit;
		return result;
	}

	/// <summary>
	/// The first combo processor that takes this swap, or null.
	/// </summary>
	public SwipeComboProcessor findCombo(SwipeInfo info) {
		foreach (SwipeComboProcessor processor in core.algorithm.swipeComboProcessors) {
			if (processor(info, false)) {
				return processor;
			}
		}
		return null;
	}

	int colorAt(int x, int y) {
		int color = Cell.getCellColor(core.algorithm.table.getCell2(x, y));
		// A colour of 0 or below becomes -1, which never equals a real colour, so empty or
		// colourless cells end every run.
		return color > 0 ? color : -1;
	}

	public bool hasMatchAt(Point p) {
		int color = colorAt(p.x, p.y);
		if (color < 0) {
			return false;
		}
		// Adds the same-coloured cells on both sides, plus p itself. For example, two matches to
		// the left and none to the right give 2 + 0 + 1 = 3, which is a match.
		return runLength(p, 1, 0, color) + runLength(p, -1, 0, color) + 1 >= MinLine
			|| runLength(p, 0, 1, color) + runLength(p, 0, -1, color) + 1 >= MinLine;
	}

	int runLength(Point p, int dx, int dy, int color) {
		int n = 0;
		while (colorAt(p.x + dx * (n + 1), p.y + dy * (n + 1)) == color) {
			n++;
		}
		return n;
	}

	/// <summary>
	/// Every line of three or more; lines that share a cell make one figure.
	/// </summary>
	public List<Figure> findFigures() {
		Table table = core.algorithm.table;
		List<Line> lines = new List<Line>();
		for (int y = 0; y < table.height; y++) {
			// The delegate is only called inside addLines, while y still holds this row.
			addLines(lines, table.width, delegate (int i) { return new Point(i, y); });
		}
		for (int x = 0; x < table.width; x++) {
			addLines(lines, table.height, delegate (int i) { return new Point(x, i); });
		}

		int[] group = new int[lines.Count];
		// owner keeps the first line to claim each cell. A horizontal and a vertical line can
		// share a cell, but two lines in the same direction cannot, so each shared cell is met
		// once.
		Dictionary<Point, int> owner = new Dictionary<Point, int>();
		List<Point> crossings = new List<Point>();
		for (int i = 0; i < lines.Count; i++) {
			group[i] = i;
			foreach (Point p in getLinePoints(lines[i])) {
				int other;
				if (owner.TryGetValue(p, out other)) {
					crossings.Add(p);
					int from = group[i];
					int to = group[other];
					for (int j = 0; j <= i; j++) {
						if (group[j] == from) {
							group[j] = to;
						}
					}
				} else {
					owner[p] = i;
				}
			}
		}

		Dictionary<int, Figure> figures = new Dictionary<int, Figure>();
		List<Figure> result = new List<Figure>();
		// Figures are created in the order of their first line, and row lines come before column
		// lines.
		for (int i = 0; i < lines.Count; i++) {
			Figure figure;
			if (!figures.TryGetValue(group[i], out figure)) {
				figure = new Figure();
				figures[group[i]] = figure;
				result.Add(figure);
			}
			figure.lines.Add(lines[i]);
		}
		foreach (Point p in crossings) {
			figures[group[owner[p]]].intersections.Add(p);
		}
		return result;
	}

	delegate Point LinePoint(int i);

	void addLines(List<Line> lines, int length, LinePoint point) {
		int begin = 0;
		while (begin < length) {
			Point a = point(begin);
			int color = colorAt(a.x, a.y);
			int end = begin;
			// Each run is maximal, and the scan resumes at the first cell of a different colour.
			// For G G G B, the line covers indices 0 to 2 and the scan restarts at 3.
			while (color > 0 && end + 1 < length && colorAt(point(end + 1).x, point(end + 1).y) == color) {
				end++;
			}
			if (color > 0 && end - begin + 1 >= MinLine) {
				lines.Add(new Line(a, point(end)));
			}
			begin = end + 1;
		}
	}

	public static List<Point> getLinePoints(Line line) {
		List<Point> list = new List<Point>();
		int dx = System.Math.Sign(line.end.x - line.begin.x);
		int dy = System.Math.Sign(line.end.y - line.begin.y);
		// Steps one cell at a time from begin toward end, for size() cells.
		for (int i = 0; i < line.size(); i++) {
			list.Add(new Point(line.begin.x + dx * i, line.begin.y + dy * i));
		}
		return list;
	}

	/// <summary>
	/// The cells of the figure's lines, each once.
	/// </summary>
	public static List<Point> getFigurePoints(Figure figure) {
		List<Point> list = new List<Point>();
		foreach (Line line in figure.lines) {
			foreach (Point p in getLinePoints(line)) {
				if (!list.Contains(p)) {
					list.Add(p);
				}
			}
		}
		return list;
	}

	public static Point[] getNeighbours(Point p) {
		// There is no bounds check, so the returned points may lie off the board; callers must
		// handle that.
		return new Point[] { new Point(p.x - 1, p.y), new Point(p.x + 1, p.y), new Point(p.x, p.y - 1), new Point(p.x, p.y + 1) };
	}
}

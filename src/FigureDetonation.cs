using System.Collections.Generic;

/// <summary>
/// Collects what one detonation does: animation steps, scores, and the special fruits that take
/// the cells of detonated fruits.
/// </summary>
public class FigureDetonation
{
	public Figure figure;

	/// <summary>
	/// Where the figure's score shows.
	/// </summary>
	public Point figureCenter;

	/// <summary>
	/// The fruit whose colour the figure's score takes.
	/// </summary>
	public Fruit figureCenterFruit;

	public Dictionary<Point, Fruit> replaceFruitsDuringDetonation = new Dictionary<Point, Fruit>();

	public List<StateChange> animationActions = new List<StateChange>();

	private List<ScorePoint> pointScores = new List<ScorePoint>();

	private int figureScore;

	public FigureDetonation(Figure figure)
	{
		this.figure = figure;
	}

	public static FigureDetonation createFromPoint(Point p)
	{
		Figure figure = new Figure();
		figure.lines.Add(new Line(p, p));
		FigureDetonation info = new FigureDetonation(figure);
		info.figureCenter = p;
		return info;
	}

	public static FigureDetonation createEmpty()
	{
		return new FigureDetonation(new Figure());
	}

	/// <summary>
	/// Null when no fruit takes that cell.
	/// </summary>
	public Fruit getReplacementFruit(Point p)
	{
		Fruit fruit;
		replaceFruitsDuringDetonation.TryGetValue(p, out fruit);
		return fruit;
	}

	public void addAnimationAction(Point p, StateChange change)
	{
		animationActions.Add(change);
	}

	/// <summary>
	/// Adds to the one label of the figure, shown at figureCenter.
	/// </summary>
	public void addFigureScore(int score)
	{
		figureScore += score;
	}

	public void addPointScore(Point p, int score, Fruit colorFrom)
	{
		ScorePoint scorePoint = new ScorePoint();
		scorePoint.point = p;
		scorePoint.score = score;
		scorePoint.colorFromFruit = colorFrom;
		pointScores.Add(scorePoint);
	}

	/// <summary>
	/// Every label: the figure's (when it scored) first, then the separate ones.
	/// </summary>
	public List<ScorePoint> getScorePoints()
	{
		List<ScorePoint> list = new List<ScorePoint>();
		if (figureScore != 0)
		{
			ScorePoint scorePoint = new ScorePoint();
			scorePoint.point = figureCenter;
			scorePoint.score = figureScore;
			scorePoint.colorFromFruit = figureCenterFruit;
			list.Add(scorePoint);
		}
		list.AddRange(pointScores);
		return list;
	}
}

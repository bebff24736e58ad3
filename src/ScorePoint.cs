/// <summary>
/// A score label: where it shows and the fruit whose colour it takes (may be null).
/// </summary>
public class ScorePoint
{
	public int score;

	public Point point;

	public Fruit colorFromFruit;
}

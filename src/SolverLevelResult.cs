/// <summary>
/// Result of one solver run, written to JSON as its moves and score fields.
/// </summary>
public class SolverLevelResult : JSONSupport
{
	public int moves;
	public int score;

	public override JSONObject toJSON ()
	{
        JSONObject jsonObject = new JSONObject();
        jsonObject.set("moves", moves);
		jsonObject.set("score", score);
        return jsonObject;
	}
}

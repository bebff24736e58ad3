/// <summary>
/// One entry of a weighted replacement pool.
/// </summary>
public class ReplacementPair {
	public Replacement replacement;
	public int weight;

	public ReplacementPair(Replacement replacement, int weight) {
		this.replacement = replacement;
		this.weight = weight;
	}
}

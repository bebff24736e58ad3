/// <summary>
/// Solver weights of a layer: per layer added and per layer removed.
/// </summary>
public class LayerInfo {
	public float solverScoreCreate;
	public float solverScoreRemove;
}

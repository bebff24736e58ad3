using System.Collections.Generic;

/// <summary>
/// What one simulated move did; every collection is set, possibly empty.
/// </summary>
public class SolverMoveStatistics {
	public bool forceLose;
	public List<AimStats> aimStats = new List<AimStats>();
	/// <summary>
	/// Parts that this move finished.
	/// </summary>
	public List<AimPart> finishedOrders = new List<AimPart>();
	public AimList tasks;
	/// <summary>
	/// Special fruits created by the move, by fruit type.
	/// </summary>
	public Dictionary<int, int> fruitCreated = new Dictionary<int, int>();
	public Dictionary<int, LayerStat> layersStats = new Dictionary<int, LayerStat>();
	public Dictionary<int, MoveDownStats> moveDownStats = new Dictionary<int, MoveDownStats>();
	public List<int> timersRemaining = new List<int>();

	public class LayerStat {
		public LayerInfo layerInfo;
		public int added;
		public int removed;
	}
}

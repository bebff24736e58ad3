using System.Collections.Generic;

/// <summary>
/// Hits cells: the fruit calculators, then the layer calculators, and plans what they did.
/// </summary>
public class Core_CalculateDetonation {
	public const int ScoreTime = 600;

	ShuffleMatch3Core core;

	public void init(ShuffleMatch3Core core) { this.core = core; }

	/// <summary>
	/// Hits the cell at p; neighboor is not 0 for a cell next to a figure.
	/// </summary>
	public void processFigurePoint(FigureDetonation info, Point p, int delay, int neighboor) {
		Cell cell = core.algorithm.table.getCell(p);
		if (cell == null) {
			return;
		}
		bool is_neighboor = neighboor != 0;
		FruitDetonationResult result = null;
		foreach (FruitDetonationCalculator calculator in core.algorithm.fruitDetonationCalculators) {
			if (cell.fruit == null || (result = calculator(delay, info, p, cell, is_neighboor)) != null) {
				break;
			}
		}
		if (result != null && result.keepBottomLayers) {
			return;
		}
		foreach (LayerDetonationCalculator calculator in core.algorithm.layerDetonationCalculators) {
			if (calculator(delay, info, p, cell, is_neighboor) != null) {
				break;
			}
		}
	}

	/// <summary>
	/// Hits each point at its own delay.
	/// </summary>
	public void expandDetonation(Dictionary<Point, int> pointDelay, FigureDetonation info) {
		foreach (KeyValuePair<Point, int> pair in pointDelay) {
			processFigurePoint(info, pair.Key, pair.Value, 0);
		}
	}

	/// <summary>
	/// Plans the detonation's steps and score labels in the current timeframe, delay later.
	/// </summary>
	public void sendToAnimation(FigureDetonation info, int delay) {
		List<StateChange> list = new List<StateChange>();
		foreach (StateChange change in info.animationActions) {
			change.delay += delay;
			list.Add(change);
		}
		foreach (ScorePoint score in info.getScorePoints()) {
			list.Add(StateChange.create(CoreStates.ShowScore, score.point, ScoreTime, delay, 0, score));
		}
		core.algorithm.taskPlanner.addTasks(list);
		core.detonation.somethingDetonated = true;
	}
}

using System.Collections.Generic;

/// <summary>
/// Hidden things in one game: after each detonation, a thing with no cover left on its cells
/// is found and taken off.
/// </summary>
public class FindUnder_AlgorithmExtension : LayerFeature_AlgorithmExtension
{
	int coverLayerId;

	public FindUnder_AlgorithmExtension(LayerFeature.Config config, int coverLayerId) : base(config)
	{
		this.coverLayerId = coverLayerId;
	}

	bool onDetonationFinished(bool has_something_detonated)
	{
		foreach (MultiLayer piece in getPieces())
		{
			bool uncovered = piece.points.Count > 0;
			foreach (Point p in piece.points)
			{
				if (getCount(p) == 0 || LayerFeature.getCount(algorithm.table.getCell(p), coverLayerId) > 0)
				{
					uncovered = false;
				}
			}
			if (uncovered)
			{
				foreach (Point p in piece.points)
				{
					LayerFeature.setCount(algorithm.table.getCell(p), config.layerId, 0);
				}
				FigureDetonation info = FigureDetonation.createFromPoint(piece.points[0]);
				onLayerRemoved(0, info, piece.points[0]);
				core.calculateDetonation.sendToAnimation(info, 0);
			}
		}
		return false;
	}

	public override List<DetonationFinishedCallback> getDetonationFinishedCallbacks()
	{
		return new List<DetonationFinishedCallback>() { onDetonationFinished };
	}
}

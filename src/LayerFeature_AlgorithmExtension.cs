using System.Collections.Generic;

/// <summary>
/// A layer feature in one game: its layer calculator, and the layers it adds and takes off.
/// </summary>
public class LayerFeature_AlgorithmExtension : AlgorithmExtension
{
	protected LayerFeature.Config config;
	protected ShuffleMatch3Core core;
	Dictionary<Point, MultiLayer> pieces = new Dictionary<Point, MultiLayer>();
	Dictionary<MultiLayer, FigureDetonation> lastHit = new Dictionary<MultiLayer, FigureDetonation>();
	Dictionary<Point, FigureDetonation> addedBy = new Dictionary<Point, FigureDetonation>();

	public LayerFeature_AlgorithmExtension(LayerFeature.Config config) : base(config.extensionId)
	{
		this.config = config;
	}

	public override void init()
	{
		core = algorithm.getExtension<ShuffleMatch3Core>(ShuffleMatch3Core.ID);
		foreach (MultiLayer piece in getPieces())
		{
			if (config.wholePieces && piece.points.Count > 1)
			{
				foreach (Point p in piece.points)
				{
					pieces[p] = piece;
				}
			}
		}
		algorithm.layerDetonationCalculators.Add(detonateLayer);
	}

	/// <summary>
	/// The pieces the level places.
	/// </summary>
	protected List<MultiLayer> getPieces()
	{
		return core.level_info.getExtensionInfo<List<MultiLayer>>(config.levelInfoId);
	}

	protected int getCount(Point p)
	{
		return LayerFeature.getCount(algorithm.table.getCell(p), config.layerId);
	}

	LayerDetonationResult detonateLayer(int delay, FigureDetonation info, Point p, Cell cell, bool is_neighboor)
	{
		FigureDetonation adding;
		if (LayerFeature.getCount(cell, config.layerId) == 0 || (is_neighboor && !config.blocking)
			|| (addedBy.TryGetValue(p, out adding) && adding == info))
		{
			return null;
		}
		return onLayerHit(delay, info, p, cell) ? new LayerDetonationResult() : null;
	}

	/// <summary>
	/// Takes one layer off the cell, or off every cell of its piece once per detonation; true
	/// when the hit is used up here.
	/// </summary>
	protected virtual bool onLayerHit(int delay, FigureDetonation info, Point p, Cell cell)
	{
		if (config.permanent)
		{
			return false;
		}
		MultiLayer piece;
		if (pieces.TryGetValue(p, out piece))
		{
			FigureDetonation last;
			if (lastHit.TryGetValue(piece, out last) && last == info)
			{
				return true;
			}
			lastHit[piece] = info;
			foreach (Point q in piece.points)
			{
				LayerFeature.setCount(algorithm.table.getCell(q), config.layerId, getCount(q) - 1);
			}
		}
		else
		{
			LayerFeature.setCount(cell, config.layerId, getCount(p) - 1);
		}
		onLayerRemoved(delay, info, p);
		return true;
	}

	/// <summary>
	/// Counts the task and the solver's statistics of one layer taken off.
	/// </summary>
	protected void onLayerRemoved(int delay, FigureDetonation info, Point p)
	{
		core.solver.onLayerChanged(config.layerId, config.solverInfo, 0, 1);
		if (config.aim != null)
		{
			core.aims.onAimIsCollected(delay, info, p, config.aim.id);
		}
	}

	/// <summary>
	/// One more layer on the cell, unless it has maxLayers already; the detonation that adds it
	/// does not hit it.
	/// </summary>
	public bool addLayer(Point p, int maxLayers, FigureDetonation info = null)
	{
		Cell cell = algorithm.table.getCell(p);
		int count = LayerFeature.getCount(cell, config.layerId);
		if (cell == null || count >= maxLayers)
		{
			return false;
		}
		LayerFeature.setCount(cell, config.layerId, count + 1);
		addedBy[p] = info;
		core.solver.onLayerChanged(config.layerId, config.solverInfo, 1, 0);
		return true;
	}
}

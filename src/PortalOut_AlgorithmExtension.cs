using System.Collections.Generic;

/// <summary>
/// Portals in one game: each exit is joined to its entrance for the fall.
/// </summary>
public class PortalOut_AlgorithmExtension : LayerFeature_AlgorithmExtension
{
	int portalInLevelInfoId;

	public PortalOut_AlgorithmExtension(LayerFeature.Config config, int portalInLevelInfoId) : base(config)
	{
		this.portalInLevelInfoId = portalInLevelInfoId;
	}

	public override void init()
	{
		base.init();
		List<MultiLayer> exits = getPieces();
		List<MultiLayer> entrances = core.level_info.getExtensionInfo<List<MultiLayer>>(portalInLevelInfoId);
		for (int i = 0; i < exits.Count && i < entrances.Count; i++)
		{
			core.fallDown.portals[exits[i].points[0]] = entrances[i].points[0];
		}
	}
}

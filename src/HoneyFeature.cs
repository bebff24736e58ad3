/// <summary>
/// Cotton candy under the fruits, taken off by matches on their cells; task Honey. Bees
/// (BeeHoneyFeature) make it, so for the solver a layer made is worth one too.
/// </summary>
public class HoneyFeature : LayerFeature
{
	public static int LayerId;
	public static int AlgorithmExtensionId;

	public HoneyFeature() : base("Honey", "honey", false, false)
	{
		config.solverInfo.solverScoreCreate = 1;
	}

	public override void init()
	{
		base.init();
		LayerId = layerId;
		AlgorithmExtensionId = extensionId;
	}
}

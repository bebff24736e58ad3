/// <summary>
/// The cells the sinking fruits of MoveDownFeature are brought to; the layer stays.
/// </summary>
public class MoveDownLayerFeature : LayerFeature
{
	public static int LayerId;

	public MoveDownLayerFeature() : base("MoveDownLayer", "moveDownLayer", false, true)
	{
	}

	public override void init()
	{
		base.init();
		LayerId = layerId;
	}
}

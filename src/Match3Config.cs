/*
 * Sets up the match-3 rules in order: the task texts go into FeatureManager first, then the
 * allowed piece colors, then each board feature.
 */
using UnityEngine;
using System.Collections.Generic;

public class Match3Config
{
	public Match3Config ()
	{
	}

	public static void init()
	{
		// Registers the task infos on the same FeatureManager singleton that the features are
		// added to below, before any feature is added.
		TaskTypesConfig.registerTaskTypes ();
		// The colors are the ints 1 through 6, so StandartCombinations.allowedColors holds six
		// values.
		List<int> colors = new List<int> ();
		colors.Add(1);
		colors.Add(2);
		colors.Add(3);
		colors.Add(4);
		colors.Add(5);
		colors.Add(6);
		StandartCombinations.allowedColors = colors;
		// Adds 42 features, each as a new object. Numbered sets such as Chameleon1 to 3,
		// TimerFruit1 to 6 and FruitCreator 2, 5 and 6 get one object per member. MoveDownLayer
		// comes before MoveDown1 and 2, and FindUnderLayer before FindUnder.
		FeatureManager fm = FeatureManager.Instance;
		fm.addFeature (new CoreShuffleMatch3 ());
		fm.addFeature (new StandartCombinations ());
		fm.addFeature (new BetonFeature ());
		fm.addFeature (new JellyFeature ());
		fm.addFeature (new GrateFeature ());
		fm.addFeature (new ShellFeature ());
		fm.addFeature (new BlackShellFeature ());
		fm.addFeature (new GumFeature ());
		fm.addFeature (new ChocolateFeature ());
		fm.addFeature (new ChocolateMakerFeature ());
		fm.addFeature (new FindUnderLayerFeature ());
		fm.addFeature (new FindUnderFeature ());
		fm.addFeature (new SpiralFeature ());
		fm.addFeature (new Collect1Feature ());
		fm.addFeature (new Collect2Feature ());
		fm.addFeature (new MoveDownLayerFeature ());
		fm.addFeature (new MoveDown1Feature ());
		fm.addFeature (new MoveDown2Feature ());
		fm.addFeature (new MysteryCellFeature ());
		fm.addFeature (new PositiveFlyingFeature ());
		fm.addFeature (new NegativeFlyingFeature ());
		fm.addFeature (new HoneyFeature ());
		fm.addFeature (new BeeHoneyFeature ());
		fm.addFeature (new FruitCreator5Feature ());
		fm.addFeature (new RockFeature());
		fm.addFeature (new PortalInFeature());
		fm.addFeature (new PortalOutFeature());
		fm.addFeature (new MultiCakeFeature());
		fm.addFeature (new FruitCreator2Feature ());
		fm.addFeature (new PlateFeature());
		fm.addFeature (new FruitCreator6Feature ());
		fm.addFeature (new FindUnderBigCoverLayerFeature ());
		fm.addFeature (new FindUnderBigFeature ());
		fm.addFeature (new Chameleon1Feature ());
		fm.addFeature (new Chameleon2Feature ());
		fm.addFeature (new Chameleon3Feature ());
		fm.addFeature (new TimerFruit1Feature ());
		fm.addFeature (new TimerFruit2Feature ());
		fm.addFeature (new TimerFruit3Feature ());
		fm.addFeature (new TimerFruit4Feature ());
		fm.addFeature (new TimerFruit5Feature ());
		fm.addFeature (new TimerFruit6Feature ());
	}
}

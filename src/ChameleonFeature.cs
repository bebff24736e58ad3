/*
 * Extends the auto-create feature with a new colored fruit type in two colors, A and B. Both
 * templates go into fruitTemplateMultiple. The level gets a second extension alongside the
 * auto-create one, and both share the same config object.
 */
using System.Collections.Generic;

public class ChameleonFeature : AutoCreateFruitsFeature {
    ChameleonConfig ch_config;

    protected ChameleonFeature() : base() { }

    protected void setConfig(ChameleonConfig config) {
        this.ch_config = config;
        base.setConfig(config);
    }

    /// <summary>
    /// Fills the type, both templates and the chameleon extension id before base.init, so the
    /// shared config is complete when the base assigns its own ids. fruitTemplate is cleared in
    /// favour of the two-entry list.
    /// </summary>
    public override void init() {
        ch_config.fruitType = FruitType.getId();
        Fruit.registerColorFruitType(ch_config.fruitType);
        ch_config.fruitTemplateA = new Fruit(0, ch_config.fruitColorA, ch_config.fruitType);
        ch_config.fruitTemplateB = new Fruit(0, ch_config.fruitColorB, ch_config.fruitType);
        ch_config.fruitTemplate = null;
        ch_config.fruitTemplateMultiple = new List<Fruit>() {
            ch_config.fruitTemplateA,
            ch_config.fruitTemplateB
        };
        ch_config.chameleonExtensionId = AlgorithmExtension.assignExtensionID();
        base.init();
    }

    /// <summary>
    /// Maps the configured type name to the id drawn in init, so the result is only meaningful
    /// after init.
    /// </summary>
    public override Dictionary<string, int> getFruitTypeMap() {
        var res = new Dictionary<string, int>();
        res.Add(ch_config.fruitTypeName, ch_config.fruitType);
        return res;
    }

    public override List<AlgorithmExtension> getAlgorithmExtensions(LevelInfo level) {
        if (level.hasExtensionInfo(this.config.levelInfoId)) {
            var list = new List<AlgorithmExtension>();
            list.Add(new AutoCreateFruits_AlgorithmExtension(ch_config));
            list.Add(new Chameleon_AlgorithmExtension(ch_config));
            return list;
        }
        return null;
    }

    public class ChameleonConfig : AutoCreateFruitsFeature.Config {
        public int fruitColorA;
        public int fruitColorB;
        public int fruitType;
        public Fruit fruitTemplateA;
        public Fruit fruitTemplateB;
        public string fruitTypeName;
        public int chameleonExtensionId;
    }
}

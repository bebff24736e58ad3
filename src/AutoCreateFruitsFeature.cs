/*
 * Reads an optional per-level object holding a probability and an on_start flag into level
 * extension info, and adds one algorithm extension for levels that carry that info. init must run
 * before any reader or extension call, because it fills the ids they look up. The constructor is
 * protected, so a subclass supplies the config through setConfig.
 */
using System.Collections.Generic;

public class AutoCreateFruitsFeature : Feature {
    protected AutoCreateFruitsFeature.Config config;

    protected AutoCreateFruitsFeature() { }

    protected virtual void setConfig(AutoCreateFruitsFeature.Config config) {
        this.config = config;
    }

    public override void init() {
        this.config.levelInfoId = LevelInfo.getExtensionID();
        this.config.extensionId = AlgorithmExtension.assignExtensionID();
    }

    private void readLevelInfo(LevelInfo level, JSONObject level_info) {
        // Both keys are read only when the configured field exists. enableFeature sets hasFeature
        // without touching probability or on_start.
        if (level_info.hasKey(this.config.levelInfoField)) {
            var data = level_info.getObject(this.config.levelInfoField);
            float probability = data.getFloat("probability");
            bool on_start = data.getBool("on_start");

            AutoCreateFruits_LevelInfo info = level.getExtensionInfo<AutoCreateFruits_LevelInfo>(this.config.levelInfoId);
            info.hasFeature = true;
            info.probability = probability;
            info.on_start = on_start;
        }
    }

    public override void enableFeature(LevelInfo level) {
        AutoCreateFruits_LevelInfo info = level.getExtensionInfo<AutoCreateFruits_LevelInfo>(this.config.levelInfoId);
        info.hasFeature = true;
    }

    public override List<AlgorithmExtension> getAlgorithmExtensions(LevelInfo level) {
        // Returns null rather than an empty list when the level has no info under levelInfoId.
        if (level.hasExtensionInfo(this.config.levelInfoId)) {
            var list = new List<AlgorithmExtension>();
            list.Add(new AutoCreateFruits_AlgorithmExtension(this.config));
            return list;
        }
        return null;
    }

    public override List<LevelReader> getLevelReaders() {
        var list = new List<LevelReader>();
        list.Add(new LevelReader(readLevelInfo));
        return list;
    }

    public override string getId() {
        return config.featureName;
    }

    public class Config {
        public Fruit fruitTemplate;
        public List<Fruit> fruitTemplateMultiple;
        public string levelInfoField;
        public string featureName;
        public int levelInfoId;
        public int extensionId;
    }
}

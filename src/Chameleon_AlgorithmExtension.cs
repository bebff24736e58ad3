/*
 * Swaps the color of each fruit of the chameleon type after a user-started detonation pass. The
 * start hook arms a flag. If something detonated, the finish hook queues every fruit of that type
 * for removal, with a replacement in the other color, and then sends one combined detonation to
 * animation. Both hooks are appended to whatever lists the base class returns.
 */
using System.Collections.Generic;

public class Chameleon_AlgorithmExtension : CustomFruit_AlgorithmExtension {
    ChameleonFeature.ChameleonConfig ch_config;
    bool is_going_to_fly = false;

    public Chameleon_AlgorithmExtension(ChameleonFeature.ChameleonConfig ch_config) : base(getFruitConfig(ch_config)) {
        this.ch_config = ch_config;
    }

    /// <summary>
    /// Builds the base fruit config from the chameleon config, using the chameleon extension id
    /// rather than the auto-create one and the task type named AimFruits.
    /// </summary>
    static CustomFruit_Config getFruitConfig(ChameleonFeature.ChameleonConfig ch_config) {
        var res = new CustomFruit_Config();
        res.allowDetonation = true;
        res.detonateAsNeigboor = false;
        res.extensionId = ch_config.chameleonExtensionId;
        res.featureName = ch_config.featureName;
        res.fruitType = ch_config.fruitType;
        res.removeBottomLayers = true;
        res.allowAutoReplacement = true;
        res.aim = FeatureManager.Instance.getTaskTypeByName("AimFruits");
        res.taskTag_color = true;
        return res;
    }

    //detonateEverything callbacks
    protected virtual void hook_detonateEverything_start(bool user_iniated) {
        if (user_iniated) {
            is_going_to_fly = true;
        }
    }

    /// <summary>
    /// Alternates colors: a fruit with color A becomes B, and any other color becomes A, each with
    /// a fresh id from the algorithm.
    /// </summary>
    Fruit getNewChameleon(Cell cell, Point point) {
        Fruit old_ch = cell.fruit;
        if (old_ch.color == ch_config.fruitColorA) {
            return new Fruit(algorithm.NextID, ch_config.fruitColorB, ch_config.fruitType);
        } else {
            return new Fruit(algorithm.NextID, ch_config.fruitColorA, ch_config.fruitType);
        }
    }

    protected virtual bool hook_detonateEverything_finish(bool has_something_detonated) {
        // The flag is cleared on both paths, so a pass that was not user-started, or that
        // detonated nothing, never carries the armed state into the next pass.
        if (is_going_to_fly && has_something_detonated) {
            is_going_to_fly = false;
            int fruit_type = ch_config.fruitType;
            bool chameleon_found = false;
            FigureDetonation info = FigureDetonation.createEmpty();
            algorithm.table.forEach(delegate (Cell cell, Point point) {
                if (cell.fruit != null && cell.fruit.type == fruit_type) {
                    Fruit new_ch = getNewChameleon(cell, point);
                    info.replaceFruitsDuringDetonation[point] = new_ch;

                    standartCombinations.removePointFruitExtended(0, info, point, true);
                    chameleon_found = true;
                }
            });
            if (chameleon_found) {
                // Animation is sent only when at least one chameleon was found, and the return
                // value reports the same result.
                core.calculateDetonation.sendToAnimation(info, 0);
            }
            return chameleon_found;
        } else {
            is_going_to_fly = false;
            return false;
        }
    }

    public override List<DetonationStartCallback> getDetonationStartCallbacks() {
        var list = base.getDetonationStartCallbacks();
        if (list == null) {
            list = new List<DetonationStartCallback>();
        }
        list.Add(hook_detonateEverything_start);
        return list;
    }

    public override List<DetonationFinishedCallback> getDetonationFinishedCallbacks() {
        var list = base.getDetonationFinishedCallbacks();
        if (list == null) {
            list = new List<DetonationFinishedCallback>();
        }
        list.Add(hook_detonateEverything_finish);
        return list;
    }

   
}

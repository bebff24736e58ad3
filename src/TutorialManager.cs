// Способ использования:
// if (TutorialManager.redirectOnStart()) return;

public class TutorialManager {

    public TutorialManager() {
    }
    
    /// returns true if need redirect after level win
    public static bool redirectOnLevelWin(int level_id) {
        if (level_id == 1) {
            LevelManager.Instance.openActiveCollection(new ChooseLevelScene.Params());
            return true;
        }

        return false;
    }

    /// returns true if need redirect on start
    public static bool redirectOnStart() {
        if (LevelManager.Instance.playerNextLevel == 1) {
            var level = LevelManager.Instance.getLevelById(1);
            LevelScene.openScene(new LevelScene.Params() {
                level = level,
            });            

            return true;
        }

        return false;
    }
}

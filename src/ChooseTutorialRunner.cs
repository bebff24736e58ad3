/// <summary>
/// Pairs a check on the player's next level id with the action that starts a tutorial on the
/// level-select scene and later continues through its callback.
/// </summary>
public class ChooseTutorialRunner {
    public delegate void Runner(ChooseLevelScene scene, CallbackVoid callback);
    public delegate bool Checker(int next_level_id);

    public Checker isTimeForTutorial;
    public Runner startTutorial;

    public ChooseTutorialRunner(Runner startTutorial, Checker isTimeForTutorial) {
        this.isTimeForTutorial = isTimeForTutorial;
        this.startTutorial = startTutorial;
    }
}

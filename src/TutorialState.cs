/// <summary>
/// Tutorial outcome: passed is zero and skipped is one.
/// </summary>
public enum TutorialState
{
    Passed = 0,
    Skipped = 1
}

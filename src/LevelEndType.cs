/// <summary>
/// Five level end outcomes numbered zero to four, including None.
/// </summary>
public enum LevelEndType
{
    OpenLevel = 0,
    LoseLevel = 1,
    WinLevel = 2,
    None = 3,
    Quit = 4
}

/// <summary>
/// Four modes, for message, road, settings and close, numbered zero to three.
/// </summary>
public enum Mode
{
    ModeMessage = 0,
    ModeRoad = 1,
    ModeSettings = 2,
    ModeClose = 3
}

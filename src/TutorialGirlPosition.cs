/// <summary>
/// Four tutorial girl positions numbered zero to three, plus Default set apart at 1000.
/// </summary>
public enum TutorialGirlPosition
{
    Top = 0,
    Center = 1,
    Bottom = 2,
    UpperEdge = 3,
    Default = 1000
}

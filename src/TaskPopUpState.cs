/// <summary>
/// Task pop-up states, normal or getting treasure, numbered from one.
/// </summary>
public enum TaskPopUpState
{
    Normal = 1,
    GetTreasure = 2,
}

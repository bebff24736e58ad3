/// <summary>
/// Panel buttons and panel states; PanelStatus adds Closed at zero, which moves each other value up
/// by one.
/// </summary>
public enum PanelButton
{
    Message = 0,
    Road = 1,
    Settings = 2
}

public enum PanelStatus
{
	Closed = 0,
	OpenMessages = 1,
	OpenRoad = 2,
	OpenSettings = 3
}

/// <summary>
/// Distribution stores, with Unknown first and so the default zero value.
/// </summary>
public enum GameStore
{
    Unknown,
    AppStore,
    GooglePlay,
    Amazon
}

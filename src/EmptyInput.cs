/// <summary>
/// Input with no overrides, so base ShuffleMatch3Input behavior applies unchanged.
/// </summary>
public class EmptyInput : ShuffleMatch3Input
{
}

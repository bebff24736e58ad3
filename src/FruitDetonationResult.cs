/// <summary>
/// What a fruit calculator returns when it handled the cell; null means not handled.
/// </summary>
public class FruitDetonationResult
{
}

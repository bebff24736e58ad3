/// <summary>
/// Two discount kinds for additional moves, numbered one and two.
/// </summary>
public enum AdditionalMovesDiscount
{
    NoCoinsDiscount = 1,
    LastLifeDiscount = 2,
}

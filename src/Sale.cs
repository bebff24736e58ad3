/// <summary>
/// Pairs a SaleInfo with an integer endTime at which it ends.
/// </summary>
public class Sale {
    public SaleInfo info;
    public int endTime;
}

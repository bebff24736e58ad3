/// <summary>
/// Payment categories, with None as zero and six purchase kinds after it.
/// </summary>
public enum PaymentCategory
{
	None = 0,
	Lives = 1,
	Moves = 2,
	Moves_Discount = 3,
	Boosters = 4,
	StartingBoosters = 5,
	Promo = 6
}

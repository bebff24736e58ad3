/// <summary>
/// Collects the coin prices and coin amounts used across the game as compile-time constants. The
/// booster bases feed ProductId, where a pack at coefficient c costs c times the base, minus one.
/// The coins group sets how many coins each product gives: BuyCoins1 and WeekendSale1_Coins equal
/// CoinsFor1, and BuyCoins21, BuyCoins40 and BuyCoins100 also key bonus lives in PaymentsManager.
/// Because these are const, their values are copied into the code that reads them, so a change
/// needs that code recompiled.
/// </summary>
public class PriceList {
	// Boosters
	public const int BoosterBase_Bomb 		= 10;
	public const int BoosterBase_Stripes 	= 20;
	public const int BoosterBase_Shuffle 	= 15;
	public const int BoosterBase_Swipe 		= 15;

	// Starting boosters
	public const int StartingBoosterBase_Start_Moves5 		= 20;
	public const int StartingBoosterBase_Start_BombStripe 	= 10;
	public const int StartingBoosterBase_Start_Start_Super 	= 5;

	// Lives
	public const int Lives_Refill_Full = 9;
	public const int Lives_Refill_Half = 5;

	// Categories
	public const int ChangeCategory = 5;

	// Acheivements
	public const int Achievement_Tier1_A = 5;
	public const int Achievement_Tier1_B = 15;
	public const int Achievement_Tier1_C = 40;
	public const int Achievement_Tier2_A = 5;
	public const int Achievement_Tier2_B = 30;
	public const int Achievement_Tier2_C = 100;

	// Coins
	public const int CoinsFor1 		= 10;
	public const int CoinsForFriend = 10;

	// Coins for purchase
	public const int WeekendSale1_Coins 	= CoinsFor1;
	public const int WeekendSale2_Coins 	= 50;
	public const int WeekendSale3_Coins 	= 100;
	public const int WeekendSale4_Coins 	= 300;
	public const int WeekendSale5_Coins 	= 600;
	public const int WeekendSale6_Coins 	= 1700;
	public const int StarterPack_Coins 	    = 50;
	public const int BuyCoins1				= CoinsFor1;
	public const int BuyCoins2				= 20;
	public const int BuyCoins5				= 55;
	public const int BuyCoins10 			= 110;
	/// <summary>
	/// BuyCoins21, BuyCoins40 and BuyCoins100 key the bonus lives in
	/// PaymentsManager.getPurchaseList.
	/// </summary>
	public const int BuyCoins21 			= 260;
	public const int BuyCoins40 			= 510;
	public const int BuyCoins100 			= 1300;

	// Non-purchaseable coins
	public const int DailyBonus_Day1 = 2;
	public const int DailyBonus_Day3 = 4;
	public const int DailyBonus_Day5 = 8;
}

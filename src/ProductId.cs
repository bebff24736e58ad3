/*
 * Defines store product ids and the products bought with in-game coins. In-app ids are registered
 * with fixed USD prices through initInApps and then looked up through PaymentProvider. Booster
 * packs and booster descriptions are built on first request and kept in two static dictionaries
 * that every caller shares. The fixed in-game products are properties that build a new
 * InnerProduct on each access, so a caller may change the returned object without affecting anyone
 * else.
 */
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine;

public class ProductId {

	public const string InApp_Coins10   = "coins_10";
    public const string InApp_Coins20   = "coins_20";
    public const string InApp_Coins55   = "coins_55";
    public const string InApp_Coins110  = "coins_110";
	public const string InApp_Coins260  = "coins_260";
	public const string InApp_Coins510  = "coins_510";
	public const string InApp_Coins1300 = "coins_1300";

	public const string InApp_WeekendSale = "weekend_sale";
	public const string InApp_WeekendSale2 = "weekend_sale_2";
	public const string InApp_WeekendSale3 = "weekend_sale_3";
	public const string InApp_WeekendSale4 = "weekend_sale_4";
	public const string InApp_WeekendSale5 = "weekend_sale_5";
	public const string InApp_WeekendSale6 = "weekend_sale_6";
	public const string InApp_StarterPack = "starter_pack_6";
    public const string InApp_PromoSale = "promo_sale";

    /// <summary>
    /// Builds the four packs for a booster on the first call and returns the same cached list
    /// afterwards. For a booster with no case in createBoosterPurchases, the cached value is null.
    /// </summary>
    public static List<InnerProduct> getBoosterPurhcases(Booster booster) {
    	if (!_booster_purchases.ContainsKey(booster)) {
    		_booster_purchases.Add(booster, createBoosterPurchases(booster));
    	}
		return _booster_purchases[booster];
	}

	/// <summary>
	/// Uses the same lazy caching for the booster's descriptive info, from which each pack's
	/// confirmation is created.
	/// </summary>
	public static BoosterInfo getBoosterInfo(Booster booster) {
    	if (!_booster_infos.ContainsKey(booster)) {
    		_booster_infos.Add(booster, createBoosterInfo(booster));
    	}
		return _booster_infos[booster];
	}

    /// <summary>
    /// Each access returns a fresh object priced at Lives_Refill_Half.
    /// </summary>
    public static InnerProduct RefillLivesSmall {
        get { 
            InnerProduct product = new InnerProduct();
			product.serverId = "refill_lives_small";
			product.coinsPrice = PriceList.Lives_Refill_Half;
			product.category = PaymentCategory.Lives;
			return product; 
		}
	}

    public static InnerProduct RefillLivesFull {
        get { 
            InnerProduct product = new InnerProduct();
			product.serverId = "refill_lives";
			product.coinsPrice = PriceList.Lives_Refill_Full;
			product.category = PaymentCategory.Lives;
			return product; 
		}
	}

    /// <summary>
    /// Prices for the moves products are literals here, not PriceList constants; the further tiers
    /// below cost 15, 21 and 27 coins.
    /// </summary>
    public static InnerProduct AdditionalMoves {
        get { 
            InnerProduct product = new InnerProduct();
			product.serverId = "additional_moves";
			product.coinsPrice = 9;
			product.category = PaymentCategory.Moves;
			return product; 
		}
	}


    /// <summary>
    /// The discounted variants use the category Moves_Discount instead of Moves.
    /// </summary>
    public static InnerProduct AdditionalMovesDiscount {
        get { 
            InnerProduct product = new InnerProduct();
			product.serverId = "additional_moves_discount";
			product.coinsPrice = 6;
			product.category = PaymentCategory.Moves_Discount;
			return product; 
		}
	}

	public static InnerProduct AdditionalMoves2 {
        get { 
            InnerProduct product = new InnerProduct();
			product.serverId = "additional_moves_2";
			product.coinsPrice = 15;
			product.category = PaymentCategory.Moves;
			return product; 
		}
	}

	public static InnerProduct AdditionalMoves3 {
        get { 
            InnerProduct product = new InnerProduct();
			product.serverId = "additional_moves_3";
			product.coinsPrice = 21;
			product.category = PaymentCategory.Moves;
			return product; 
		}
	}

	public static InnerProduct AdditionalMoves4 {
        get { 
            InnerProduct product = new InnerProduct();
			product.serverId = "additional_moves_4";
			product.coinsPrice = 27;
			product.category = PaymentCategory.Moves;
			return product; 
		}
	}

    public static InnerProduct AdditionalMovesNoLivesDiscount {
        get { 
            InnerProduct product = new InnerProduct();
			product.serverId = "additional_moves_no_lives_discount";
			product.coinsPrice = 8;
			product.category = PaymentCategory.Moves_Discount;
			return product; 
		}
	}

	/// <summary>
	/// Returns whatever PaymentProvider holds for the id, so the id must first be registered
	/// through initInApps.
	/// </summary>
	public static InAppProduct getInAppProduct(string id) {
		return PaymentProvider.Instance.getProduct(id);
	}

	/// <summary>
	/// Registers 15 products with fixed USD prices. The seven coin packs match PaymentsManager's
	/// inAppIds, where discounts are computed from product prices.
	/// </summary>
	public static void initInApps(PaymentProvider provider) {
		provider.addProduct(InApp_Coins10, InAppProduct.create(0.99m, "USD"));
		provider.addProduct(InApp_Coins20, InAppProduct.create(1.99m, "USD"));
		provider.addProduct(InApp_Coins55, InAppProduct.create(4.99m, "USD"));
        provider.addProduct(InApp_Coins110, InAppProduct.create(9.99m, "USD"));
		provider.addProduct(InApp_Coins260, InAppProduct.create(20.99m, "USD"));
		provider.addProduct(InApp_Coins510, InAppProduct.create(39.99m, "USD"));
		provider.addProduct(InApp_Coins1300, InAppProduct.create(99.99m, "USD"));

		provider.addProduct(InApp_WeekendSale, InAppProduct.create(1.99m, "USD"));
		provider.addProduct(InApp_WeekendSale2, InAppProduct.create(4.99m, "USD"));
		provider.addProduct(InApp_WeekendSale3, InAppProduct.create(9.99m, "USD"));
		provider.addProduct(InApp_WeekendSale4, InAppProduct.create(19.99m, "USD"));
		provider.addProduct(InApp_WeekendSale5, InAppProduct.create(39.99m, "USD"));
		provider.addProduct(InApp_WeekendSale6, InAppProduct.create(99.99m, "USD"));
		provider.addProduct(InApp_StarterPack, InAppProduct.create(5.99m, "USD"));
        provider.addProduct(InApp_PromoSale, InAppProduct.create(0.99m, "USD"));
    }

    /// <summary>
    /// Filled only by the two getters above; no code in this class removes entries.
    /// </summary>
    private static Dictionary<Booster, List<InnerProduct>> _booster_purchases = new Dictionary<Booster, List<InnerProduct>>();
    private static Dictionary<Booster, BoosterInfo> _booster_infos = new Dictionary<Booster, BoosterInfo>();

    /// <summary>
    /// The price is the coefficient times the base, minus one; with coefficient 1 this is the base
    /// minus one. Example: base 10, coefficient 5 and quantity 9 cost 49 coins, and the server id
    /// becomes bomb_x9 when server_id is bomb.
    /// </summary>
    private static InnerProduct createBoosterProduct(BoosterInfo info, string server_id, int base_price, int price_coef, int quanity) {
    	int price;
    	if (price_coef == 1) {
    		price = base_price - 1;
    	} else {
    		price = price_coef * base_price - 1;
    	}
    	return new InnerProduct {
    		confirmationInfo = info.createConfirmation(quanity),
			category = PaymentCategory.Boosters,
			coinsPrice = price,
			serverId = string.Concat("", server_id, "_x", quanity.ToString())
    	};
    }

    /// <summary>
    /// Builds four packs with quantity/coefficient pairs 1/1, 3/2, 9/5 and 18/9. Example for
    /// Stripes, base 20: the packs cost 19, 39, 99 and 179 coins.
    /// </summary>
    private static List<InnerProduct> defineBooster(BoosterInfo info, string server_id, int base_price) {
    	var list = new List<InnerProduct>();
    	list.Add(createBoosterProduct(info, server_id, base_price, 1, 1));
		list.Add(createBoosterProduct(info, server_id, base_price, 2, 3));
		list.Add(createBoosterProduct(info, server_id, base_price, 5, 9));
		list.Add(createBoosterProduct(info, server_id, base_price, 9, 18));
    	return list;
    }

	/// <summary>
	/// Fetches the info first, which also fills _booster_infos. Any booster without a case here
	/// yields null.
	/// </summary>
	private static List<InnerProduct> createBoosterPurchases(Booster booster) {
		var info = getBoosterInfo(booster);
		if (booster == Booster.Bomb) {
			return defineBooster(info, "bomb", PriceList.BoosterBase_Bomb);
		} else if (booster == Booster.Stripes) {
			return defineBooster(info, "stripes", PriceList.BoosterBase_Stripes);
		} else if (booster == Booster.Shuffle) {
			return defineBooster(info, "shuffle", PriceList.BoosterBase_Shuffle);
		} else if (booster == Booster.Swipe) {
			return defineBooster(info, "swipe", PriceList.BoosterBase_Swipe);
		} else if (booster == Booster.Start_Moves5) {
			return defineBooster(info, "start_moves5", PriceList.StartingBoosterBase_Start_Moves5);
		} else if (booster == Booster.Start_BombStripe) {
			return defineBooster(info, "start_bomb", PriceList.StartingBoosterBase_Start_BombStripe);
		} else if (booster == Booster.Start_Super) {
			return defineBooster(info, "start_super", PriceList.StartingBoosterBase_Start_Start_Super);
		}
		return null;
	}

	/// <summary>
	/// Titles and descriptions go through Translation._, but purchaseLabel is a literal with an
	/// {added_count} placeholder. Shuffle and the three starting boosters set no usageDescription.
	/// A booster with no case gets an info that holds only the booster value.
	/// </summary>
	private static BoosterInfo createBoosterInfo(Booster booster) {
		var info = new BoosterInfo();
		info.booster = booster;

		if (booster == Booster.Bomb) {
			info.title = Translation._("Hammer");
			info.description = Translation._("The hammer can destroy any content of the cell.");
			info.usageDescription = Translation._("You should choose the cell, which you want to destroy.");
			info.purchaseLabel = "+{added_count} Hammer";
			
		} else if (booster == Booster.Stripes) {
			info.title = Translation._("Cannon");
			info.description = Translation._("The cannon will help remove a column and a row of fruits.");
			info.usageDescription = Translation._("You can click anywhere to clear the row and the column.");
			info.purchaseLabel = "+{added_count} Cannon";
			
		} else if (booster == Booster.Shuffle) {
			info.title = Translation._("Super shuffle");
			info.description = Translation._("You can shuffle the fruits on the table anytime.");
			info.purchaseLabel = "+{added_count} Super shuffle";
			
		} else if (booster == Booster.Swipe) {
			info.title = Translation._("Super move");
			info.description = Translation._("You can swap any two fruits without losing moves.");
			info.usageDescription = Translation._("You should choose any two neighboring cells to swap the contents.");
			info.purchaseLabel = "+{added_count} Super move";
			
		} else if (booster == Booster.Start_Moves5) {
			info.title = Translation._("Additional moves");
			info.description = Translation._("When activated you will have 5 additional moves on the level.");
			info.purchaseLabel = "+{added_count} Additional moves";
			
		} else if (booster == Booster.Start_BombStripe) {
			info.title = Translation._("Fruits duet");
			info.description = Translation._("When activated you will have two special fruits on the table.");
			info.purchaseLabel = "+{added_count} Fruits duet";
			
		} else if (booster == Booster.Start_Super) {
			info.title = Translation._("Magic Fruit");
			info.description = Translation._("When activated you will have one magic fruit on the table");
			info.purchaseLabel = "+{added_count} Magic Fruit";
		}

		return info;
	}
}

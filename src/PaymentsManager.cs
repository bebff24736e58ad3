/*
 * Handles real-money purchases of coins and promo packs through a singleton that is created on
 * first use. buyProduct first gets a payment id from ApiPayments, then passes it as the payload to
 * PaymentProvider and reports a PaymentResult; confirmProduct is a separate step done later. Coin
 * shop lists are built from the parallel arrays inAppIds and coinsQuantity, using one of three
 * offer index sets chosen from the player's recent payments. init must run only once per instance,
 * because it fills the confirmation dictionary with Add, which throws on a repeated product id;
 * relogin drops the instance so that a fresh one can be initialised.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class PaymentsManager {

	#region  ================== P U B L I C   C L A S S E S  ==================

	/// <summary>
	/// Outcome of a purchase attempt. Only paymentId and transactionId survive the JSON round trip;
	/// every other field keeps its default after fromJSON.
	/// </summary>
	public class PaymentResult: JSONSupport {
		// false - payment was successful
		public bool canceled = false;
		public bool canceledNetworkError = false;
		public string paymentId = null;
		public string transactionId = null;
		public Product storeProduct = null;
		public InAppProduct product = null;
		public PaymentCategory category;

        public PaymentResult() {}

		public override JSONObject toJSON() {
			var obj = new JSONObject();
			obj.set("pid", paymentId);
			obj.set("tid", transactionId);
			return obj;
		}

		public override void fromJSON(JSONObject obj) {
			paymentId = obj.getString("pid");
			transactionId = obj.getString("tid");
		}
	}

	#endregion

	#region  ================== P U B L I C   M E T H O D S  ==================

	/// <summary>
	/// Picks an offer from the mean of the last five entries of paymentHistory; with no player or
	/// fewer than five entries the default set is used. Example: last five of 5, 10, 10, 15 and 20
	/// give 12, which is at least CoinsFor1 (10), so the big-purchase set {2,3,4,5,6} is used.
	/// </summary>
	public List<CoinsPurchase> getCoinsList() {
		int[] offer = Offer_Default;
		var player = Api.Instance.currentPlayer;
		if (player != null && player.paymentHistory != null) {
			var payments = player.paymentHistory;
			if (payments.Count >= 5) {
				var payments_history = payments.GetRange(payments.Count - 5, 5);
				float average = 0;
				foreach (var payment in payments_history) {
					average = average + payment;
				}
				average = average / 5f;
				
				if (average >= PriceList.CoinsFor1) {
					offer = Offer_BigPurchases;
				} else {
					offer = Offer_SmallPurchases;
				}
			}
		}
		return getPurchaseList(offer);
	}

	public int getCoinsBase() {
		return PriceList.CoinsFor1;
	}

	// Sub-part of the buying procedure. It needs to be used only for automatically purchased products
	public void confirmProduct(PaymentResult result) {
		// A network-failure or canceled result carries no store product, so nothing is confirmed
		// for it.
		if (result.storeProduct != null) {
			PaymentProvider.Instance.confirmPayment(result.storeProduct);
		}
	}

	// Sets callback for cases whe inapp purchases were finished when application wasn't active
	public delegate void CallbackPaymentResult(PaymentResult result);
	/// <summary>
	/// Results built here have no paymentId or category, because no payment id request came before
	/// them.
	/// </summary>
	public void setPendingCallback(CallbackPaymentResult callback) {
		PaymentProvider.Instance.setPendingCallback((InAppProduct product) => {
			var result = new PaymentResult();
            result.canceled = false;
            result.canceledNetworkError = false;
            result.storeProduct = product.storeProduct;
            result.transactionId = PaymentProvider.Instance.getTransactionId(result.storeProduct);
            result.product = product;
            callback(result);
		});
	}

	/// <summary>
	/// Mean of at most the last five history entries, or zero when the history is empty. Example:
	/// with 7 entries, start becomes 2 and the loop sums indices 2 to 6. Unlike getCoinsList, fewer
	/// than five entries are still averaged.
	/// </summary>
	public float getAverageCheck() {
		var player = Api.Instance.currentPlayer;
		int start = 0, count = player.paymentHistory.Count;
		if (count > 5) {
			start = count - 5;
			count = 5;
		}
		float sum = 0f;
		for (int i = start; i < count + start; i++) {
			sum += player.paymentHistory[i];
		}
		if (count > 0) {
			return sum / count;
		} else {
			return 0f;
		}
	}

	/// <summary>
	/// Runs two asynchronous steps: ApiPayments issues a payment id, and its longId goes to the
	/// store as the payload and comes back in the result. A failure in the first step sets both
	/// canceled flags, while a store failure sets only canceled, so callers can tell a network
	/// error from a user cancel.
	/// </summary>
	public void buyProduct(InAppProduct product, PaymentCategory category, CallbackPaymentResult callback) {
		ApiPayments.Instance.getPaymentId(product, (bool success, ApiPayments.PaymentId payment_id) => {
			if (!success || payment_id == null) {
				var result = new PaymentResult();
                result.canceledNetworkError = true;
                result.canceled = true;
                callback(result);
			} else {
				// Collecting payload
				string payment_id_str = payment_id.longId;
				PaymentProvider.Instance.buyProduct(product, payment_id_str, (PaymentProvider.PurchaseResult payment_result) => {
					if (payment_result.success) {
						var result = new PaymentResult();
						result.canceled = false;
						result.paymentId = payment_id_str;
						result.storeProduct = payment_result.storeProduct;
						result.transactionId = payment_result.transactionId;
						result.product = product;
						result.category = category;
						callback(result);
					} else {
						// cancel case
						var result = new PaymentResult();
                        result.canceled = true;
                        callback(result);
					}
				}, null);
			}
		});
	}

	/// <summary>
	/// Chooses a weekend sale tier from the average check: at least 30 gives tier 6, at least 16
	/// tier 5, at least 8 tier 4, at least 4 tier 3, and anything lower tier 2. With no player or
	/// no payments, the base sale is returned. Example: an average of 10 gives WeekendSale4.
	/// </summary>
	public InAppProduct getWeekendSale() {
		var player = Api.Instance.currentPlayer;
		int payments_count = player != null ? player.paymentHistory.Count : 0;
		if (player != null && player.paymentHistory.Count > 0) {
			// Player has made at least one payment. Get corresponding offer
			float average_bet = getAverageCheck();
			if (average_bet >= 30f) {
				return ProductId.getInAppProduct(ProductId.InApp_WeekendSale6);
			} else if (average_bet >= 16f) {
				return ProductId.getInAppProduct(ProductId.InApp_WeekendSale5);
			} else if (average_bet >= 8f) {
				return ProductId.getInAppProduct(ProductId.InApp_WeekendSale4);
			} else if (average_bet >= 4f) {
				return ProductId.getInAppProduct(ProductId.InApp_WeekendSale3);
			} else if (payments_count >= 1) {
				// These players have made at least one payment and have low average bet
				return ProductId.getInAppProduct(ProductId.InApp_WeekendSale2);
			}
		}
		// These players hasn't made any payment
		return ProductId.getInAppProduct(ProductId.InApp_WeekendSale);
	}

	public bool hasMadeRealPayments() {
		var player = Api.Instance.currentPlayer;
		return player.paymentHistory.Count > 0;
	}

	#endregion

	#region  ================== P R I V A T E   M E T H O D S  ==================

	/// <summary>
	/// coinsQuantity and inAppIds are parallel arrays, so one index selects a coin count and its
	/// store product together.
	/// </summary>
	private CoinsPurchase getPurchase(int index) {
		var item = new CoinsPurchase();
		item.coinsQuantity = coinsQuantity[index];
		item.product = PaymentProvider.Instance.getProduct(inAppIds[index]);
		return item;
	}

	/// <summary>
	/// indexes picks entries of the parallel arrays, while labels, discount and icon follow the
	/// position i in the list. The discount is the per-coin saving against entry 0 and is shown
	/// from position 2 on. Example with the prices in ProductId.initInApps: entry 0 costs 0.99 for
	/// 10 coins, which is 0.099 each; 4.99 for 55 coins is about 0.0907 each, so 1 - 0.0907/0.099
	/// rounds to 8 percent.
	/// </summary>
	private List<CoinsPurchase> getPurchaseList(int[] indexes) {
		var list = new List<CoinsPurchase>();

		// Initial price
		var base_purchase = getPurchase(0);
		float base_price = (float)base_purchase.product.price.amount / base_purchase.coinsQuantity;

		for (int i = 0; i < indexes.Length; i++) {
			var item = getPurchase(indexes[i]);

			if (i == 2) {
				item.offer = CoinsPurchase.Offer.MostPopular;
			} else if (i == 4) {
				item.offer = CoinsPurchase.Offer.BestOffer;
				item.specialLabel = true;
			}

			int discount = 0;
			if (i >= 2) {
				float item_price = (float)item.product.price.amount / item.coinsQuantity;
				float d = (1f - item_price / base_price);
				discount = Mathf.RoundToInt(d * 100f);
			}
			item.discount = discount;
			// The icon follows the list position, not the price entry chosen by indexes.
			item.purchaseIcon = (CoinsPurchase.Image)i;

			// Bonus lives are keyed by the coin counts of BuyCoins21, BuyCoins40 and
			// BuyCoins100.
			if (item.coinsQuantity == PriceList.BuyCoins100) {
				item.ulives = 48;
			} else if (item.coinsQuantity == PriceList.BuyCoins40) {
				item.ulives = 8;
			} else if (item.coinsQuantity == PriceList.BuyCoins21) {
				item.ulives = 3;
			} else {
                item.ulives = 0;
            }
			list.Add(item);
		}

		return list;
	}

	public void registerConfirmationInfo(InAppProduct product, PaymentConfirmationInfo info) {
		// Dictionary.Add throws ArgumentException if this product id is already registered.
		inapp_confirmation.Add(product.id, info);
	}

	public PaymentConfirmationInfo getConfirmationInfo(InAppProduct product) {
		return getConfirmationInfo(product.id);
	}

	/// <summary>
	/// Returns null for ids that were never registered.
	/// </summary>
	public PaymentConfirmationInfo getConfirmationInfo(string product_id) {
		if (inapp_confirmation.ContainsKey(product_id)) {
			return inapp_confirmation[product_id];
		}
		return null;
	}

	/// <summary>
	/// Builds a coins confirmation; the success label keeps its {added_count} placeholder text
	/// unchanged.
	/// </summary>
	private void createPromoConfirmation(int coins, string product_id) {
		var confirm = new PaymentConfirmationInfo();
		confirm.icon = PaymentConfirmationInfo.Icon.Coins;
		confirm.quantity = coins;
		confirm.failLabel = "+0";
		confirm.successLabel = "+{added_count} coins";
		registerConfirmationInfo(ProductId.getInAppProduct(product_id), confirm);
	}

	public void init() {
		// Register InApp products confirmation info
		for (int i = 0; i < inAppIds.Length; i++) {
			var purchase = getPurchase(i);
			registerConfirmationInfo(purchase.product, purchase.confirmationInfo);
		}

		// The PromoSale amount is a literal; the other amounts come from PriceList.
		createPromoConfirmation(PriceList.StarterPack_Coins, ProductId.InApp_StarterPack);
		createPromoConfirmation(110, ProductId.InApp_PromoSale);
		createPromoConfirmation(PriceList.WeekendSale1_Coins, ProductId.InApp_WeekendSale);
		createPromoConfirmation(PriceList.WeekendSale2_Coins, ProductId.InApp_WeekendSale2);
		createPromoConfirmation(PriceList.WeekendSale3_Coins, ProductId.InApp_WeekendSale3);
		createPromoConfirmation(PriceList.WeekendSale4_Coins, ProductId.InApp_WeekendSale4);
		createPromoConfirmation(PriceList.WeekendSale5_Coins, ProductId.InApp_WeekendSale5);
		createPromoConfirmation(PriceList.WeekendSale6_Coins, ProductId.InApp_WeekendSale6);

		ApiPayments.Instance.init();
	}

	public static void relogin() {
		// Forgets the singleton; the next Instance access builds a new manager with an empty
		// confirmation dictionary, which then needs init again.
		instance = null;
	}

	public static PaymentsManager Instance {
		get {
			if (instance == null) {
				instance = new PaymentsManager();
			}
			return instance;
		}
	}

	#endregion

	#region  ================== P R I V A T E   V A R I A B L E S  ====================

	private static PaymentsManager instance = null;

	private string[] inAppIds = new string[] {
        ProductId.InApp_Coins10,
        ProductId.InApp_Coins20,
        ProductId.InApp_Coins55,
        ProductId.InApp_Coins110,
        ProductId.InApp_Coins260,
		ProductId.InApp_Coins510,
		ProductId.InApp_Coins1300
    };

	private int[] coinsQuantity = new int[] {
		PriceList.CoinsFor1,
        PriceList.BuyCoins2,
        PriceList.BuyCoins5,
        PriceList.BuyCoins10,
		PriceList.BuyCoins21,
        PriceList.BuyCoins40,
        PriceList.BuyCoins100
    };

	/// <summary>
	/// Offer sets hold indexes into inAppIds and coinsQuantity. Each set has five entries, so
	/// positions 2 and 4 in getPurchaseList are always reached.
	/// </summary>
	private int[] Offer_Default = new int[] { 0, 2, 3, 4, 5 };
	private int[] Offer_SmallPurchases = new int[] { 1, 2, 3, 4, 5 };
	private int[] Offer_BigPurchases = new int[] { 2, 3, 4, 5, 6 };

    private Dictionary<string, PaymentConfirmationInfo> inapp_confirmation = new Dictionary<string, PaymentConfirmationInfo>();

	#endregion

}

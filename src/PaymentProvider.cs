using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The app store (Unity IAP). The store starts on first use, after ProductId.initInApps has added
/// every product; until it answers, products keep the prices they were added with. A purchase is
/// confirmed to the store only by confirmPayment, after the server has seen it.
/// </summary>
public class PaymentProvider : IStoreListener {
	public class PurchaseResult {
		public bool success;
		public Product storeProduct;
		public string transactionId;
	}

	private Dictionary<string, InAppProduct> products = new Dictionary<string, InAppProduct>();
	private IStoreController controller;
	private bool store_started = false;
	private InAppProduct buying;
	private Action<PurchaseResult> buy_callback;
	private Action<InAppProduct> pending_callback;

	public void addProduct(string id, InAppProduct product) {
		product.id = id;
		products[id] = product;
	}

	public InAppProduct getProduct(string id) {
		startStore();
		InAppProduct product;
		products.TryGetValue(id, out product);
		return product;
	}

	/// <summary>
	/// payload goes to the store with the purchase. One purchase at a time; the last argument is
	/// unused (callers pass null).
	/// </summary>
	public void buyProduct(InAppProduct product, string payload, Action<PurchaseResult> callback, Action unused) {
		startStore();
		if (controller == null || buy_callback != null || product.storeProduct == null) {
			callback(new PurchaseResult());
			return;
		}
		buying = product;
		buy_callback = callback;
		controller.InitiatePurchase(product.storeProduct, payload);
	}

	public void confirmPayment(Product product) {
		if (controller != null) {
			controller.ConfirmPendingPurchase(product);
		}
	}

	/// <summary>
	/// Receives purchases the store delivers outside buyProduct.
	/// </summary>
	public void setPendingCallback(Action<InAppProduct> callback) {
		pending_callback = callback;
	}

	public string getTransactionId(Product product) {
		return product.transactionID;
	}

	private void startStore() {
		if (store_started || products.Count == 0) {
			return;
		}
		store_started = true;
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (var product in products.Values) {
			builder.AddProduct(product.id, ProductType.Consumable, product.price.amount, product.price.currency);
		}
		UnityPurchasing.Initialize(this, builder);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		this.controller = controller;
		foreach (var store_product in controller.products.all) {
			InAppProduct product;
			if (products.TryGetValue(store_product.definition.id, out product)) {
				product.storeProduct = store_product;
				product.price = new InAppPrice(store_product.metadata.localizedPrice, store_product.metadata.isoCurrencyCode);
			}
		}
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		Debug.LogWarning("Store is not available: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
		InAppProduct product;
		products.TryGetValue(e.purchasedProduct.definition.id, out product);
		if (buy_callback != null && buying == product) {
			finishPurchase(new PurchaseResult {
				success = true,
				storeProduct = e.purchasedProduct,
				transactionId = e.purchasedProduct.transactionID
			});
		} else if (pending_callback != null && product != null) {
			pending_callback(product);
		}
		return PurchaseProcessingResult.Pending;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason) {
		Debug.Log("Purchase failed: " + reason);
		finishPurchase(new PurchaseResult());
	}

	private void finishPurchase(PurchaseResult result) {
		var callback = buy_callback;
		buy_callback = null;
		buying = null;
		if (callback != null) {
			callback(result);
		}
	}

	private static PaymentProvider instance = null;

	public static PaymentProvider Instance {
		get {
			if (instance == null) {
				instance = new PaymentProvider();
			}
			return instance;
		}
	}
}

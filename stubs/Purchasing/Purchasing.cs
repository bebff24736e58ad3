// Stands in for Unity IAP (UnityEngine.Purchasing) and the app store behind it: every purchase is cancelled unless a test pays the next one.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
	public enum ProductType { Consumable }

	public enum InitializationFailureReason { NoProductsAvailable }

	public enum PurchaseFailureReason { UserCancelled, ProductUnavailable }

	public enum PurchaseProcessingResult { Complete, Pending }

	public class ProductDefinition {
		public string id;
		public ProductType type;
	}

	public class ProductMetadata {
		public decimal localizedPrice;
		public string isoCurrencyCode;
	}

	public class Product {
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public string transactionID;
	}

	public class ProductCollection {
		private Dictionary<string, Product> products = new Dictionary<string, Product>();
		public Product[] all { get { return new List<Product>(products.Values).ToArray(); } }
		public Product WithID(string id) {
			Product p;
			products.TryGetValue(id, out p);
			return p;
		}
		internal void add(Product p) { products[p.definition.id] = p; }
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct { get; private set; }
		internal PurchaseEventArgs(Product p) { purchasedProduct = p; }
	}

	public interface IExtensionProvider { }

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(Product product, string payload);
		void ConfirmPendingPurchase(Product product);
	}

	public interface IStoreListener {
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule {
		private static StandardPurchasingModule instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() { return instance; }
	}

	public class ConfigurationBuilder {
		internal List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

		/// <summary>
		/// price and currency are what the store's console lists for the product.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, decimal price, string currency) {
			// Unity IAP's AddProduct takes only an id and a type and gets the price and currency
			// from the store; here they are fixed to the values given.
			products.Add(new Product {
				definition = new ProductDefinition { id = id, type = type },
				metadata = new ProductMetadata { localizedPrice = price, isoCurrencyCode = currency }
			});
			return this;
		}
	}

	public static class UnityPurchasing {
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			if (builder.products.Count == 0) {
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			// Unity IAP reports initialization asynchronously once the store answers; here the
			// listener is called before Initialize returns.
			var store = new StoreController(listener);
			foreach (var p in builder.products) store.products.add(p);
			listener.OnInitialized(store, store);
		}
	}

	internal class StoreController : IStoreController, IExtensionProvider {
		internal static bool payNext;
		private static int transactions;
		private IStoreListener listener;

		public ProductCollection products { get; private set; }

		internal StoreController(IStoreListener listener) {
			this.listener = listener;
			products = new ProductCollection();
		}

		public void InitiatePurchase(Product product, string payload) {
			if (product == null || products.WithID(product.definition.id) != product) {
				listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
				return;
			}
			if (!payNext) {
				Debug.Log("Store: purchase of " + product.definition.id + " cancelled (not paid)");
				listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
				return;
			}
			payNext = false;
			transactions++;
			product.transactionID = "GPA.0000-" + transactions.ToString("D4");
			UnityStandIn.StoreStandIn.paid[product.transactionID] = product;
			// This runs before InitiatePurchase returns, and its Pending result is ignored; Unity
			// IAP calls back later and holds Pending purchases until they are confirmed.
			listener.ProcessPurchase(new PurchaseEventArgs(product));
		}

		/// <summary>
		/// Empty here, unlike Unity IAP, which completes a purchase left Pending.
		/// </summary>
		public void ConfirmPendingPurchase(Product product) {
		}
	}
}

namespace UnityStandIn {
	/// <summary>
	/// For tests only: the store's answer to purchases.
	/// </summary>
	public static class StoreStandIn {
		/// <summary>
		/// The store's record of paid transactions, by transaction id, that the backend checks.
		/// </summary>
		internal static ConcurrentDictionary<string, UnityEngine.Purchasing.Product> paid = new ConcurrentDictionary<string, UnityEngine.Purchasing.Product>();

		/// <summary>
		/// The next purchase is paid instead of cancelled.
		/// </summary>
		public static void payNextPurchase() {
			UnityEngine.Purchasing.StoreController.payNext = true;
		}
	}
}

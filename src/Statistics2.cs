/*
 * Fans analytics events out to every registered provider. Providers added before init are started
 * by it, and each also receives the stored player context. Later context changes go straight to
 * all providers. The log helpers turn their arguments into one parameter dictionary per event.
 */
using System.Collections.Generic;

/// <summary>
/// Analytics: every event goes to each provider. The player context may be set before init; it is
/// handed to the providers when they start.
/// </summary>
public static class Statistics2 {
	public class UserData {
		public string playerId;
		public int level;
		public int launch;
	}

	/// <summary>
	/// One analytics service.
	/// </summary>
	public abstract class Provider {
		public virtual void init() {}
		public virtual void setPlayerContext(UserData user) {}
		public abstract void logEvent(string name, Dictionary<string, object> parameters);
	}

	private static List<Provider> providers = new List<Provider>();
	private static UserData context;
	private static bool inited = false;

	public static void addProvider(Provider provider) {
		providers.Add(provider);
	}

	public static void init() {
		// Set before the loop, so a setPlayerContext call made from inside a provider's init is
		// also forwarded.
		inited = true;
		foreach (var provider in providers) {
			provider.init();
			if (context != null) {
				provider.setPlayerContext(context);
			}
		}
	}

	public static void setPlayerContext(UserData user) {
		context = user;
		// Before init only the context is stored, and init hands it on.
		if (inited) {
			foreach (var provider in providers) {
				provider.setPlayerContext(user);
			}
		}
	}

	public static void logLevelUp(int nextLevel) {
		log("level_up", "level", nextLevel);
	}

	public static void logLevelWin(int levelId) {
		log("level_win", "level", levelId);
	}

	public static void logLevelLose(int levelId) {
		log("level_lose", "level", levelId);
	}

	public static void logTutorialStart(string id) {
		log("tutorial_start", "id", id);
	}

	public static void logTutorialFinish(string id, TutorialState state) {
		log("tutorial_finish", "id", id, "state", state.ToString());
	}

	public static void logInnerMoneyPayment(string itemId, int amount, int price, string currency, string category) {
		log("inner_payment", "item", itemId, "amount", amount, "price", price, "currency", currency, "category", category);
	}

	public static void logRealMoneyPaymentCancel(string productId, InAppPrice price, string category) {
		log("real_payment_cancel", "product", productId, "price", price.ToString(), "category", category);
	}

	/// <summary>
	/// args are name, value pairs.
	/// </summary>
	private static void log(string name, params object[] args) {
		// Events logged before init are dropped, not queued.
		if (!inited) {
			return;
		}
		var parameters = new Dictionary<string, object>();
		// The arguments are read in pairs, so ("level", 7) gives {level: 7}. A trailing unpaired
		// argument is ignored, and a repeated name keeps its last value.
		for (int i = 0; i + 1 < args.Length; i += 2) {
			parameters[(string)args[i]] = args[i + 1];
		}
		// Every provider receives the same dictionary instance.
		foreach (var provider in providers) {
			provider.logEvent(name, parameters);
		}
	}
}

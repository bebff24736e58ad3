using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Boosters of the current player. Quantities are the player's, from the server, which takes each
/// used booster. In a level, useBooster reports through the signals.
/// </summary>
public class BoosterManager {
	[Serializable]
	public class SignalBoosterUsedError : UnityEvent<Booster, bool> {}

	private static BoosterManager instance = null;

	public SignalBooster signalBoosterUsed = new SignalBooster();
	public SignalBooster signalInitiateBoosterBuyPopUp = new SignalBooster();
	public SignalVoid signalBoosterStartProcessing = new SignalVoid();
	public SignalVoid signalBoosterEndProcessing = new SignalVoid();
	/// <summary>
	/// The flag is true for a network failure.
	/// </summary>
	public SignalBoosterUsedError signalBoosterUsedError = new SignalBoosterUsedError();

	public void init() {
	}

	public List<Booster> getStartingBoosters() {
		return new List<Booster> { Booster.Start_Moves5, Booster.Start_BombStripe, Booster.Start_Super };
	}

	public bool isStartingBooster(Booster booster) {
		return getStartingBoosters().Contains(booster);
	}

	/// <summary>
	/// The starting boosters chosen for the level about to start; the level gets them as its
	/// parameters, so nothing is kept here.
	/// </summary>
	public void setActiveBoosters(List<Booster> boosters) {
	}

	public int getBoosterQuantity(Booster booster) {
		int quantity;
		Api.Instance.currentPlayer.boosters.TryGetValue(booster, out quantity);
		return quantity;
	}

	public BoosterInfo getBoosterDescription(Booster booster) {
		return ProductId.getBoosterInfo(booster);
	}

	/// <summary>
	/// One row per pack; the discount is against the price of one, and the second pack is the
	/// popular one.
	/// </summary>
	public List<BoosterPurchase> getBoosterPrice(Booster booster) {
		var list = new List<BoosterPurchase>();
		var products = ProductId.getBoosterPurhcases(booster);
		var info = ProductId.getBoosterInfo(booster);
		float single_price = products[0].coinsPrice;
		for (int i = 0; i < products.Count; i++) {
			var purchase = new BoosterPurchase();
			purchase.boosterInfo = info;
			purchase.product = products[i];
			purchase.boosterQuantity = products[i].confirmationInfo.quantity;
			purchase.discount = Mathf.RoundToInt((1f - products[i].coinsPrice / (single_price * purchase.boosterQuantity)) * 100f);
			purchase.isPopular = i == 1;
			list.Add(purchase);
		}
		return list;
	}

	/// <summary>
	/// Uses one booster in a level. With none left the buy pop-up is asked for instead.
	/// </summary>
	public void useBooster(Booster booster) {
		if (getBoosterQuantity(booster) == 0) {
			signalInitiateBoosterBuyPopUp.Invoke(booster);
			return;
		}
		signalBoosterStartProcessing.Invoke();
		useBoosterOnServer(booster, (bool success, BoosterUseResult result) => {
			signalBoosterEndProcessing.Invoke();
			if (success) {
				signalBoosterUsed.Invoke(booster);
			} else {
				signalBoosterUsedError.Invoke(booster, result == null);
			}
		});
	}

	/// <summary>
	/// Takes one of each booster on the server. An empty list succeeds at once.
	/// </summary>
	public void useMultipleBoosters(List<Booster> boosters, CallbackApiMultipleBoosterUse callback) {
		if (boosters.Count == 0) {
			callback(true, false);
			return;
		}
		requestUse(boosters, (JSONObject reply) => {
			callback(reply != null && reply.getBool("ok"), reply == null);
		});
	}

	/// <summary>
	/// result is null when the server was not reached.
	/// </summary>
	private void useBoosterOnServer(Booster booster, CallbackApiBoosterUse callback) {
		requestUse(new List<Booster> { booster }, (JSONObject reply) => {
			if (reply == null) {
				callback(false, null);
				return;
			}
			var result = new BoosterUseResult();
			result.booster = booster;
			result.quantity = getBoosterQuantity(booster);
			callback(reply.getBool("ok"), result);
		});
	}

	private void requestUse(List<Booster> boosters, Action<JSONObject> callback) {
		var names = new List<string>();
		foreach (var booster in boosters) {
			names.Add(booster.ToString());
		}
		var data = new JSONObject();
		data.set("boosters", JSONArray.toArray(names));
		Api.Instance.call("useBoosters", data, callback);
	}

	public static BoosterManager Instance {
		get {
			if (instance == null) {
				instance = new BoosterManager();
			}
			return instance;
		}
	}
}

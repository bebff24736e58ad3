using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The result of a purchase: the product's icon, the quantity and the success or fail label.
/// Continue raises signalContinueClick and hides; X or overlay raise signalOnClose.
/// </summary>
public class PurchasePopUp : PopUp
{
	public enum Status
	{
		Success,
		Fail
	}

	public class Params
	{
		public PaymentConfirmationInfo info;
		public Status status;
	}

	[NonSerialized]
	public SignalVoid signalContinueClick = new SignalVoid();

	[Header("PurchasePopUp config")]
	public UI2DSprite icon;
	/// <summary>
	/// One sprite per PaymentConfirmationInfo.Icon, in its order.
	/// </summary>
	public List<Sprite> iconSprites = new List<Sprite>();
	public CandyLabel resultLabel;
	public CandyButton continueButton;

	private Params _params;

	void Start()
	{
		PaymentConfirmationInfo info = _params.info;
		bool success = _params.status == Status.Success;
		title = success ? Translation._("Purchase completed") : Translation._("Purchase failed");

		icon.sprite2D = iconSprites[(int)info.icon];
		resultLabel.text = Translation._(success ? info.successLabel : info.failLabel, new Dictionary<string, string>
		{
			{"added_count", info.quantity.ToString()}
		});

		continueButton.signalOnClick.AddListener(onContinueClick);
	}

	void onContinueClick()
	{
		if (hideStarted)
		{
			return;
		}
		signalContinueClick.Invoke();
		hide();
	}

	public static void createPopUp(GameScene parent, Params args, Callback<PurchasePopUp> callback)
	{
		openPopUp<PurchasePopUp>(parent, "PurchasePopUp", (popup) =>
		{
			popup._params = args;
			callback(popup);
		});
	}
}

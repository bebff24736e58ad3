using System;
using UnityEngine;

/// <summary>
/// The weekend offer (PaymentsManager.getWeekendSale, by the player's payments) on Saturdays and
/// Sundays: the map's sale icon, and the pop-up once a weekend. Buy pays through the scene's
/// PaymentRoute.
/// </summary>
public class WeekendSalePopUp : PopUp
{
	const string STORAGE_POPUP = "weekend_sale.popup";
	/// <summary>
	/// Longer than any weekend, so the pop-up shows once in each.
	/// </summary>
	const int PopUpInterval = 2 * 24 * 3600;

	[Header("WeekendSalePopUp config")]
	public CandyLabel priceLabel;
	public CandyLabel coinsLabel;
	public CandyButton buyButton;

	private InAppProduct _product;
	private CallbackVoid _on_done;

	void Start()
	{
		title = Translation._("Weekend Sale");
		priceLabel.text = _product.price.ToString();
		coinsLabel.text = PaymentsManager.Instance.getConfirmationInfo(_product).quantity.ToString();

		buyButton.signalOnClick.AddListener(onBuyClick);
		signalOnClose.AddListener(() => _on_done());
	}

	void onBuyClick()
	{
		if (hideStarted)
		{
			return;
		}
		PaymentRoute.Params args = new PaymentRoute.Params();
		args.product = _product;
		args.category = PaymentCategory.Promo;
		parentScene.paymentRoute.startPaymentRoute(args, (bool success) => _on_done());
		hide();
	}

	public static bool isTimeToShow()
	{
		DayOfWeek day = DateTime.Now.DayOfWeek;
		return day == DayOfWeek.Saturday || day == DayOfWeek.Sunday;
	}

	public static bool isTimeToShowPopUp()
	{
		return isTimeToShow() && TimeUtils.Now - KeyValue.readInt(STORAGE_POPUP, 0) > PopUpInterval;
	}

	static void createPopUp(GameScene parent, CallbackVoid on_done)
	{
		openPopUp<WeekendSalePopUp>(parent, "WeekendSalePopUp", (popup) =>
		{
			popup._product = PaymentsManager.Instance.getWeekendSale();
			popup._on_done = on_done;
		});
	}

	public static void showPopUp(GameScene parent, CallbackVoid on_done)
	{
		KeyValue.writeInt(STORAGE_POPUP, TimeUtils.Now);
		createPopUp(parent, on_done);
	}

	public static void showSaleIcon(ChooseLevelScene scene)
	{
		scene.saleButton.gameObject.SetActive(true);
		scene.saleButton.signalSaleClick.AddListener(() => createPopUp(scene, () => { }));
	}
}

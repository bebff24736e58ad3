using UnityEngine;

/// <summary>
/// The offer of SaleManager's active sale (the starter pack, or the special offer after it): its
/// icon on the map and its pop-up, at most once per the sale's pop-up interval. Buy pays through
/// the scene's PaymentRoute.
/// </summary>
public class StarterPackPopUp : PopUp
{
	[Header("StarterPackPopUp config")]
	public CandyLabel priceLabel;
	public CandyLabel oldPriceLabel;
	public CandyLabel discountLabel;
	public CandyLabel coinsLabel;
	public CandyLabel boostersLabel;
	public CandyButton buyButton;

	private Sale _sale;
	private CallbackVoid _on_done;

	void Start()
	{
		SaleInfo info = _sale.info;
		title = info.title;
		priceLabel.text = info.getPrice().ToString();
		oldPriceLabel.text = info.getOldPrice().ToString();
		discountLabel.text = "-" + info.getDiscountPercents() + "%";
		coinsLabel.text = info.coinsQuantity.ToString();
		boostersLabel.text = "x" + info.boosterQuantity;
		boostersLabel.gameObject.SetActive(info.mode == SaleInfo.Mode.Coins3Boosters);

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
		args.product = _sale.info.getProduct();
		args.category = PaymentCategory.Promo;
		parentScene.paymentRoute.startPaymentRoute(args, (bool success) => _on_done());
		hide();
	}

	static void createPopUp(GameScene parent, Sale sale, CallbackVoid on_done)
	{
		openPopUp<StarterPackPopUp>(parent, "StarterPackPopUp", (popup) =>
		{
			popup._sale = sale;
			popup._on_done = on_done;
		});
	}

	/// <summary>
	/// Opens the pop-up when a sale is active and its pop-up is due; true when it took on_done.
	/// </summary>
	public static bool showPopUpIfNeeded(GameScene parent, CallbackVoid on_done)
	{
		Sale sale = SaleManager.Instance.getActiveSale();
		if (sale == null || !SaleManager.Instance.isTimeToShowPopUp(sale))
		{
			return false;
		}
		SaleManager.Instance.commitSaleInfoLastPopUp(sale);
		createPopUp(parent, sale, on_done);
		return true;
	}

	/// <summary>
	/// Shows the map's sale icon, which opens the pop-up, while a sale is active.
	/// </summary>
	public static bool showStarterIconIfNeeded(ChooseLevelScene scene)
	{
		if (SaleManager.Instance.getActiveSale() == null)
		{
			return false;
		}
		scene.saleButton.gameObject.SetActive(true);
		scene.saleButton.signalSaleClick.AddListener(() => {
			Sale sale = SaleManager.Instance.getActiveSale();
			if (sale != null)
			{
				createPopUp(scene, sale, () => { });
			}
		});
		return true;
	}

	public static void hideStarterIcon(ChooseLevelScene scene)
	{
		scene.saleButton.gameObject.SetActive(false);
	}
}

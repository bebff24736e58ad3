/*
 * Fills one booster offer row from a BoosterPurchase and passes on clicks on its price button.
 * createRow must run before any click, because the click handler reads the stored purchase and
 * sends its product through signalBoosterClick.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoosterPopUpOneRow : MonoBehaviour {	
	public UI2DSprite boosterIcon;
	public CandyLabel Quantity;
	public CandyButton priceButton;
	public CandyLabel salePercentage;
	public Transform saleLabel;
	public CandyLabel offerTitle;
	public Transform offerLabel;

	/// <summary>
	/// Indexed by the booster enum value cast to int, so the list must be in the same order as that
	/// enum.
	/// </summary>
	public List<Sprite> boostersSprites = new List<Sprite>();

	[System.NonSerialized]
	public SignalBoosterPuchase signalBoosterClick = new SignalBoosterPuchase();

	private BoosterPurchase purchase_info;

	public void createRow(BoosterPurchase purchase_info) {
		this.purchase_info = purchase_info;
		Quantity.text = purchase_info.boosterQuantity.ToString();
		if (purchase_info.isPopular) {
			offerTitle.text = Translation._("Popular");
		} else {
			offerLabel.gameObject.SetActive(false);
		}
		// A discount of zero or less hides the sale badge; a discount of 15 shows "-15%".
		if (purchase_info.discount <= 0) {
			saleLabel.gameObject.SetActive(false);
		} else {
			salePercentage.text = "-" + purchase_info.discount + "%";
		}
		
		priceButton.setCoinsQuantity(purchase_info.product.coinsPrice);
		
		int boosterId = (int)purchase_info.boosterInfo.booster;
		boosterIcon.sprite2D = boostersSprites[boosterId];
		
		// Each call adds another listener, so calling createRow twice on one row makes each click
		// raise the signal twice.
		priceButton.signalOnClick.AddListener(onPriceButtonClick);
	}
	
	private void onPriceButtonClick() {
		signalBoosterClick.Invoke(purchase_info.product);
	}
}

/*
 * Fills one coin-pack row from a CoinsPurchase with the quantity, an offer badge, a sale badge, an
 * optional ulives badge and the price. Clicks on the price button send the whole purchase through
 * signalCoinsClick, so createRow must run before the button is clicked.
 */
using UnityEngine;

public class CoinsPopUpOneRow : MonoBehaviour {
	public CandyLabel coinsQuantity;
	public CandyButton priceButton;
	public CandyLabel salePercentage;
	public Transform saleLabel;
	public CandyLabel offerTitle;
	public Transform offerLabel;
	public Transform ulivesLabel;
	public CandyLabel ulivesTitle;

	[System.NonSerialized]
	public SignalCoinsPuchase signalCoinsClick = new SignalCoinsPuchase();

	private CoinsPurchase purchase_info;

	public void createRow(CoinsPurchase purchase_info) {
		this.purchase_info = purchase_info;
		coinsQuantity.text = purchase_info.coinsQuantity.ToString();
		// Only BestOffer and MostPopular keep the offer badge; any other offer value hides it.
		if (purchase_info.offer == CoinsPurchase.Offer.BestOffer) {
			offerTitle.text = Translation._("Best value");
		} else if (purchase_info.offer == CoinsPurchase.Offer.MostPopular) {
			offerTitle.text = Translation._("Popular");
		} else {
			offerLabel.gameObject.SetActive(false);
		}
		if (purchase_info.discount <= 0) {
			saleLabel.gameObject.SetActive(false);
		} else {
			salePercentage.text = "-" + purchase_info.discount + "%";
		}
		// The ulives badge is switched on or off in both cases; a value of 24 shows 24 followed by
		// the Translation._ text for "h".
		if ( purchase_info.ulives > 0 ) {
			ulivesTitle.text = purchase_info.ulives + Translation._("h");
			ulivesLabel.gameObject.SetActive(true);
		} else {
			ulivesLabel.gameObject.SetActive(false);
		}
		// Shows the product's price as button text, while the booster row sets a coin amount
		// instead.
		priceButton.buttonText = purchase_info.product.price.ToString();

		priceButton.signalOnClick.AddListener(onPriceButtonClick);
	}
	
	private void onPriceButtonClick() {
		signalCoinsClick.Invoke(purchase_info);
	}
}

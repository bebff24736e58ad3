/*
 * Describes one sale: its mode, products, timing and level limits, and a start condition. The
 * price helpers look up the product by purchaseId; the old price is the current price times
 * oldPriceCoeficient.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaleInfo {
    public enum Mode {
        Coins,
        Coins3Boosters
    }

    public Mode mode;
    public string saleId;
    public string purchaseId;
    public List<Booster> boosters;
    public int boosterQuantity;
    public int coinsQuantity;
    public string title;
    public int popUpInterval = 10800;
    public bool hideForPayingUsers = true;
    public float oldPriceCoeficient = 2f;
    public delegate bool Condition();
    public Condition startCondition;
    public int standardDuration;
    public int lastSaleInterval;
    public int lastSameSaleInterval;
    public int minUserLevel;
    public int minPopUpLevel;

    public InAppProduct getProduct() {
        return ProductId.getInAppProduct(purchaseId);
    }

    public InAppPrice getPrice() {
        var product = getProduct();
        return product.price;
    }

    public InAppPrice getOldPrice() {
        var price = getPrice();
        decimal d = (decimal)oldPriceCoeficient;
        return new InAppPrice(price.amount * d, price.currency);
    }

    /// <summary>
    /// The discount is the share of the old price saved. Example: a coefficient of 2 gives 1 - 1/2
    /// = 0.5, shown as 50 percent; a coefficient of 4 gives 75 percent.
    /// </summary>
    public float getDiscount() {
        return 1f - 1f / oldPriceCoeficient;
    }

    public int getDiscountPercents() {
        float d = getDiscount();
        return Mathf.RoundToInt(d * 100f);
    }
}

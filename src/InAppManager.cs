/*
 * Defines serializable Unity events that carry either a coins purchase or a booster product. Also
 * defines CoinsPurchase, which describes one coin pack (store product, offer badge, discount, life
 * count, coin quantity and icon) and turns it into payment confirmation details.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Events;

[System.Serializable]
public class SignalCoinsPuchase : UnityEvent<CoinsPurchase> {
}

[System.Serializable]
public class SignalBoosterPuchase : UnityEvent<InnerProduct> {
}

public class CoinsPurchase {
    public enum Image {
        CoinsExtraSmall,
        CoinsSmall,
        CoinsMedium,
        CoinsLarge,
        CoinsExtraLarge,
    }
    
    public enum Offer {
        None,
        BestOffer,
        MostPopular,            
    }
    
    public InAppProduct product;
    public Offer offer;
    public int discount;
    public bool specialLabel;
    public int ulives;
    public int coinsQuantity = 10;
    public Image purchaseIcon = CoinsPurchase.Image.CoinsSmall;
    
    /// <summary>
    /// A new object is built on every read, so a change to coinsQuantity shows up in the next
    /// confirmation. The "{added_count}" token is left unreplaced here.
    /// </summary>
    public PaymentConfirmationInfo confirmationInfo {
        get {
            return new PaymentConfirmationInfo() {
                icon = PaymentConfirmationInfo.Icon.Coins,
                quantity = coinsQuantity,
                failLabel = "+0",
                successLabel = "+{added_count} coins",
            };
        }
    }
}

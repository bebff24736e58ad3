/*
 * Shows the purchase choices for one booster and reports which one the player picked. createPopUp
 * opens the prefab and calls init with the booster before the caller's callback runs, and Start
 * then reads that booster to fill the title, the description and one row per price option. A row
 * click is forwarded through signalBoosterClick, and then the pop-up hides itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuyBoosterPopUp : PopUp
{
    [NonSerialized]
    [Header("BuyBoosterPopUp config")]
    public SignaInnerProduct signalBoosterClick = new SignaInnerProduct();

    public CandyLabel boosterDecription;
    public List<BoosterPopUpOneRow> rows = new List<BoosterPopUpOneRow>();

    Booster _booster_id;

    /// <summary>
    /// Runs inside createPopUp's open callback, before Unity calls Start, so _booster_id is set by
    /// the time Start reads it.
    /// </summary>
    void init(Booster booster_id)
    {
        _booster_id = booster_id;
    }

    void Start()
    {
        BoosterInfo boosterInfo = ProductId.getBoosterInfo(_booster_id);
        title = boosterInfo.title;
        List<BoosterPurchase> products = BoosterManager.Instance.getBoosterPrice(_booster_id);
        // The description comes from the first price entry, so getBoosterPrice must return at
        // least one item.
        boosterDecription.text = products[0].boosterInfo.description;

        // Rows are matched to products by index, so the rows list needs at least as many entries
        // as there are products.
        for (int i = 0; i < products.Count; i++)
        {
            BoosterPurchase prod = products[i];
            BoosterPopUpOneRow row = rows[i];
            row.createRow(prod);
            row.signalBoosterClick.AddListener(onButtonClick);
        }
    }

    void onButtonClick(InnerProduct product)
    {
        // Once hiding has begun, further clicks are ignored, so one pop-up cannot dispatch more
        // than one purchase.
        if (hideStarted)
        {
            return;
        }
        signalBoosterClick.Invoke(product);
        hide();
    }

    public static void createPopUp(GameScene parent, Booster booster_id, PopUp.Callback<BuyBoosterPopUp> callback)
    {
        openPopUp<BuyBoosterPopUp>(parent, "BuyBoosterPopUp", (popup) =>
        {
            popup.init(booster_id);
            callback(popup);
        });
    }
}

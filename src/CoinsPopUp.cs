/*
 * Lists the coin packs from PaymentsManager and reports the one the player picks. Start fills one
 * row per pack and listens to each row, and a click is forwarded through signalCoinsClick before
 * the pop-up hides.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MarchingBytes;

public class CoinsPopUp : PopUp
{

    [NonSerialized]
    [Header("CoinsPopUp config")]
    public SignalCoinsPuchase signalCoinsClick = new SignalCoinsPuchase();

    public List<CoinsPopUpOneRow> rows = new List<CoinsPopUpOneRow>();

    void Start()
    {
        title = Translation._("Buy Coins");
        List<CoinsPurchase> packs = PaymentsManager.Instance.getCoinsList();

        // Packs are paired with rows by index, so the rows list must have at least as many entries
        // as getCoinsList returns.
        for (int i = 0; i < packs.Count; i++)
        {
            CoinsPurchase prod = packs[i];
            CoinsPopUpOneRow row = rows[i];
            row.createRow(prod);
            row.signalCoinsClick.AddListener(onButtonClick);
        }
    }

    void onButtonClick(CoinsPurchase coins_info)
    {
        signalCoinsClick.Invoke(coins_info);
        hide();
    }


    public static void createPopUp(GameScene parent, PopUp.Callback<CoinsPopUp> callback)
    {
        // The caller's callback goes straight to openPopUp, with no init step between opening and
        // Start.
        openPopUp<CoinsPopUp>(parent, "CoinsPopUp", callback);
    }
}

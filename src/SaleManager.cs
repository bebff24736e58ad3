/*
 * Decides which timed sale is running, starts a new one when the rules allow it, and stores the
 * state in KeyValue so it survives restarts. init must be called before use: it builds the sale
 * definitions in priority order and reloads the stored active sale. Each getActiveSale call first
 * ends an expired sale, or one the player can no longer get, and then starts the first definition
 * whose checks pass. Those checks are minimum level, paying user, start condition, time since any
 * sale ended and time since the same sale ended. Times are integers from TimeUtils.Now, measured
 * in the same units as the second-based intervals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SaleManager
{
    const string Storage_LastSaleId = "sm.last_sale_id";
    const string Storage_LastSaleEndTime = "sm.last_sale_end";
    const string Storage_LastSalePrefix = "sm.last_sale.";

    List<SaleInfo> avaliableSales;
    Sale active_sale;

    public const string SaleId_StarterPack = "StarterPack";
    public const string SaleId_Discount90 = "Discount90";

    /// <summary>
    /// End time of the most recent sale; it stays set after the sale finishes, which is what makes
    /// the lastSaleInterval check work.
    /// </summary>
    int last_sale_end = 0;

    //*********************************************************************
    //*                        Initialization
    //*********************************************************************
    static SaleManager instance;
    public static SaleManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SaleManager();
            } 
            return instance;
        }
    }

    public SaleManager()
    {
    }

    /// <summary>
    /// List order is the priority order, because getSaleInfoToStart takes the first definition that
    /// passes, so StarterPack wins whenever both qualify.
    /// </summary>
    public void init()
    {
        avaliableSales = new List<SaleInfo>();
        SaleInfo starter_pack_sale = new SaleInfo
        {
            mode = SaleInfo.Mode.Coins3Boosters,       
            saleId = SaleId_StarterPack,
            popUpInterval = 3 * 3600,
            purchaseId = ProductId.InApp_StarterPack,
            hideForPayingUsers = true,
            boosters = new List<Booster>{ Booster.Bomb, Booster.Start_BombStripe, Booster.Start_Super },
            boosterQuantity = 3,
            coinsQuantity = PriceList.StarterPack_Coins,
            oldPriceCoeficient = 2.0017f,
            title = Translation._("Starter Pack"),
            startCondition = NewUserCondition(5 * 24 * 3600),
            lastSameSaleInterval = 3 * 24 * 3600,
            minUserLevel = 8,
            minPopUpLevel = 22,
            standardDuration = 3 * 24 * 3600
        };
        avaliableSales.Add(starter_pack_sale);

        SaleInfo discount90_sale = new SaleInfo
        {
            mode = SaleInfo.Mode.Coins,       
            saleId = SaleId_Discount90,
            popUpInterval = 45 * 60,
            purchaseId = ProductId.InApp_PromoSale,
            hideForPayingUsers = true,
            boosters = null,
            boosterQuantity = 0,
            coinsQuantity = 110,
            oldPriceCoeficient = 10.09f,
            title = Translation._("Special Offer"),
            startCondition = Always(),
            lastSaleInterval = 2 * 24 * 3600,
            lastSameSaleInterval = 70 * 3600,
            minUserLevel = 22,
            minPopUpLevel = 22,
            standardDuration = 1 * 3600
        };
        avaliableSales.Add(discount90_sale);

        // The stored sale is reloaded without checking expiry; getActiveSale handles that on its
        // next call.
        active_sale = readActiveSale();
    }

    /// <summary>
    /// Goes through getActiveSale, so a simple query can also start a new sale as a side effect.
    /// </summary>
    public bool isSaleActive(string id)
    {
        Sale sale = getActiveSale();
        if (sale != null && sale.info.saleId == id)
        {
            return true;
        }
        return false;
    }

    SaleInfo getSaleInfoById(string id)
    {
        SaleInfo sale_info = null;
        foreach (SaleInfo info in avaliableSales)
        {
            if (info.saleId == id)
            {
                sale_info = info;
                break;
            }
        }
        return sale_info;
    }

    /// <summary>
    /// Returns null when no end time is stored or when the stored id matches no definition, but it
    /// records the end time in either case.
    /// </summary>
    Sale readActiveSale()
    {
        string sale_info_id = KeyValue.readString(Storage_LastSaleId, string.Empty);
        int sale_end = KeyValue.readInt(Storage_LastSaleEndTime, 0);

        last_sale_end = sale_end;
        if (sale_end == 0) return null;

        SaleInfo sale_info = getSaleInfoById(sale_info_id);
        if (sale_info == null) return null;

        return new Sale{ info = sale_info, endTime = sale_end };
    }

    void writeActiveSale(Sale sale)
    {
        KeyValue.writeString(Storage_LastSaleId, sale.info.saleId);
        KeyValue.writeInt(Storage_LastSaleEndTime, sale.endTime);
    }

    /// <summary>
    /// The difference is taken as an absolute value, so a creation time in the future also counts.
    /// With seconds = 5 * 24 * 3600 = 432000, a player created 1000 units ago passes, and a
    /// creation time of 0 always fails.
    /// </summary>
    static SaleInfo.Condition NewUserCondition(int seconds)
    {
        return () =>
        {
            int cr_time = Api.Instance.currentPlayer.createdLocal;
            if (cr_time == 0)
            {
                return false;
            }
            int now = TimeUtils.Now;
            int diff = Math.Abs(now - cr_time);
            if (diff <= seconds)
            {
                return true;
            }
            return false;
        };
    }

    static SaleInfo.Condition Always()
    {
        return () =>
        {
            return true;
        };
    }

    /// <summary>
    /// Both defined sales set hideForPayingUsers, so a single payment in the history ends them and
    /// prevents them from starting again.
    /// </summary>
    bool canContinueSale(SaleInfo info)
    {
        Player player = Api.Instance.currentPlayer;
        if (info.hideForPayingUsers && player.paymentHistory.Count > 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Checks run from cheapest to most specific. For example, Discount90 with lastSaleInterval
    /// 172800, a last sale end of 100000 and now at 200000 gives since = 100000, which is less than
    /// 172800, so it does not start.
    /// </summary>
    bool canStartSale(SaleInfo info)
    {
        if (info.minUserLevel > 0)
        {
            if (LevelManager.Instance.playerNextLevel < info.minUserLevel)
            {
                return false;
            }
        }

        if (!canContinueSale(info))
        {
            return false;
        }
        //start condition
        if (!info.startCondition())
        {
           return false;
        }

        //last sale interval
        if (info.lastSaleInterval > 0)
        {
            int since = getTimeSinceAnyLastSale();
            if (since < info.lastSaleInterval)
            {
                return false;
            }
        }

        //timeout same interval
        if (info.lastSameSaleInterval > 0)
        {            
            int since = getTimeSinceLastSale(info);
            if (since < info.lastSameSaleInterval)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Only the id is cleared and the end time is kept, so after a restart readActiveSale finds no
    /// matching sale while last_sale_end still holds the time.
    /// </summary>
    void finishActiveSale()
    {
        KeyValue.writeString(Storage_LastSaleId, string.Empty);
        active_sale = null;
    }

    void finishActiveSaleIfNeeded()
    {
        if (active_sale != null)
        {
            if (TimeUtils.Now > active_sale.endTime)
            {
                finishActiveSale();           
            }
            else if (!canContinueSale(active_sale.info))
            {
                finishActiveSale();     
            }
        }
    }

    SaleInfo getSaleInfoToStart()
    {
        SaleInfo sale_info = null;
        foreach (SaleInfo info in avaliableSales)
        {
            if (canStartSale(info))
            {
                sale_info = info;
                break;
            }
        }
        return sale_info;
    }

    /// <summary>
    /// The per-sale end key is set to the planned end, so while the sale runs, getTimeSinceLastSale
    /// for it is negative.
    /// </summary>
    void startNewSale(SaleInfo info)
    {
        int start_time = TimeUtils.Now;
        int end_time = start_time + info.standardDuration;

        Sale new_active_sale = new Sale();
        new_active_sale.endTime = end_time;
        new_active_sale.info = info;
        writeActiveSale(new_active_sale);

        active_sale = new_active_sale;
        last_sale_end = end_time;
        commitSaleInfoLastTime(info, end_time);
    }

    /// <summary>
    /// Expiry is handled before the start attempt, so a sale that just ended can be replaced in the
    /// same call if another definition passes.
    /// </summary>
    public Sale getActiveSale()
    {
        finishActiveSaleIfNeeded();
        if (active_sale == null)
        {
            SaleInfo info = getSaleInfoToStart();
            if (info != null)
            {
                startNewSale(info);
            }
        }

        return active_sale;
    }

    //*********************************************************************
    //*                        Start conditions
    //*********************************************************************

    public int getTimeSinceAnyLastSale()
    {
        return returnTimeDiff(last_sale_end);
    }

    /// <summary>
    /// A stored value of 0 gives the full current time, so keys that were never written always pass
    /// the interval checks.
    /// </summary>
    private int returnTimeDiff(int past_time)
    {
        return TimeUtils.Now - past_time;
    }

    public int getTimeSinceLastSale(SaleInfo info)
    {
        return returnTimeDiff(KeyValue.readInt(Storage_LastSalePrefix + info.saleId + ".end", 0));
    }

    private int getTimeSinceLastPopUp(SaleInfo info)
    {

        return returnTimeDiff(KeyValue.readInt(Storage_LastSalePrefix + info.saleId + ".popup", 0));
    }

    void commitSaleInfoLastTime(SaleInfo info, int last_time)
    {
        KeyValue.writeInt(Storage_LastSalePrefix + info.saleId + ".end", last_time);
    }

    public void commitSaleInfoLastPopUp(Sale sale)
    {
        KeyValue.writeInt(
            Storage_LastSalePrefix + sale.info.saleId + ".popup", 
            TimeUtils.Now);
    }

    /// <summary>
    /// The level gate applies only after the interval has passed, and a minPopUpLevel of 0 turns it
    /// off.
    /// </summary>
    public bool isTimeToShowPopUp(Sale sale)
    {
        bool popup_interval_expired = getTimeSinceLastPopUp(sale.info) > sale.info.popUpInterval;
        if (popup_interval_expired && sale.info.minPopUpLevel != 0)
        {
            return LevelManager.Instance.playerNextLevel >= sale.info.minPopUpLevel;
        }
        return popup_interval_expired;
    }

    /// <summary>
    /// Drops the singleton; the next Instance access creates an empty manager, which needs init
    /// again.
    /// </summary>
    public static void relogin()
    {
        instance = null;
    }

}

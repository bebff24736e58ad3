/*
 * Offers ways to get lives: asking friends, refilling with coins, or watching a rewarded video.
 * createPopUp works out the mode from LifeManager and RewardedAds, and setMode then sets the title
 * and selects the matching layout. Start hooks every button in the three button lists and shows
 * the refill price on each refill button. Every click is ignored once hiding has started;
 * otherwise it raises its signal, or calls the refill hook, and then hides the pop-up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// With this attribute Unity also runs the script's callbacks in the editor, so Awake and Start run
/// there too.
/// </summary>
[ExecuteInEditMode]
public class LivesPopUp : PopUp
{
    [NonSerialized]
    public SignalVoid signalAskLivesClick = new SignalVoid();

    [NonSerialized]
    public SignalVoid signalRefillLivesClick = new SignalVoid();

    [NonSerialized]
    public SignalVoid signalShowRewardedClick = new SignalVoid();

    [Header("LivesPopUp config")]
    public List<CandyButton> askFriendsButtons;
    public List<CandyButton> refillButtons;
    public List<CandyButton> rewardButtons;

    public Layout layoutModes;

    [Header("Tutorial")]
    public GameObject tutorialRefill;
    /// <summary>
    /// When set, a refill click calls this hook instead of raising signalRefillLivesClick.
    /// </summary>
    public CallbackVoid hookRefillLives;

    [Serializable]
    public class Layout : MultipleLayouts<Mode>
    {
    }

    public override void Awake()
    {
        // Set before base.Awake so that the base setup already sees fading disabled.
        popUpHolder.forceFadeIn = false;
        base.Awake();
    }

    void Start()
    {
        foreach (CandyButton ask in askFriendsButtons)
        {
            ask.signalOnClick.AddListener(onAskFriendsClick);
        }

        foreach (CandyButton refill in refillButtons)
        {
            // All refill buttons show the coin price of the same refill product.
            InnerProduct product = LifeManager.Instance.refillLivesProduct;
            refill.setCoinsQuantity(product.coinsPrice);
            refill.signalOnClick.AddListener(onRefillClick);
        }

        foreach (CandyButton reward in rewardButtons)
        {
            reward.signalOnClick.AddListener(onRewardedClick);
        }
    }

    void onAskFriendsClick()
    {
        if (!hideStarted)
        {
            signalAskLivesClick.Invoke();
            hide();
        }
    }

    void onRefillClick()
    {
        if (!hideStarted)
        {           
            if (hookRefillLives != null)
            {
                hookRefillLives();
            }
            else
            {
                signalRefillLivesClick.Invoke();
            }

            hide();
        }
    }

    void onRewardedClick()
    {
        if (!hideStarted)
        {
            signalShowRewardedClick.Invoke();
            hide();
        }
    }

    /// <summary>
    /// Both NotFull modes use the default title, and the layout assignment chooses which group of
    /// buttons is visible.
    /// </summary>
    void setMode(Mode mode)
    {

        switch(mode)
        {
            case Mode.Full:
                {
                    title = Translation._("Get more lives");
                    break;
                }
            case Mode.Unlimited:
                {
                    title = Translation._("Lives");
                    break;
                }
            default:
                {
                    title = Translation._("Get more lives");
                    break;
                }
        }

        layoutModes.layout = mode;
    }

    public enum Mode
    {
        Full,
        Unlimited,
        NotFullVideo,
        NotFullNoVideo
    }

    /// <summary>
    /// Checked in priority order: unlimited lives first, then full lives, and only when neither
    /// applies does rewarded-ad availability decide between the two NotFull modes.
    /// </summary>
    static Mode getCurrentMode()
    {
        LifeManager lifes = LifeManager.Instance;

        if (lifes.isUnlimitedLives())
        {
            return Mode.Unlimited;
        }
        else if (lifes.isFullLife())
        {
            return Mode.Full;
        }
        else
        {
           if (RewardedAds.Instance.canShow())
            {
                return Mode.NotFullVideo;
            }
            else 
            {
                return Mode.NotFullNoVideo;
            }
        }
    }

    public static void createPopUp(GameScene parent, PopUp.Callback<LivesPopUp> callback)
    {
        openPopUp<LivesPopUp>(parent, "LivesPopUp", (popup) =>
        {
            // The mode is computed once when the pop-up opens and is not updated while it stays
            // open.
            popup.setMode(getCurrentMode());
            callback(popup);
        });
    }
}

/*
 * Offers extra moves after a failed level. createPopUp opens the "LoseLevelPopUp" prefab, and init
 * starts a countdown on the title and writes how much of the aim is left. init then shows one of
 * the plain, discounted or unlimited-lives play buttons, or a close button when no extra moves are
 * offered. Clicks raise signalOnUseMoves or signalOnWatchVideo, or start hiding, at most once
 * until restart is called; the popup does not hide itself on those signals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoseLevelPopUp : PopUp
{
    [Header("LoseLevelPopUp config")]
    public GGButton closePopUpButton;
    public CandyButton buttonPlayOnUnlimitedLives;
    public CandyButton buttonPlayOn;
    public CandyButton buttonPlayOnWithDiscount;
    public CandyButton buttonClose;
    public CandyButton buttonWatchVideo;

    public CandyLabel uLivesLabel;

    public Transform transformButtonPlayUnlimitedLives;
    public Transform transformButtonPlay;
    public Transform transformButtonPlayDiscount;
    public Transform transformButtonClose;

    public CandyLabel mainTitle;
    public CandyLabel mainDescription;
    public Transform specialOffer;
    public Transform lastLifeSticker;

    /// <summary>
    /// Shared guard for the close, play-on and video clicks; the first of them wins until restart
    /// clears it.
    /// </summary>
    private bool signal_emited = false;

    [System.NonSerialized]
    public SignalVoid signalOnUseMoves = new SignalVoid();

    [System.NonSerialized]
    public SignalVoid signalOnWatchVideo = new SignalVoid();


    #region animation

    /// <summary>
    /// Counts the title down from 15 to 0, one second per step. After one more second it replaces
    /// the number with "So close!", about 16 seconds in all.
    /// </summary>
    IEnumerator changeTime()
    {
        for (int i = 0; i <= 15; i++)
        {
            mainTitle.text = (15 - i).ToString();
            yield return new WaitForSeconds(1);
        }
        mainTitle.text = Translation._("So close!");
    }

    #endregion

    #region Create

    /// <summary>
    /// noAdditionalMoves swaps the play buttons for a close button. discount picks the discounted
    /// variant, and watchVideo shows the video button.
    /// </summary>
    public class Params
    {
        public LevelInfo level;
        public GameStatus game_status;
        public InnerProduct moves_product;
        public Discount discount;
        public bool noAdditionalMoves;
        public bool watchVideo;
    }

    private Params _params;

    private void init(Params args)
    {
        _params = args;
        bool no_additional = _params.noAdditionalMoves;

        StartCoroutine(changeTime());

        if (_params.discount != null)
        {
            specialOffer.gameObject.SetActive(true);
        } else
        {
            specialOffer.gameObject.SetActive(false);
        }

        if (closePopUpButton != null)
        {
            closePopUpButton.signalOnClick.AddListener(onCloseClick);
        }

        string description = string.Empty;
        AimPart aim_part = _params.game_status.getTotalAimLeft();
        int remain_aim = aim_part.remaining;
        AimInfo aim_info = aim_part.aimInfo;

        // More than 10 left uses loseTextSome, which has no count. Otherwise {count} is filled: 4
        // remaining gives count 4, and exactly 10 still uses the count text.
        if (remain_aim > 10)
        {
            description = Translation._(aim_info.loseTextSome);
        }
        else
        {
            description = Translation._(aim_info.loseTextCount, new Dictionary<string, string>() {
                {"count", remain_aim.ToString()}
            });
        }
        mainDescription.text = description;

        // by default
        transformButtonClose.gameObject.SetActive(false);
        transformButtonPlayUnlimitedLives.gameObject.SetActive(false);
        lastLifeSticker.gameObject.SetActive(false);

        // Discounts are ignored when no additional moves are offered; that case shows the close
        // button instead of a play button.
        if (_params.discount != null && !no_additional)
        {
            // A LastLifeDiscount shows the unlimited-lives button, priced at
            // moves_product.coinsPrice, with a "1h" label and the last-life sticker. Any other
            // discount shows the discount button, whose price is not set here.
            if (_params.discount.type == AdditionalMovesDiscount.LastLifeDiscount)
            {
                transformButtonPlayUnlimitedLives.gameObject.SetActive(true);
                transformButtonPlay.gameObject.SetActive(false);
                transformButtonPlayDiscount.gameObject.SetActive(false);
                buttonPlayOnUnlimitedLives.setCoinsQuantity(_params.moves_product.coinsPrice);

                string aim = "{hours}h";
                string time_stamp = Translation._(aim, new Dictionary<string, string>() {
                {"hours", "1"}
                });

                uLivesLabel.text = time_stamp;
                lastLifeSticker.gameObject.SetActive(true);
            } else
            {
                transformButtonPlay.gameObject.SetActive(false);
                transformButtonPlayDiscount.gameObject.SetActive(true);
            }
            
        }
        else if (!no_additional)
        {
            transformButtonPlay.gameObject.SetActive(true);
            transformButtonPlayDiscount.gameObject.SetActive(false);
            buttonPlayOn.setCoinsQuantity(_params.moves_product.coinsPrice);
        } else
        {
            transformButtonPlay.gameObject.SetActive(false);
            transformButtonPlayDiscount.gameObject.SetActive(false);
            transformButtonClose.gameObject.SetActive(true);
        }

        if (!no_additional)
        {
            // All three play variants share one handler, so whichever one is visible raises
            // signalOnUseMoves.
            buttonPlayOn.signalOnClick.AddListener(onPlayOnClick);
            buttonPlayOnWithDiscount.signalOnClick.AddListener(onPlayOnClick);
            buttonPlayOnUnlimitedLives.signalOnClick.AddListener(onPlayOnClick);
        } else
        {
            buttonClose.signalOnClick.AddListener(onCloseClick);
        }

        if (_params.watchVideo)
        {
            buttonWatchVideo.gameObject.SetActive(true);
            buttonWatchVideo.signalOnClick.AddListener(onWatchVideoClick);
        }
        else
        {
            buttonWatchVideo.gameObject.SetActive(false);
        }
    }

    #endregion

    #region Callbacks

    /// <summary>
    /// Unlike the play and video handlers, this also checks hideStarted, and it calls hideInitiated
    /// instead of raising a signal.
    /// </summary>
    private void onCloseClick()
    {
        if (!signal_emited && !hideStarted)
        {
            signal_emited = true;
            hideInitiated();
        }
    }

    private void onPlayOnClick()
    {
        if (!signal_emited)
        {
            signal_emited = true;
            signalOnUseMoves.Invoke();
        }
    }

    private void onWatchVideoClick()
    {
        if (!signal_emited)
        {
            signal_emited = true;
            signalOnWatchVideo.Invoke();
        }
    }

    /// <summary>
    /// Clears the guard so the next click is handled again; the countdown and the button layout are
    /// not reset.
    /// </summary>
    public void restart()
    {
        signal_emited = false;
    }

    #endregion

    public static void createPopUp(GameScene parent,
                                Params args,
                                Callback<LoseLevelPopUp> callback)
    {
        openPopUp<LoseLevelPopUp>(parent, "LoseLevelPopUp", (popup) =>
        {
            popup.init(args);
            callback(popup);
        });
    }
}

/*
 * Shows a star-box dialog and runs the flow of opening the box. openForBox is the entry point and
 * opens the popup through the private createPopUp. With enough stars, the button raises
 * signalOnOpen, which hides the popup and asks LevelBoxManager to open the box. The box is then
 * marked opened and sharing of the coin prize starts, or a no-internet dialog restarts the whole
 * flow. Without enough stars the button only hides the popup, and the text shows how many stars
 * are missing.
 */
using UnityEngine;

public class NotEnoughBoxStarsPopUp : PopUp
{
    [Header("NotEnoughBoxStarsPopUp config")]
    public CandyLabel decription;
    public CandyLabel decriptionBig;
    public Transform transformDecription;
    public Transform transformDecriptionBig;

    public CandyButton okButton;
    public ParallaxBox parallaxBox;
    public Transform checkBox;

    private ParallaxBox box;

    /// <summary>
    /// Raised only by the button in the enough-stars case; openForBox subscribes the box-opening
    /// request to it.
    /// </summary>
    public SignalVoid signalOnOpen = new SignalVoid();

    private int collection_id = 1;
    private int box_stars_mode = 1;

    private delegate void CallbackBonusGift(BonusGift gift);

    #region Callbacks

    private void onOkClick()
    {
        if (hideStarted)
        {
            return;
        }

        hide();
    }

    private void onOpenClick()
    {
        signalOnOpen.Invoke();
    }

    #endregion

    #region Create

    /// <summary>
    /// The int box_stars_mode is cast to LevelBoxStars for every LevelBoxManager call. The star
    /// test decides the checkmark, the button's action and text, and which of the two description
    /// labels is visible.
    /// </summary>
    private void init(int collection_id, int box_stars_mode)
    {
        title = Translation._("Closed Box");

        this.collection_id = collection_id;
        this.box_stars_mode = box_stars_mode;

        bool enough_stars = LevelBoxManager.Instance.isEnoughStarsByMode(this.collection_id, (LevelBoxStars)this.box_stars_mode);
        if (enough_stars)
        {
            checkBox.gameObject.SetActive(true);
        } else
        {
            checkBox.gameObject.SetActive(false);
        }

        parallaxBox.init(this.collection_id, this.box_stars_mode, false);

        int curr_stars = LevelManager.Instance.getCollectionCurrStars(this.collection_id);
        int needed_stars = LevelBoxManager.Instance.getStarQuantityByMode((LevelBoxStars)this.box_stars_mode);
        // Example: 30 stars needed for this mode and 22 collected in the collection give
        // left_stars 8, shown as " x8" after the text.
        int left_stars = needed_stars - curr_stars;

        string text = string.Empty;
        if (enough_stars)
        {
            text = Translation._("The box is ready to be opened. Open the box now!");
        } else
        {
            text = Translation._("To open this box with a surprise you should collect stars");
            text += (" x" + left_stars.ToString());
        }


        if (enough_stars)
        {
            okButton.buttonText = Translation._("Uncover now!");
            okButton.signalOnClick.AddListener(onOpenClick);
            decription.text = text;
            transformDecriptionBig.gameObject.SetActive(false);
            transformDecription.gameObject.SetActive(true);
        } else
        {
            okButton.signalOnClick.AddListener(onOkClick);
            decriptionBig.text = text;
            transformDecriptionBig.gameObject.SetActive(true);
            transformDecription.gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// Private, so callers go through openForBox, which wires the signals.
    /// </summary>
    private static void createPopUp(GameScene parent,
                                int collection_id,
                                int box_stars_mode,
                                Callback<NotEnoughBoxStarsPopUp> callback)
    {
        openPopUp<NotEnoughBoxStarsPopUp>(parent, "NotEnoughBoxStarsPopUp", (popup) =>
        {
            popup.init(collection_id, box_stars_mode);
            callback(popup);

        });
    }

    public static void openForBox(GameScene parent,
                                int collection_id,
                                int box_stars_mode,
                                ParallaxBox box,
                                CallbackVoid callback)
    {
        // Assigned in the createPopUp callback. claimPrize and openBox read it later, so they rely
        // on that callback having run before signalOnOpen fires.
        NotEnoughBoxStarsPopUp not_enough_popup = null;

        CallbackBonusGift claimPrize = (BonusGift gift) =>
        {
            if (box != null)
            {
                box.makeOpened(box_stars_mode);
            }

            // Example: a gift of 50 gives the translated word for coins followed by " x50" as the
            // share text.
            string prize = Translation._("coins") + " x" + gift.quantity.ToString();

            ShareRoute.ShareFunction share_function = (CallbackSuccess share_callback) => {
                ShareManager.Instance.shareWinPrize(prize, share_callback);
            };

            not_enough_popup.hide();
            // callback is passed to ShareRoute as its completion callback, in addition to being
            // hooked to signalOnClose below.
            ShareRoute.startShare(parent, share_function, callback);
        };

        var showNoInternet = new CallbackVoid(() =>
        {
            // no internet
            NoInternetPopUp.createWithCancel(parent,
                () =>
                {
                    // Retrying starts the whole flow again with the same arguments, creating a new
                    // popup rather than reusing the hidden one.
                    openForBox(parent,
                                collection_id,
                                box_stars_mode,
                                box,
                                callback);
                }, null);
        });

        var openBox = new CallbackVoid(() =>
        {
            // The popup is hidden before the request, and the loading indicator covers the wait;
            // the indicator is hidden again in both outcomes.
            not_enough_popup.hide();
            parent.loading.show();
            LevelBoxManager.Instance.openBox(collection_id,
                                            (LevelBoxStars)box_stars_mode,
                                            (bool success, BonusGift gift) =>
            {
                parent.loading.hide();
                if (!success)
                {
                    // no internet

                    showNoInternet();
                }
                else
                {
                    // get prize

                    claimPrize(gift);
                }
                return;
            });
        });

        createPopUp(parent,
                    collection_id,
                    box_stars_mode,
                    (NotEnoughBoxStarsPopUp popup) =>
                    {
                        popup.signalOnOpen.AddListener(() =>
                        {
                            openBox();
                        });

                        // A null callback skips the close hook.
                        if (callback != null)
                        {
                            popup.signalOnClose.AddListener(() =>
                            {
                                callback();
                            });
                        }

                        not_enough_popup = popup;
                    });
    }

    #endregion
}

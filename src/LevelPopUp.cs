/*
 * Drives the level dialog shown before play, after a win or a loss, and on quitting. createPopUp
 * opens the "LevelPopUp" prefab and calls init, which sets the title; initDesign then picks the
 * layout, star sprites, starting boosters, goal board, friend list and the button for the mode.
 * Starting boosters chosen in the panel are bought through useSelectedBoosters before
 * signalPlayClick or signalRetryClick fires, and the owner then reads selectedBoosters. The goal
 * board switches between the level goal and the active booster's description, and fills any null
 * field from default_goal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class LevelPopUp : PopUp
{
    #region Config

    public StartingBoosterPanel startingBoosterPanel;
    [Header("LevelPopUp Common config")]
    public List<Sprite> starsSprites = new List<Sprite>();
    public Transform transformStartingBooster;
    public Transform tutorialArrow;

    public ScoreFriendsList scoreFriendList;

    /// <summary>
    /// Layout keys for layoutModes; initDesign maps every LevelEndType except None onto one of
    /// these.
    /// </summary>
    public enum Mode
    {
        OpenLevel,
        LoseLevel,
        WinLevel,
        Quit
    }

    // Open Level

    [Header("Mode OpenLevel config")]
    public UI2DSprite star1;
    public UI2DSprite star2;
    public UI2DSprite star3;
    public UI2DSprite openAimIcon;
    public CandyLabel openAimTitle;
    public CandyLabel openAimDescription;
    public CandyButton playButton;

    // Lose Level

    [Header("Mode LoseLevel config")]
    public UI2DSprite loseLevelAimIcon;
    public CandyLabel loseModeTitle;
    public CandyLabel loseModeDescription;
    public CandyButton loseRetryButton;

    //Win Level

    [Header("Mode WinLevel config")]
    public UI2DSprite winStar1;
    public UI2DSprite winStar2;
    public UI2DSprite winStar3;
    public CandyLabel winModeTitle;
    public CandyLabel winModeDescription;
    public CandyButton nextButton;

    // Quit
    [Header("Mode Quit config")]
    public CandyButton quitRetryButton;
    public Transform transformQuitAimIcon;
    public UI2DSprite quitLevelAimIcon;
    public CandyLabel quitModeMainTitle;
    public CandyLabel quitModeTitle;
    public CandyLabel quitModeDescription;

    #endregion

    [System.NonSerialized]
    public SignalVoid signalPlayClick = new SignalVoid();

    [System.NonSerialized]
    public SignalVoid signalRetryClick = new SignalVoid();

    [System.NonSerialized]
    public SignalVoid signalNextClick = new SignalVoid();

    [System.NonSerialized]
    public SignalVoid signalInviteFriends = new SignalVoid();

    private List<Booster> selected_boosters = new List<Booster>();
    /// <summary>
    /// Set by the first Next click so that a second click cannot start another share.
    /// </summary>
    private bool share_done = false;
    /// <summary>
    /// True while useMultipleBoosters is pending; Play and Retry clicks are ignored until the reply
    /// arrives.
    /// </summary>
    private bool _block_pop_up = false;
    /// <summary>
    /// Makes Play and Retry fire their signal at most once per popup.
    /// </summary>
    private bool _callback_called = false;

    public LevelAimIcon aimIcon;
    public Layout layoutModes;
    /// <summary>
    /// The mode's own goal text, computed once in initGoalBoardDesign. setGoalDescription fills
    /// null fields from it, and the Quit layout compares against it.
    /// </summary>
    private DescriptionInfo default_goal;

    #region Create

    /// <summary>
    /// Caller-supplied configuration. mode selects the layout and which button is wired; level
    /// supplies the id, the tasks and the friend list.
    /// </summary>
    public class Params
    {
        public LevelInfo level;
        public LevelEndType mode;

        public bool showTutorialArrow;
        public bool tutorialMode;
    }

    private Params _params;

    private void init(Params args)
    {
        _params = args;

        // Tutorial popups force a fade-in on the holder.
        if (_params.tutorialMode)
        {
            popUpHolder.forceFadeIn = true;
        }

        int level_id = _params.level.levelId;

        bool isHardLevel = LevelManager.Instance.isHardLevel(level_id);

        // Example: level 12 flagged as hard gets "Hard Level {level_number}" with 12 filled in;
        // otherwise the title is "Level 12".
        if (isHardLevel)
        {
            title = Translation._("Hard Level {level_number}", new Dictionary<string, string>() {
                {"level_number", level_id.ToString()}
            });
        } else
        {
            title = Translation._("Level {level_number}", new Dictionary<string, string>() {
                {"level_number", level_id.ToString()}
            });
        }

        initDesign();
    }

    private void initDesign()
    {
        // Each LevelEndType except None selects a layout. None, the tutorial case, leaves
        // layoutModes unchanged, sets no stars and wires no button, and the booster panel is
        // hidden by the else branch further down.
        if (_params.mode == LevelEndType.OpenLevel)
        {
            layoutModes.layout = LevelPopUp.Mode.OpenLevel;
        }
        else if (_params.mode == LevelEndType.WinLevel)
        {
            layoutModes.layout = LevelPopUp.Mode.WinLevel;
        } else if (_params.mode == LevelEndType.LoseLevel)
        {
            layoutModes.layout = LevelPopUp.Mode.LoseLevel;
        } else if (_params.mode == LevelEndType.Quit)
        {
            layoutModes.layout = LevelPopUp.Mode.Quit;
        }
        else if (_params.mode == LevelEndType.None)
        {
            // tutorial level
        }

        // Stars come from saved progress, not from this run. Sprite index 0 marks an unearned slot
        // and index 1 an earned one, filled left to right. With 2 stars the first two slots get
        // index 1 and the third gets index 0; any count from 3 up shows three. A negative count
        // leaves the sprites as the prefab set them.
        int current_stars = LevelManager.Instance.getLevelStars(_params.level.levelId);

        if (_params.mode == LevelEndType.OpenLevel)
        {

            if (current_stars == 0)
            {
                star1.sprite2D = starsSprites[0];
                star2.sprite2D = starsSprites[0];
                star3.sprite2D = starsSprites[0];
            }
            else if (current_stars == 1)
            {
                star1.sprite2D = starsSprites[1];
                star2.sprite2D = starsSprites[0];
                star3.sprite2D = starsSprites[0];
            }
            else if (current_stars == 2)
            {
                star1.sprite2D = starsSprites[1];
                star2.sprite2D = starsSprites[1];
                star3.sprite2D = starsSprites[0];
            }
            else if (current_stars >= 3)
            {
                star1.sprite2D = starsSprites[1];
                star2.sprite2D = starsSprites[1];
                star3.sprite2D = starsSprites[1];
            }
        }
        else if (_params.mode == LevelEndType.WinLevel)
        {
            if (current_stars == 0)
            {
                winStar1.sprite2D = starsSprites[0];
                winStar2.sprite2D = starsSprites[0];
                winStar3.sprite2D = starsSprites[0];
            }
            else if (current_stars == 1)
            {
                winStar1.sprite2D = starsSprites[1];
                winStar2.sprite2D = starsSprites[0];
                winStar3.sprite2D = starsSprites[0];
            }
            else if (current_stars == 2)
            {
                winStar1.sprite2D = starsSprites[1];
                winStar2.sprite2D = starsSprites[1];
                winStar3.sprite2D = starsSprites[0];
            }
            else if (current_stars >= 3)
            {
                winStar1.sprite2D = starsSprites[1];
                winStar2.sprite2D = starsSprites[1];
                winStar3.sprite2D = starsSprites[1];
            }
        }

        if (_params.mode == LevelEndType.WinLevel)
        {
            transformStartingBooster.gameObject.SetActive(false);
        }

        // Only these three modes offer starting boosters; WinLevel and None hide the panel.
        if (_params.mode == LevelEndType.OpenLevel || _params.mode == LevelEndType.LoseLevel || _params.mode == LevelEndType.Quit)
        {
            initStartBoosters();
        } else
        {
            transformStartingBooster.gameObject.SetActive(false);
        }

        initGoalBoardDesign(_params.mode);
        initFriendListDesign();

        // Different mods config
        if (_params.mode == LevelEndType.OpenLevel)
        {
            // Exactly one action button is wired per mode. Play and Retry share the booster
            // purchase path, and Next goes through sharing.
            playButton.signalOnClick.AddListener(onPlayClick);
        }
        else if (_params.mode == LevelEndType.LoseLevel)
        {
            loseRetryButton.signalOnClick.AddListener(onRetryClick);
        } else if (_params.mode == LevelEndType.Quit)
        {
            quitRetryButton.signalOnClick.AddListener(onRetryClick);
        }
        else if (_params.mode == LevelEndType.WinLevel)
        {
            nextButton.signalOnClick.AddListener(onNextClick);
        }

        if (_params.showTutorialArrow)
        {
            tutorialArrow.gameObject.SetActive(true);
        } else
        {
            tutorialArrow.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Caches the mode's goal text as default_goal, then shows it by passing an empty
    /// DescriptionInfo. setGoalDescription replaces that object's null fields with the cached ones.
    /// </summary>
    private void initGoalBoardDesign(LevelEndType type)
    {
        default_goal = getGoalDescription();

        setGoalDescription(new DescriptionInfo(), LevelAimIcon.getIcon(_params.level.tasks));
    }

    string getNormalizedNumber(int number)
    {
        return LevelManager.formatScore(number);
    }

    private class DescriptionInfo
    {
        public string title;
        public string description;
    }

    /// <summary>
    /// Builds the text for the mode. OpenLevel uses the level's general aim description, and
    /// WinLevel shows the player's stored score formatted by LevelManager.formatScore. LoseLevel
    /// and Quit use fixed lines with an empty title, and None returns two empty strings.
    /// </summary>
    private DescriptionInfo getGoalDescription()
    {
        string title = string.Empty;
        string description = string.Empty;

        if (_params.mode == LevelEndType.OpenLevel)
        {
            title = Translation._("Goal");
            AimPart aim_part = _params.level.tasks.getGeneralAimInfo();
            description = Translation._(aim_part.aimInfo.description);
        }
        else if (_params.mode == LevelEndType.LoseLevel)
        {
           
            description = Translation._("You will get it next time!");
        }
        else if (_params.mode == LevelEndType.WinLevel)
        {
            title = Translation._("Score");
            description = getNormalizedNumber(LevelManager.Instance.getPlayerScore(Api.Instance.currentPlayer, _params.level.levelId));
        } else if (_params.mode == LevelEndType.Quit)
        {
            description = Translation._("You pressed the quit button");
        }


        DescriptionInfo descr = new DescriptionInfo();
        descr.title = title;
        descr.description = description;
        return descr;
    }

    /// <summary>
    /// Only null triggers the fallback, not an empty string, so a booster whose title is "" shows a
    /// blank title rather than the goal title. The passed object is changed in place before it is
    /// displayed.
    /// </summary>
    private void setGoalDescription(DescriptionInfo description, Sprite sp)
    {
        if (description.title == null)
        {
            description.title = default_goal.title;
        }

        if (description.description == null)
        {
            description.description = default_goal.description;
        }

        updateGoalDescription(description, sp);
    }

    /// <summary>
    /// All three icons are set whatever the mode; updateGoalDescription then fills only the active
    /// mode's labels.
    /// </summary>
    private void setGoalIcon(Sprite sp)
    {
        openAimIcon.sprite2D = sp;
        loseLevelAimIcon.sprite2D = sp;
        quitLevelAimIcon.sprite2D = sp;
    }


    private void updateGoalDescription(DescriptionInfo description, Sprite sp)
    {
        setGoalIcon(sp);
        if (_params.mode == LevelEndType.OpenLevel)
        {
            openAimTitle.text = description.title;
            openAimDescription.text = description.description;
        }
        else if (_params.mode == LevelEndType.LoseLevel)
        {
            loseModeTitle.text = description.title;
            loseModeDescription.text = description.description;
            
        } else if (_params.mode == LevelEndType.Quit)
        {
            // String equality compares text, so the Quit layout treats the default text as "no
            // booster selected": it shows that text as the main title and hides the icon. Once a
            // booster's description is shown, the title and description labels are filled and the
            // icon comes back.
            if (description.description == default_goal.description)
            {
                quitModeMainTitle.text = default_goal.description;
                quitModeTitle.text = string.Empty;
                quitModeDescription.text = string.Empty;
                transformQuitAimIcon.gameObject.SetActive(false);
            } else
            {
                quitModeTitle.text = description.title;
                quitModeDescription.text = description.description;
                quitModeMainTitle.text = string.Empty;
                transformQuitAimIcon.gameObject.SetActive(true);
            }

        }
        else if (_params.mode == LevelEndType.WinLevel)
        {
            winModeTitle.text = description.title;
            winModeDescription.text = description.description;

           
        }
    }

    /// <summary>
    /// Builds the friends scroll list for this level and gives its scroll view a depth one above
    /// myDepth. An invite click raises signalInviteFriends and hides the popup.
    /// </summary>
    private void initFriendListDesign()
    {
        scoreFriendList.createScrollFriendList(_params.level.levelId);
        scoreFriendList.scrollView.depth = (myDepth + 1);
        scoreFriendList.signalInviteFriendsClick.AddListener(onInviteFriendsClick);
    }

    /// <summary>
    /// Fills the panel with BoosterManager's starting boosters and subscribes to its buy, activate
    /// and deactivate events. These events update the goal board or run the buy route.
    /// </summary>
    private void initStartBoosters()
    {
        List<Booster> starting_boosters = BoosterManager.Instance.getStartingBoosters();
        startingBoosterPanel.createStartingBoosterPanel(starting_boosters);
        startingBoosterPanel.signalBuyBooster.AddListener(onBuyBooster);
        startingBoosterPanel.signalBoosterActivated.AddListener(onBoosterActivated);
        startingBoosterPanel.signalBoosterDeactivated.AddListener(onBoosterDeactivated);
    }

    #endregion

    #region Callbacks

    /// <summary>
    /// Ignored while a booster request is pending, after a signal was already sent, or once hiding
    /// has begun. The boosters are resolved first, and the retry signal and hide happen in the
    /// callback. That callback may run later, or not at all if the purchase fails.
    /// </summary>
    private void onRetryClick()
    {
        if (_block_pop_up || _callback_called || hideStarted)
        {
            return;
        }

        useSelectedBoosters((List<Booster> boosters) =>
        {
            selected_boosters = boosters;
            if (!_callback_called)
            {
                _callback_called = true;
                signalRetryClick.Invoke();
                hide();
            }
        });
    }

    private void shareWin(CallbackSuccess callback)
    {
        ShareManager.Instance.shareWinLevel(_params.level, callback);
    }

    /// <summary>
    /// The popup hides right away. signalNextClick is raised by ShareRoute's completion callback,
    /// so it can arrive after the popup is gone.
    /// </summary>
    private void onNextClick()
    {
        if (share_done || hideStarted)
        {
            return;
        }
        share_done = true;

        ShareRoute.startShare(parentScene, shareWin, () =>
        {
            signalNextClick.Invoke();
        });

        hide();
    }



    private void onInviteFriendsClick()
    {
        if (hideStarted)
        {
            return;
        }
        signalInviteFriends.Invoke();
        //(Better to hide after the button is clicked)
        hide();
    }

    /// <summary>
    /// The null checks let this run when the scene or its loading indicator is absent.
    /// </summary>
    private void hideLoading()
    {
        if (parentScene != null && parentScene.loading != null)
            parentScene.loading.hide();
    }

    private delegate void CallbackUsedBoosters(List<Booster> boosters);

    //we call callback() when loading continuous (request), either when player clicked play button(request)
    private void useSelectedBoosters(CallbackUsedBoosters callback)
    {
        // Calls callback with the boosters to start with, or never calls it when the purchase
        // fails. No selection gives an empty list and clears the active boosters. When LifeManager
        // refuses a start, an empty list is passed without touching the active boosters. Otherwise
        // the selection is spent through useMultipleBoosters and becomes the active set on
        // success. WinLevel always yields an empty list.
        if (_params.mode != LevelEndType.WinLevel)
        {
            //receiving booster for request
            List<Booster> boosters = startingBoosterPanel.getSelectedBoosters();
            if (boosters.Count == 0)
            {
                BoosterManager.Instance.setActiveBoosters(new List<Booster>());
                callback(boosters);
                return;
            }


            if (!LifeManager.Instance.canStartLevel())
            {
                callback(new List<Booster>());
                return;
            }

            parentScene.loading.show();
            // Blocks further Play and Retry clicks until the reply arrives. The reply clears the
            // flag first, so the popup is usable again even after a failure.
            _block_pop_up = true;
            BoosterManager.Instance.useMultipleBoosters(boosters, (bool success, bool network_error) =>
            {
                _block_pop_up = false;
                // A reply that arrives after hiding began is dropped: both hideLoading and
                // callback are skipped.
                if (hideStarted)
                {
                    return;
                }

                hideLoading();
                // On failure callback is not called, so the popup stays open. A network error
                // shows NoInternetPopUp, whose callback unchecks the boosters; any other error
                // unchecks them directly.
                if (!success)
                {
                    // show error
                    if (network_error)
                    {
                        showBoosterNetworkError();
                    }
                    else
                    {
                        uncheckAllBoosters();
                    }
                }
                else
                {
                    // use selected boosters
                    BoosterManager.Instance.setActiveBoosters(boosters);
                    callback(boosters);
                }
            });
        } else
        {
            callback(new List<Booster>());
        }
    }

    private void onPlayClick()
    {
        if (_block_pop_up || _callback_called || hideStarted)
        {
            return;
        }

        useSelectedBoosters((List<Booster> boosters) =>
        {
            selected_boosters = boosters;
            if (!_callback_called)
            {
                _callback_called = true;
                signalPlayClick.Invoke();
                hide();
            }
        });


    }

    /// <summary>
    /// The panel reports the booster as an int, which is cast back to Booster. Its title and
    /// description replace the goal text, with default_goal used where either is null, and its
    /// button icon replaces the aim icon.
    /// </summary>
    private void onBoosterActivated(int booster_id)
    {
        // highlight goal
        Booster booster = (Booster)booster_id;
        BoosterInfo booster_info = BoosterManager.Instance.getBoosterDescription(booster);
        DescriptionInfo description = new DescriptionInfo();
        description.title = booster_info.title;
        description.description = booster_info.description;
        BoosterButton boosterButton = startingBoosterPanel.getBoosterButton(booster);
        setGoalDescription(description, boosterButton.getIcon());
    }

    /// <summary>
    /// Runs the scene's buy-booster route. After a successful purchase the booster is passed to the
    /// panel's onBoosterClick, as if the player had clicked it.
    /// </summary>
    private void onBuyBooster(int booster_id)
    {
        Booster booster_item = (Booster)booster_id;

        parentScene.buyBoosterRoute.startBuyBoosterRoute(booster_item,
        (bool success) =>
        {
            if (success)
            {
                startingBoosterPanel.onBoosterClick(booster_item);
            }
        });
    }

    /// <summary>
    /// Restores the level goal: the empty DescriptionInfo makes setGoalDescription use
    /// default_goal, and the icon comes from the level's tasks again.
    /// </summary>
    private void onBoosterDeactivated(int id)
    {
        setGoalDescription(new DescriptionInfo(), LevelAimIcon.getIcon(_params.level.tasks));

    }

    private void showBoosterNetworkError()
    {
        NoInternetPopUp.createWithCancel(parentScene, () =>
        {
            uncheckAllBoosters();
        }, null);
    }

    /// <summary>
    /// Quit mode leaves the panel's selection as it is.
    /// </summary>
    private void uncheckAllBoosters()
    {
        if (_params.mode != LevelEndType.Quit)
        {
            startingBoosterPanel.uncheckAll();
        }
    }

    #endregion

    public static void createPopUp(GameScene parent,
                                Params args,
                                Callback<LevelPopUp> callback)
    {
        // init runs before the caller's callback, so the caller can subscribe to the signals of a
        // fully configured popup.
        openPopUp<LevelPopUp>(parent, "LevelPopUp", (popup) =>
        {
            popup.init(args);
            callback(popup);
        });
    }

    /// <summary>
    /// Serializable so that Unity can store the per-mode layout setup on this component.
    /// </summary>
    [System.Serializable]
    public class Layout : MultipleLayouts<Mode> { }

    /// <summary>
    /// Boosters from the last resolved Play or Retry. The list is empty when none were chosen, when
    /// no level start was allowed, or in WinLevel.
    /// </summary>
    public List<Booster> selectedBoosters
    {
        get { return selected_boosters; }
    }

    void Start()
    {

    }
}

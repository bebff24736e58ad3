/*
 * Drives the level-selection map. A static openScene loads the scene asynchronously, then calls
 * init, which stores the Params and connects the parallax map's level, cup, box and in-progress
 * clicks to popups. Start sets the panel depths, hooks up the top buttons and runs the launch
 * mini-routes in order. When those routes finish, showLaunchPopUps reads _params to open the next
 * level's popup or the lives popup. Opening a level checks lives first, and the popup's play
 * button spends a life before LevelScene opens with the chosen boosters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChooseLevelScene : GameScene
{
    public AudioClip Sound_Background;

    [Header("TopPanel")]
    public GGButton livesButton;
    public GGButton coinsButton;
    public CrossPromoButton crossPromoButton;
    public SaleButton saleButton;
    public GGButton inviteFriendButton;
    public TaskIcon taskIcon;

    [Header("Parallax")]
    public ParallaxBackground parallaxBackground;

    public UIPanel UIZone;
    public UIPanel RightPanelZone;
    public RightPanel rightPanel;

    [Header("Tutorial")]
    public GameObject levelTutorialCircle;

    public GameObject prefabDialogOverlay;

    [NonSerialized] public Params _params = null;

    /// <summary>
    /// Launch mini-routes that showOnLaunch hands to MiniRouteRunner in this order. The list is
    /// static, so every instance of the scene shares it.
    /// </summary>
    private static List<MiniRoute> Launch_Routes_Order = new List<MiniRoute>()
    {
        CheckIn.miniRoute,
        DialogsRoute.miniRoute,
        TaskPopUpRoute.miniRoute,
        ProcessPendingPaymentsRoute.miniRoute,
        FreeULivesRoute.miniRoute,
        LikeMiniRoute.miniRoute,
        RateMiniRoute.miniRoute,
        ReferralFriend.miniRoute,
        ChooseLevelTutorials.miniRoute,
        DailyBonusRoute.miniRoute,
        PushMiniRoute.miniRoute,
        CrossPromoRoute.miniRoute,
        SalesRoute.miniRoute,
        InviteFriends.miniRoute
    };

    public CallbackVoid hookNewGameClick;

    /// <summary>
    /// Static, so it outlives a single scene instance. It becomes true when the launch routes first
    /// complete, and every later showOnLaunch then passes freshStart as false.
    /// </summary>
    private static bool _route_done = false;

    public class Params
    {
        public Collection collection;
        public bool showLifePopUp;
        public bool showNextLevel;
        public int nextLevelId;
    }

    private void inviteFriendsClick()
    {
        InviteFriends.showInviteFriends(this, () => { });
    }

    private void likeClick()
    {
        LikeMiniRoute.startLikeRoute(this, () => { });
    }

    private void init(Params args)
    {
        _params = args;
        initParallax();
    }

    private void initParallax()
    {
        parallaxBackground.init(_params.collection);
        parallaxBackground.signalOnLevelClick.AddListener(onLevelClick);
        parallaxBackground.signalCupClicked.AddListener(onCupClick);
        parallaxBackground.callbackBoxClick = onLevelBoxClick;
        parallaxBackground.signalOnCollectionInProgressClick.AddListener(onCollectionInProgressClick);
    }

    /// <summary>
    /// The next-level popup takes priority over the lives popup when both flags are set. With
    /// neither flag set, nothing opens.
    /// </summary>
    private void showLaunchPopUps()
    {
        if (_params.showNextLevel)
        {
            openNextLevelPopUp();
        }
        else if (_params.showLifePopUp)
        {
            onLivesClick();
        }
    }

    private void openNextLevelPopUp()
    {
        int level_id = _params.nextLevelId;
        int collection_id = LevelManager.Instance.getLevelCollectionId(level_id);
        // A collection id of 0 leads to the in-progress popup instead of a level.
        if (collection_id == 0)
        {
            onCollectionInProgressClick();
            return;
        }

        // When the level lies in another collection, that collection is opened by id after a 0.1 s
        // wait, without these Params. For example, a level in collection 3 while collection 2 is
        // shown opens collection 3.
        if (collection_id != _params.collection.id)
        {
            EachSecond.waitSeconds(0.1f,
                () => { LevelManager.Instance.openCollectionById(collection_id); });
        }
        else
        {
            onLevelClick(level_id);
        }
    }

    void onCollectionInProgressClick()
    {
        InWorkPopUp.create(this, showPromoIfHas);
    }

    void showPromoIfHas()
    {
        CrossPromoRoute.showPromo(this, () => { });
    }

    public void Start()
    {
        // Stacks the panels above this scene's depth: parallax map at +1, UI at +2, right panel at
        // +3 and its scroll view at +4, so each draws over the one before it.
        parallaxBackground.panel.depth = myDepth + 1;
        UIZone.depth = myDepth + 2;
        RightPanelZone.depth = myDepth + 3;
        rightPanel.ScrollViewZone.depth = myDepth + 4;

        rightPanel.settingsPanel.signalLogOut.AddListener(socialLogOut);
        livesButton.signalOnClick.AddListener(onLivesClick);
        coinsButton.signalOnClick.AddListener(onCoinsClick);
        inviteFriendButton.gameObject.SetActive(false);
        // The launch routes start here. Their completion callback dereferences _params, so init
        // must have set it by then.
        showOnLaunch();
        initSaleButton();

        TaskPopUp.showTaskIcon(this);
        CrossPromoRoute.showPromoButton(this, crossPromoButton);
        
        SoundManager.playBackgroundMusic(Sound_Background);
    }
    
    private void socialLogOut()
    {
        SocialLoginRoute.logOut(this, success =>
        {
            Debug.Log("Log out result="+success);
        });
    }

    void initSaleButton()
    {
        // If the starter-pack icon is shown, it takes the slot and the check stops. Otherwise the
        // weekend sale icon shows when it is time, and if it is not, the starter icon is hidden.
        if (StarterPackPopUp.showStarterIconIfNeeded(this))
        {
            return;
        }

        if (WeekendSalePopUp.isTimeToShow())
        {
            WeekendSalePopUp.showSaleIcon(this);
        }
        else
        {
            StarterPackPopUp.hideStarterIcon(this);
        }
    }

    private void onLivesClick()
    {
        livesRoute.startShowLifePopUpRoute(success => { });
    }

    private void onCupClick(int collection_id)
    {
        FriendScore score = LevelManager.Instance.getCollectionWinFriend(collection_id);
        string country = _params.collection.country;
        CupFriendPopUp.createPopUp(this, score, country, popup => { });
    }

    /// <summary>
    /// Returns true once the popup is requested. Returns false when no level matches level_id, or
    /// when lives do not allow starting; in that case the lives popup route opens instead.
    /// </summary>
    public bool openLevelPopUp(int level_id, LevelPopUp.Params args = null,
                               PopUp.Callback<LevelPopUp> callback = null)
    {
        if (LifeManager.Instance.canStartLevel())
        {
            if (args == null)
            {
                args = new LevelPopUp.Params();
            }

            args.level = LevelManager.Instance.getLevelById(level_id);
            args.mode = LevelEndType.OpenLevel;
            // The tutorial arrow shows while the player's next level is 5 or lower: 3 gives true,
            // 6 gives false.
            args.showTutorialArrow = LevelManager.Instance.playerNextLevel <= 5;

            if (args.level == null)
            {
                Debug.LogError("No level");
                return false;
            }


            LevelPopUp.createPopUp(this, args, popup =>
            {
                // The lambda reads popup.selectedBoosters at click time, so boosters picked after
                // the popup opens are still passed on.
                popup.signalPlayClick.AddListener(() => { onPopUpPlayClick(args.level, popup.selectedBoosters); });
                popup.signalInviteFriends.AddListener(inviteFriendsClick);
                
                if (callback != null)
                {
                    callback(popup);
                }
            });
            return true;
        }

        onLivesClick();
        return false;
    }

    private void onLevelClick(int level_id)
    {
        openLevelPopUp(level_id);
    }

    private void onLevelBoxClick(int collection_id, int box_stars_mode, ParallaxBox box)
    {
        NotEnoughBoxStarsPopUp.openForBox(this, collection_id, box_stars_mode, box, () => { });
    }

    private void onPopUpPlayClick(LevelInfo level, List<Booster> boosters)
    {
        // A life is spent first. LevelScene opens only if that succeeds; a failure leaves the map
        // as it is.
        livesRoute.startUseLifeRoute(success =>
        {
            if (success)
            {
                LevelScene.openScene(new LevelScene.Params()
                {
                    level = level,
                    startingBoosters = boosters
                });
            }
        });
    }

    void onCoinsClick()
    {
        openCoinsPopUp();
    }

    void openCoinsPopUp(CallbackSuccess callback = null)
    {
        if (callback == null)
        {
            callback = success => { };
        }

        buyCoinsRoute.startBuyCoinsRoute(PaymentCategory.None, callback);
    }

    void showOnLaunch()
    {
        var parms = new MiniRouteParams();
        parms.freshStart = !_route_done;

        MiniRouteRunner.startMiniRoute(this, parms, Launch_Routes_Order, () =>
        {
            _route_done = true;
            showLaunchPopUps();
        });
    }

    void Update()
    {
        // Unity also raises Escape for the Android back button. Here it sends the game to the
        // background rather than closing the scene.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            IsPackageInstalled.moveGameToBackground();
        }
    }

    public static void openScene(Collection collection, Callback<ChooseLevelScene> callback = null)
    {
        openScene(new Params()
        {
            collection = collection
        }, callback);
    }

    public static void openScene(Params args, Callback<ChooseLevelScene> callback = null)
    {
        // init runs in the load callback before the optional caller callback, so the caller
        // receives a scene that already holds its Params and parallax wiring.
        openSceneAsync<ChooseLevelScene>("ChooseLevelScene", scene =>
        {
            scene.init(args);
            if (callback != null)
            {
                callback(scene);
            }
        });
    }
}

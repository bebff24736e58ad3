/*
 * Shows the outcome of a finished level over that level's background. openScene loads the scene
 * and calls init, which stores the Params, sets the background and music, then picks the first
 * popup. A won level for which BeatFriendPopUp says it is time opens the beat-friend popup, and
 * its close, share and invite actions all lead back to the level popup; otherwise the level popup
 * opens directly. From the level popup, retry spends a life and reopens the level, close returns
 * to the collection's map, and next opens the following level on the map.
 */
using System.Collections.Generic;
using UnityEngine;

public class EndLevelScene : GameScene
{
    public UI2DSprite spriteBackground;
    public AudioClip Sound_Background;
    LevelInfo level_info = null;
    LevelEndType level_end_type = LevelEndType.OpenLevel;
    /// <summary>
    /// Set when the level popup is created. Retry reads its selected boosters, so it relies on the
    /// popup having been created.
    /// </summary>
    LevelPopUp level_popup;

    public class Params
    {
        public LevelInfo level;
        public LevelEndType endType;
        public int score;
    }

    EndLevelScene.Params _params;

    void init(Params args)
    {
        _params = args;
        level_info = args.level;
        level_end_type = args.endType;
        initBackground();
        SoundManager.playBackgroundMusic(Sound_Background);
        createGUI();
    }

    void createGUI()
    {
        if (level_end_type == LevelEndType.WinLevel && BeatFriendPopUp.isTimeToShowPopUp(level_info))
        {
            openBeatFriendPopUp();
        }
        else
        {
            openLevelPopUp();
        }
    }

    private void openBeatFriendPopUp()
    {
        BeatFriendPopUp.BeatInfo info = BeatFriendPopUp.getBeatInfo(level_info);
        // Without beat info there is nothing to show, so it falls back to the level popup.
        if (info != null)
        {
            BeatFriendPopUp.createPopUp(this, info, popup =>
            {
                popup.signalCloseClick.AddListener(onBeatCloseClick);
                popup.signalShareClick.AddListener(onShareBeatClick);
                popup.signalInviteFriends.AddListener(onInviteFriendsClick);
            });
        }
        else
        {
            openLevelPopUp();
        }
    }

    private void openLevelPopUp()
    {
        LevelPopUp.Params args = new LevelPopUp.Params();
        args.level = level_info;
        args.mode = level_end_type;

        LevelPopUp.createPopUp(this, args, level_popup =>
        {
            level_popup.signalRetryClick.AddListener(onPopUpRetryClick);
            level_popup.signalOnClose.AddListener(onPopUpCloseClick);
            level_popup.signalNextClick.AddListener(onPopUpNextClick);
            level_popup.signalInviteFriends.AddListener(onInviteFriendsClick);

            // The lambda parameter shadows this field, hence the this. prefix.
            this.level_popup = level_popup;
        });
    }

    private void onInviteFriendsClick()
    {
        InviteFriends.showInviteFriends(this, () => { openLevelPopUp(); });
    }

    private void onBeatCloseClick()
    {
        openLevelPopUp();
    }

    private void onShareBeatClick()
    {
        openLevelPopUp();
    }

    void initBackground()
    {
        // The texture is looked up by the level's background key in its collection's resources.
        spriteBackground.sprite2D = _params.level.collection.levelResources.getTexture(_params.level.background);
    }

    private void onPopUpRetryClick()
    {
        openDirectLevel(_params.level, level_popup.selectedBoosters);
    }

    private void onPopUpCloseClick()
    {
        LevelManager.Instance.openCollectionById(level_info.collection.id);
    }

    private void onPopUpNextClick()
    {
        int new_level_id = LevelManager.Instance.getNextLevelId(_params.level);
        openLevelOnMap(new_level_id);
    }

    private void openDirectLevel(LevelInfo level, List<Booster> boosters)
    {
        // With no life to spend, the active collection's map opens with showLifePopUp set, so the
        // map offers lives once its launch routes finish.
        if (LifeManager.Instance.useLife())
        {
            LevelScene.openScene(new LevelScene.Params()
            {
                level = level,
                startingBoosters = boosters,
            });
        }
        else
        {
            ChooseLevelScene.Params parms = new ChooseLevelScene.Params();
            parms.showLifePopUp = true;
            LevelManager.Instance.openActiveCollection(parms);
        }
    }

    void openLevelOnMap(int level_id)
    {
        ChooseLevelScene.Params parms = new ChooseLevelScene.Params();
        parms.showNextLevel = true;
        parms.nextLevelId = level_id;
        var collection_id = LevelManager.Instance.getLevelCollectionId(level_id);
        // Both branches pass showNextLevel so the map opens that level's popup. The player's
        // current next level goes through the active collection; any other level goes through its
        // own collection's id.
        if (level_id == LevelManager.Instance.playerNextLevel)
        {
            LevelManager.Instance.openActiveCollection(parms);
        }
        else
        {
            LevelManager.Instance.openCollectionById(collection_id, parms);
        }
    }

    public static void openScene(Params args)
    {
        openSceneAsync<EndLevelScene>("EndLevelScene", scene => { scene.init(args); });
    }
}

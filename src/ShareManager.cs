/*
 * Holds share settings and builds the share data for a won level, a beaten friend or a claimed
 * prize. Each share method fills a SocialShare.Share with an image address, a refId tag and a
 * translated title, and then passes it to performShare together with the caller's callback. A
 * lazily created singleton keeps the checkbox state, and relogin discards it.
 */
using System.Collections.Generic;

public class ShareManager
{
    bool is_active_checkbox;
    int disabled_until;

    Dictionary<string, List<string>> ShareCustomImages;
    const string ShareLevelBaseUrl = "screens/";

    private static ShareManager instance;
    public static ShareManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ShareManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// When the constructor finds the game offline, the checkbox starts disabled.
    /// </summary>
    private ShareManager()
    {
        is_active_checkbox = true;
        ShareCustomImages = new Dictionary<string, List<string>>{
            {
                "ClaimPrize", new List<string>{
                    "share-bonus.png",
                    "share-boosters.png",
                    "share-coins.png"
                }
            }
        };


        if (ApiOnline.isOnline == false)
        {
            disableCheckbox();
        }
    }

    public bool isActiveCheckBox()
    {
        return false;
    }

    public void changeCheckBox()
    {
    }

    public void disableCheckbox()
    {
        is_active_checkbox = false;
    }

    /// <summary>
    /// realtimeSinceStartup counts seconds since the app started, and the cast drops the fraction,
    /// so the stored value is on that clock and not on wall time.
    /// </summary>
    public void disableCheckboxTemporary(int time_seconds)
    {
        disabled_until = (int)UnityEngine.Time.realtimeSinceStartup + time_seconds;
    }

    public void makeActiveCheckBox()
    {
        is_active_checkbox = true;
    }

    void getRandomDescription(SocialShare.Share share)
    {
        string key = string.Empty;
        string desc = null;
       
        desc = Translation._("Explore the world with the circus. Can you rescue the animals in different countries?");

        share.refId += key;
        share.description = desc;
    }

    void performShare(SocialShare.Share share, CallbackSuccess callback)
    {
        if (callback != null) callback(true);
    }

    /// <summary>
    /// The dictionary indexer throws for an id that is not configured; only "ClaimPrize" exists,
    /// and one of its three images is chosen at random.
    /// </summary>
    string getCustomImage(string id)
    {
        List<string> list = ShareCustomImages[id];
        return "https://cdn.example/m3/game/web/res/Share/" + URandom.getArrayRandomElement(list);
    }

    /// <summary>
    /// The image name is the level id plus ".jpg", placed under the ShareLevelBaseUrl folder.
    /// </summary>
    string getLevelImage(string id)
    {
        return "https://cdn.example/m3/game/web/res/Share/" + ShareLevelBaseUrl + id + ".jpg";
    }


    public void shareWinLevel(LevelInfo level, CallbackSuccess callback)
    {
        string level_id = level.levelId.ToString();
        SocialShare.Share share = new SocialShare.Share();
        share.image = getLevelImage(level_id);
        share.refId = "win";
        // The {level_id} placeholder is filled by Translation through the dictionary, after the
        // text has been translated.
        share.title = Translation._("I have just won Level {level_id}! What about you?", new Dictionary<string, string>{
            {"level_id", level_id}
        });
        performShare(share, callback);
    }

    public void shareBeatFriend(LevelInfo level, PlayerShort friend, CallbackSuccess callback)
    {
        string level_id = level.levelId.ToString();
        SocialShare.Share share = new SocialShare.Share();
        share.image = getLevelImage(level_id);
        share.refId = "beat";
        share.title = Translation._("I have set the new highscore on Level {level_id}! I am better than {name}!", new Dictionary<string, string>{
            {"level_id", level_id},
            {"name", friend.name}
        });
        performShare(share, callback);
    }


    public void shareWinPrize(string prize, CallbackSuccess callback)
    {
        SocialShare.Share share = new SocialShare.Share();
        share.image = getCustomImage("ClaimPrize");
       
        share.refId = "prize";
        // The prize text is appended after translation, so it is shown exactly as passed in.
        share.title = Translation._("I have received the gift!") + " " + prize + "!";
       
        performShare(share, callback);
    }

    /// <summary>
    /// Drops the singleton, so the next access rebuilds it and checks the online state again.
    /// </summary>
    public static void relogin()
    {
        instance = null;
    }
}

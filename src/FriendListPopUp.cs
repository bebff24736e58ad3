/*
 * Lets the player pick friends and then invite them, ask them for lives or send them lives,
 * depending on the mode. createPopUp calls init with the mode, and init picks the matching friend
 * list from FriendsManager, sets the title and button icon and text, fills the picker and hooks
 * the buttons. On confirm, the selected friends' ids go to RequestsManager for the life modes, and
 * signalOnInviteFinished fires when that request answers, or at once in invite mode or when nobody
 * is selected. The pop-up hides right after confirm, so the finished signal can arrive after
 * hiding.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class FriendListPopUp : PopUp
{
    [NonSerialized]
    public SignalVoid signalOnInviteFinished = new SignalVoid();

    [Header("FriendListPopUp config")]
    public UIPanel scrollViewPanel;
    public CandyButton friendButton;
    public GGButton selectAllButton;
    public List<Sprite> buttonSprites = new List<Sprite>();
    public UIToggle selectAllCheckBox;
    public UILabel searchPlaceholder;
    public UIInput searchInput;
    /// <summary>
    /// Set on the first confirm so that a second click cannot send a second request.
    /// </summary>
    private bool invite_sent = false;
    public FriendsPicker friends_picker;

    /// <summary>
    /// Assigned in init, so performDefaultAction and the mode checks depend on init having run.
    /// </summary>
    private Params _params;

    public class Params
    {
        public Mode mode;
    }

    private List<SocialFriend> friends = new List<SocialFriend>();

    void Start ()
    {
        scrollViewPanel.depth = myDepth + 1;
    }


    public void onSearch()
    {
        friends_picker.filterFriends(searchInput.value);
    }

    public void initFriends()
    {
        friends_picker.initFriends(friends);
    }

    /// <summary>
    /// In the two life modes, the callback runs once RequestsManager answers, whatever the success
    /// flag is. Any other mode calls it immediately without a request.
    /// </summary>
    void performDefaultAction(List<string> ids, CallbackVoid callback)
    {
        if (_params.mode == Mode.AskLives)
        {
            RequestsManager.Instance.askForLives(ids, (bool success) =>
            {
                callback();
            });
        }
        else if (_params.mode == Mode.SendLives)
        {
            RequestsManager.Instance.sendLives(ids, (bool success) =>
            {
                callback();
            });
        }
        else
        {
            callback();
        }
    }

    public enum Mode
    {
        InviteFriends,
        AskLives,
        SendLives
    }

    void onButtonClick()
    {
        if (hideStarted || invite_sent)
        {
            return;
        }

        invite_sent = true;

        // The finish callback is built before the branch, so both the request path and the
        // empty-selection path raise the same signal.
        CallbackVoid finish = createInviteFinish();

        List<SocialFriend> list = friends_picker.getSelectedFriends();
        if (list.Count > 0)
        {
            performDefaultAction(getFriendsIds(list), finish);
        }
        else
        {
            finish();
        }
        hide();
    }


    /// <summary>
    /// The title starts as the invite text and is replaced in the life modes. Sprite indexes 0, 1
    /// and 2 are used, so buttonSprites needs at least three entries.
    /// </summary>
    void init(Params args)
    {
        _params = args;

        title = Translation._("Invite friends");

        if (_params.mode == Mode.AskLives)
        {
            title = Translation._("Ask for Lives");
            friends = FriendsManager.Instance.askLivesFriends;
            friendButton.rightIconPlace.sprite2D = buttonSprites[1];
            friendButton.buttonText = Translation._("Ask Friends");
        }
        else if (_params.mode == Mode.SendLives)
        {
            title = Translation._("Send Lives");
            friends = FriendsManager.Instance.sendLivesFriend;
            friendButton.rightIconPlace.sprite2D = buttonSprites[2];
            friendButton.buttonText = Translation._("Send Lives");
        }
        else
        {
           friends = FriendsManager.Instance.invitableFriends;
           friendButton.rightIconPlace.sprite2D = buttonSprites[0];
           friendButton.buttonText = Translation._("Send");
        }

        // Has to run after friends is assigned by the mode branch above, because initFriends
        // passes that list to the picker.
        initFriends();
        friends_picker.signalSelectAllChanged.AddListener(onSelectAllChanged);
       
        selectAllButton.signalOnClick.AddListener(selectAll);
        friendButton.signalOnClick.AddListener(onButtonClick);

        searchPlaceholder.text = Translation._("Search a friend");
    }

    CallbackVoid createInviteFinish()
    {
        return () =>
        {
            signalOnInviteFinished.Invoke();
        };
    }

    List<string> getFriendsIds(List<SocialFriend> friends)
    {
        List<string> ids = new List<string>();
        foreach (SocialFriend friend in friends)
        {
            ids.Add(friend.id);
        }
        return ids;
    }

    void selectAll()
    {
        friends_picker.selectAll(false);
    }

    /// <summary>
    /// The select-all checkbox is shown as checked whenever at least one friend is selected, not
    /// only when all of them are.
    /// </summary>
    public void onSelectAllChanged(int checked_count)
    {
        if (checked_count > 0)
        {
            selectAllCheckBox.value = true;
        }
        else
        {
            selectAllCheckBox.value = false;
        }
    }

    public static void createPopUp(GameScene parent, Params args, PopUp.Callback<FriendListPopUp> callback)
    {
        openPopUp<FriendListPopUp>(parent, "FriendListPopUp", (popup) =>
        {
            popup.init(args);
            callback(popup);
        });
    }
}

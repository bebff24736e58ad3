/*
 * Shows which friend holds the top score for a city. createPopUp opens the prefab named
 * "CupFriendPopUp", calls init with the winning FriendScore and the city title, and then hands the
 * popup to the caller. Start later reads that stored state to build the translated title and a
 * message that changes when the winner is the local player. The OK button only hides the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CupFriendPopUp : PopUp
{
    public CandyLabel decription;
    public GGButton okButton;
    public WebSprite friendPhotoSprite;

    [System.NonSerialized]
    [Header("CupFriendPopUp config")]
    public SignaInnerProduct signalBoosterClick = new SignaInnerProduct();

    private string city_title = string.Empty;
    private FriendScore winner_friend;

    #region Create

    /// <summary>
    /// Only stores its inputs and points the photo sprite at the winner's photo URL. The text is
    /// built in Start from these fields, so init has to run before Start.
    /// </summary>
    private void init(FriendScore winner_friend, string city_title)
    {
        this.winner_friend = winner_friend;
        this.city_title = city_title;
        friendPhotoSprite.spriteUrl = winner_friend.player.photo;
    }

    #endregion

    #region Init

    private void Start()
    {
        title = Translation._(city_title);

        okButton.signalOnClick.AddListener(onOkClick);

        string description = string.Empty;
        string cit_name = Translation._(city_title);
        // is_me picks the self-congratulating text, which fills only {city}. Otherwise the
        // friend's name fills {name} as well.
        if (winner_friend.is_me)
        {
            string aim = "You are the champion in the city {city}. You have collected more stars than your friends.";
            description = Translation._(aim, new Dictionary<string, string>() {
                {"city", cit_name}
            });
        }
        else
        {
            //Output friend name
            string aim = "{name} is the champion in the city {city}. Collect more stars to become the champion!";
            description = Translation._(aim, new Dictionary<string, string>() {
                {"name", winner_friend.player.name},
                {"city", cit_name}
            });
        }
        decription.text = description;

    }

    #endregion

    #region Callbacks



    private void onOkClick()
    {
        hide();
    }

    #endregion

    public static void createPopUp(GameScene parent,
                                FriendScore winner_friend,
                                string city_title,
                                Callback<CupFriendPopUp> callback)
    {
        openPopUp<CupFriendPopUp>(parent, "CupFriendPopUp", (popup) =>
        {
            popup.init(winner_friend, city_title);
            callback(popup);
        });
    }

}

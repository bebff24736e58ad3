/*
 * Shows a scrolling list of promoted games and runs a caller-supplied callback when the pop-up is
 * closed. init reorders the games so that the ones not installed come first, adds one viewer per
 * game under the grid, and then lays out and resets the scroll view. Start sets the title, hooks
 * the close signal and places the scroll panel one depth above the pop-up.
 */
using System.Collections.Generic;
using UnityEngine;

public class CrossPromoPopUp : PopUp
{
    [Header("CrossPromoPopUp config")]
    public GameObject oneItemPrefab;
    public UIGrid itemList;
    public UIScrollView scroll;
    public UIPanel scrollPanel;

    private CallbackVoid callback;
    private List<PromoGame> games;

    void Start()
    {
        title = Translation._("More Games");
        signalOnClose.AddListener(onCloseClick);
        // The scroll panel needs a higher depth than the pop-up itself, or its items are drawn
        // underneath it.
        scrollPanel.depth = myDepth + 1;
    }

    /// <summary>
    /// The callback is cleared after it runs, so it fires at most once even if the close signal is
    /// raised again.
    /// </summary>
    public void onCloseClick()
    {
        if (callback != null)
        {
            callback();
            callback = null;
        }
    }

    /// <summary>
    /// Stable partition: [A installed, B, C installed] becomes [B, A, C], and the relative order
    /// inside each group is kept.
    /// </summary>
    private List<PromoGame> buildGamesList(List<PromoGame> original_game)
    {
        List<PromoGame> not_installed_games = new List<PromoGame>();
        List<PromoGame> installed_games = new List<PromoGame>();

        //sort
        foreach (PromoGame game in original_game)
        {
            if (IsPackageInstalled.isPackageInstalled(game.package))
            {
                installed_games.Add(game);
            }
            else
            {
                not_installed_games.Add(game);
            }
        }

        not_installed_games.AddRange(installed_games);
        return not_installed_games;
    }

    void init(List<PromoGame> original_game, CallbackVoid callback)
    {
        games = buildGamesList(original_game);
        this.callback = callback;
        foreach (PromoGame game_data in games)
        {
            GameObject obj = NGUITools.AddChild(itemList.gameObject, oneItemPrefab);
            CrossPromoViewer viewer = obj.GetComponent<CrossPromoViewer>();
            viewer.init(game_data);
        }
        // Reposition has to run after all children are added so the grid lays them out, and
        // ResetPosition then moves the scroll back to the start.
        itemList.Reposition();
        scroll.ResetPosition();
    }

    public static void createPopUp(GameScene parent, List<PromoGame> games, CallbackVoid callback)
    {
        openPopUp<CrossPromoPopUp>(parent, "CrossPromoPopUp", (popup) =>
        {
            popup.init(games, callback);
        });
    }
}

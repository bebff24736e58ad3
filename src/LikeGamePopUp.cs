/*
 * Opens the rate-the-game message pop-up and keeps two persistent flags in KeyValue that record
 * whether the prompt was shown and whether the player chose to like the game. Each flag is written
 * as 1 and read as true when its stored value is above 0.
 */
using UnityEngine;

public class LikeGamePopUp : MonoBehaviour
{
    const string STORAGE_LIKE_SHOWN = "like.shown";
    const string STORAGE_LIKE_LIKED = "like.liked";

    public static void create(GameScene parent, CallbackVoid on_close, CallbackVoid on_like_click, PopUp.Callback<MessagePopUp> callback = null)
    {
        MessagePopUp.Params args = new MessagePopUp.Params();
        args.title = Translation._("Rate the game");
        args.onClose = on_close;
        args.onButtonClick = on_like_click;
        // Answering no is handled the same way as closing, through on_close.
        args.onNo = on_close;
        MessagePopUp.createPopUp(parent, "LikeGamePopUp", args, callback);
    }

    public static void markLiked()
    {
        KeyValue.writeInt(STORAGE_LIKE_LIKED, 1);
    }

    public static void markShown()
    {
        KeyValue.writeInt(STORAGE_LIKE_SHOWN, 1);
    }

    /// <summary>
    /// An unset key reads as 0, so both checks return false until the matching mark method has been
    /// called.
    /// </summary>
    public static bool isLiked()
    {
        return KeyValue.readInt(STORAGE_LIKE_LIKED, 0) > 0;
    }

    public static bool isShown()
    {
        return KeyValue.readInt(STORAGE_LIKE_SHOWN, 0) > 0;
    }
}

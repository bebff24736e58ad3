/*
 * Opens a MessagePopUp from the "InWorkPopUp" prefab, titled "In process", and sends both closing
 * and its button to on_close.
 */
using UnityEngine;

public class InWorkPopUp
{
    public static void create(GameScene parent,
                                CallbackVoid on_close,
                                PopUp.Callback<MessagePopUp> callback = null)
    {
        MessagePopUp.Params args = new MessagePopUp.Params();
        args.title = Translation._("In process");
        args.onClose = on_close;
        args.onButtonClick = on_close;
        MessagePopUp.createPopUp(parent, "InWorkPopUp", args, callback);
    }
}

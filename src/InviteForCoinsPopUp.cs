/// <summary>
/// Opens a message pop-up with the "InviteForCoinsPopUp" prefab that asks the player to invite
/// friends, wiring the button to callback and closing to on_close. The invite_friend_coins_price
/// argument is not used, and the pop-up instance passed to the open callback is ignored.
/// </summary>
public class InviteForCoinsPopUp
{
    public static void create(GameScene parent, int invite_friend_coins_price, CallbackVoid callback, CallbackVoid on_close)
    {
        MessagePopUp.Params args = new MessagePopUp.Params();
        args.title = Translation._("Invite friends");
        args.onClose = on_close;
        args.onButtonClick = callback;

        args.message = Translation._("Invite friends to travel and play together.");

        MessagePopUp.createPopUp(parent, "InviteForCoinsPopUp", args, 
            (MessagePopUp scene) => 
                {

                }
            );
    }
}

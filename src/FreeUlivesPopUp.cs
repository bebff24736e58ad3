/*
 * Builds the parameters for a message pop-up that announces free unlimited lives for a given
 * number of hours, and opens it with the "FreeUlivesPopUp" prefab. The wording switches between
 * plural and singular forms depending on the hour count.
 */
using System.Collections.Generic;

public class FreeUlivesPopUp
{
    public static void create(GameScene parent, int hours, CallbackVoid on_close, PopUp.Callback<MessagePopUp> callback = null)
    {
        MessagePopUp.Params args = new MessagePopUp.Params();
        args.title = Translation._("Bonus");
        args.onClose = on_close;
        // Closing the pop-up and pressing its button both call the same on_close callback.
        args.onButtonClick = on_close;

        //message is required
        args.message = string.Empty;
        args.secondaryMessage = string.Empty;

        // Any count of 1 or less takes the singular branch, which uses a fixed one-hour message.
        if (hours > 1) 
        {
            args.secondaryMessage = hours.ToString() + " " + Translation._("hours");
            args.message = Translation._("Congratulations! You get free unlimited lives for {hours_count} hours", new Dictionary<string, string>
            {
                {"hours_count", hours.ToString()}
            });
        }
        else
        {
            args.secondaryMessage = hours.ToString() + " " + Translation._("hour");
            args.message = Translation._("Congratulations! You get free unlimited lives for 1 hour");
        }

        MessagePopUp.createPopUp(parent, "FreeUlivesPopUp", args, callback);
    }
}

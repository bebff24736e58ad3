/// <summary>
/// Tells that the server could not be reached; closing and the button both run on_cancel.
/// </summary>
public class NoInternetPopUp
{
	public static void createWithCancel(GameScene parent, CallbackVoid on_cancel, PopUp.Callback<MessagePopUp> callback = null)
	{
		MessagePopUp.Params args = new MessagePopUp.Params();
		args.title = Translation._("No connection");
		args.message = Translation._("Please check your internet connection and try again.");
		args.onClose = on_cancel;
		args.onButtonClick = on_cancel;
		MessagePopUp.createPopUp(parent, "NoInternetPopUp", args, callback);
	}
}

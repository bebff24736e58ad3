/// <summary>
/// Asks to allow notifications: the button runs on_allow, No and closing run on_close.
/// </summary>
public class NotificationPopUp
{
	public static void create(GameScene parent, CallbackVoid on_allow, CallbackVoid on_close)
	{
		MessagePopUp.Params args = new MessagePopUp.Params();
		args.title = Translation._("Notifications");
		args.message = Translation._("Allow notifications to know when your lives are restored.");
		args.onClose = on_close;
		args.onButtonClick = on_allow;
		args.onNo = on_close;
		MessagePopUp.createPopUp(parent, "NotificationPopUp", args, null);
	}
}

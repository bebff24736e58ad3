/// <summary>
/// Asks for the permission to share: the button runs on_allow, No and closing run on_cancel.
/// </summary>
public class SharePermissionsPopUp
{
	public static void create(GameScene parent, CallbackVoid on_cancel, CallbackVoid on_allow)
	{
		MessagePopUp.Params args = new MessagePopUp.Params();
		args.title = Translation._("Share");
		args.message = Translation._("Allow the game to share your achievements with your friends.");
		args.onClose = on_cancel;
		args.onButtonClick = on_allow;
		args.onNo = on_cancel;
		MessagePopUp.createPopUp(parent, "SharePermissionsPopUp", args, null);
	}
}

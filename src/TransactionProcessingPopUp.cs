/// <summary>
/// Tells that a payment is still being processed; closing and the button both run on_close.
/// </summary>
public class TransactionProcessingPopUp
{
	public static void create(GameScene parent, CallbackVoid on_close, PopUp.Callback<MessagePopUp> callback = null)
	{
		MessagePopUp.Params args = new MessagePopUp.Params();
		args.title = Translation._("Payment");
		args.message = Translation._("Your payment is still being processed. The purchase will be added as soon as it is confirmed.");
		args.onClose = on_close;
		args.onButtonClick = on_close;
		MessagePopUp.createPopUp(parent, "TransactionProcessingPopUp", args, callback);
	}
}

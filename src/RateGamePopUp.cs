/// <summary>
/// Asks to rate the game in the store: the button runs on_rate, No and closing run on_close. The
/// shown and rated flags are kept as LikeGamePopUp keeps its own.
/// </summary>
public class RateGamePopUp
{
	const string STORAGE_RATE_SHOWN = "rate.shown";
	const string STORAGE_RATE_RATED = "rate.rated";

	public static void create(GameScene parent, CallbackVoid on_close, CallbackVoid on_rate)
	{
		MessagePopUp.Params args = new MessagePopUp.Params();
		args.title = Translation._("Rate the game");
		args.message = Translation._("Do you enjoy the game? Please rate it in the store!");
		args.onClose = on_close;
		args.onButtonClick = on_rate;
		args.onNo = on_close;
		MessagePopUp.createPopUp(parent, "RateGamePopUp", args, null);
	}

	public static void markRated()
	{
		KeyValue.writeInt(STORAGE_RATE_RATED, 1);
	}

	public static void markShown()
	{
		KeyValue.writeInt(STORAGE_RATE_SHOWN, 1);
	}

	public static bool isRated()
	{
		return KeyValue.readInt(STORAGE_RATE_RATED, 0) > 0;
	}

	public static bool isShown()
	{
		return KeyValue.readInt(STORAGE_RATE_SHOWN, 0) > 0;
	}
}

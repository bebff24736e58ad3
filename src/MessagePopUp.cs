using UnityEngine;

/// <summary>
/// A titled message with a main button and an optional No button; it opens under the scene name
/// its caller gives. The button runs onButtonClick, No runs onNo, X or overlay runs onClose: one of
/// them, once, and the pop-up hides.
/// </summary>
public class MessagePopUp : PopUp
{
	public class Params
	{
		public string title;
		public string message;
		public string secondaryMessage;
		public CallbackVoid onClose;
		public CallbackVoid onButtonClick;
		public CallbackVoid onNo;
	}

	public UILabel messageLabel;
	public UILabel secondaryMessageLabel;
	public CandyButton button;
	public CandyButton noButton;

	private Params _params;

	void Start()
	{
		title = _params.title;
		messageLabel.text = _params.message;
		secondaryMessageLabel.text = _params.secondaryMessage;
		noButton.gameObject.SetActive(_params.onNo != null);

		button.signalOnClick.AddListener(() => onClick(_params.onButtonClick));
		noButton.signalOnClick.AddListener(() => onClick(_params.onNo));
		signalOnClose.AddListener(() => run(_params.onClose));
	}

	void onClick(CallbackVoid callback)
	{
		if (hideStarted)
		{
			return;
		}
		run(callback);
		hide();
	}

	static void run(CallbackVoid callback)
	{
		if (callback != null)
		{
			callback();
		}
	}

	public static void createPopUp(GameScene parent, string scene_name, Params args, Callback<MessagePopUp> callback)
	{
		openPopUp<MessagePopUp>(parent, scene_name, (popup) =>
		{
			popup._params = args;
			if (callback != null)
			{
				callback(popup);
			}
		});
	}
}

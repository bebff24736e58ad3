using System;
using UnityEngine;

/// <summary>
/// Offers the social log-in: the button raises signalLogIn; X or overlay raise signalSkip.
/// </summary>
public class SocialLogInPopUp : PopUp
{
	[NonSerialized]
	public SignalVoid signalSkip = new SignalVoid();
	[NonSerialized]
	public SignalVoid signalLogIn = new SignalVoid();

	[Header("SocialLogInPopUp config")]
	public CandyButton logInButton;

	void Start()
	{
		title = Translation._("Log in");
		logInButton.signalOnClick.AddListener(onLogInClick);
		signalOnClose.AddListener(signalSkip);
	}

	void onLogInClick()
	{
		if (hideStarted)
		{
			return;
		}
		signalLogIn.Invoke();
		hide();
	}

	public static void createPopUp(GameScene parent, Callback<SocialLogInPopUp> callback)
	{
		openPopUp<SocialLogInPopUp>(parent, "SocialLogInPopUp", callback);
	}
}

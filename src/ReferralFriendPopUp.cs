using System.Collections.Generic;

/// <summary>
/// A friend joined through the player's invite; the button and closing both run on_claim, which
/// claims the prize and goes on.
/// </summary>
public class ReferralFriendPopUp
{
	public static void create(GameScene parent, PlayerShort friend, CallbackVoid on_claim)
	{
		MessagePopUp.Params args = new MessagePopUp.Params();
		args.title = Translation._("New friend");
		args.message = Translation._("{name} joined the game through your invite! Claim your prize.", new Dictionary<string, string>
		{
			{"name", friend.name}
		});
		args.onClose = on_claim;
		args.onButtonClick = on_claim;
		MessagePopUp.createPopUp(parent, "ReferralFriendPopUp", args, null);
	}
}

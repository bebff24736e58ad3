/*
 * Tests two UI widgets built through Engine.createObject, recording what their signals emit. The
 * friends picker test checks that name filtering keeps earlier ticks and that select-all acts on
 * the shown friends only. The booster panel test swaps in a player who owns one booster. It then
 * checks that clicking an owned booster selects it, clicking a missing one requests a purchase,
 * and unchecking emits deactivation.
 */
using System.Collections.Generic;
using UnityStandIn;
using Xunit;

public class WidgetTests
{
	static SocialFriend friend(string id, string name)
	{
		return new SocialFriend { id = id, name = name };
	}

	[Fact]
	public void FriendsPickerFilterKeepsTicksAndSelectAllTogglesTheShownFriends()
	{
		var picker = Engine.createObject("picker", typeof(FriendsPicker)).GetComponent<FriendsPicker>();
		int ticked = -1;
		picker.signalSelectAllChanged.AddListener(count => ticked = count);
		picker.initFriends(new List<SocialFriend> { friend("1", "Anna Berg"), friend("2", "Bob"), friend("3", "joanna") });

		// "ANN" matches "Anna Berg" and "joanna" regardless of case, but not "Bob".
		picker.filterFriends("ANN");
		// Neither shown friend is ticked, so this ticks both and the signal reports 2.
		picker.selectAll(false);
		Assert.Equal(new[] { "1", "3" }, picker.getSelectedFriends().ConvertAll(f => f.id));
		Assert.Equal(2, ticked);

		// With the filter cleared, all three show; the two earlier ticks survive, so select-all
		// ticks all three, and a second call unticks them all.
		picker.filterFriends("");
		picker.selectAll(false);
		Assert.Equal(3, ticked);
		picker.selectAll(false);
		Assert.Equal(0, ticked);
		Assert.Empty(picker.getSelectedFriends());
	}

	[Fact]
	public void StartingBoosterClickSelectsAnOwnedBoosterAndAsksToBuyAMissingOne()
	{
		// The current player is replaced by one owning two Start_Super boosters and restored in
		// finally.
		Player saved = Api.Instance.currentPlayer;
		Api.Instance.currentPlayer = new Player();
		Api.Instance.currentPlayer.boosters[Booster.Start_Super] = 2;
		try
		{
			var panel = Engine.createObject("boosters", typeof(StartingBoosterPanel)).GetComponent<StartingBoosterPanel>();
			var log = new List<string>();
			panel.signalBoosterActivated.AddListener(id => log.Add("on " + (Booster)id));
			panel.signalBoosterDeactivated.AddListener(id => log.Add("off " + (Booster)id));
			panel.signalBuyBooster.AddListener(id => log.Add("buy " + (Booster)id));
			panel.createStartingBoosterPanel(BoosterManager.Instance.getStartingBoosters());

			// The click reaches the button through SendMessage("OnClick"); Start_Moves5 is not
			// owned, so its click only signals a buy.
			panel.getBoosterButton(Booster.Start_Super).gameObject.SendMessage("OnClick");
			panel.onBoosterClick(Booster.Start_Moves5);
			Assert.Equal(new[] { Booster.Start_Super }, panel.getSelectedBoosters());
			panel.uncheckAll();
			Assert.Empty(panel.getSelectedBoosters());
			Assert.Equal(new[] { "on Start_Super", "buy Start_Moves5", "off Start_Super" }, log);
		}
		finally
		{
			Api.Instance.currentPlayer = saved;
		}
	}
}

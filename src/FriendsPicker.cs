using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The checklist of friends in FriendListPopUp: one row per friend (its CheckBox, name and photo),
/// filtered by name.
/// </summary>
public class FriendsPicker : MonoBehaviour
{
	public UIGrid grid;
	public GameObject friendPrefab;

	/// <summary>
	/// Raised by selectAll with the number of friends ticked.
	/// </summary>
	[NonSerialized]
	public SignalInt signalSelectAllChanged = new SignalInt();

	List<SocialFriend> friends = new List<SocialFriend>();
	List<CheckBox> rows = new List<CheckBox>();

	public void initFriends(List<SocialFriend> list)
	{
		foreach (SocialFriend friend in list)
		{
			GameObject row = NGUITools.AddChild(grid.gameObject, friendPrefab);
			row.GetComponentInChildren<CandyLabel>().text = friend.name;
			row.GetComponentInChildren<WebSprite>().spriteUrl = friend.photo;
			friends.Add(friend);
			rows.Add(row.GetComponent<CheckBox>());
		}
		grid.Reposition();
	}

	/// <summary>
	/// Shows only the friends whose name contains text, in any case; an empty text shows all.
	/// Ticks are kept for the hidden ones.
	/// </summary>
	public void filterFriends(string text)
	{
		for (int i = 0; i < rows.Count; i++)
		{
			string name = friends[i].name ?? "";
			bool shown = string.IsNullOrEmpty(text) || name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
			rows[i].gameObject.SetActive(shown);
		}
		grid.Reposition();
	}

	public List<SocialFriend> getSelectedFriends()
	{
		List<SocialFriend> selected = new List<SocialFriend>();
		for (int i = 0; i < rows.Count; i++)
		{
			if (rows[i].isChecked())
			{
				selected.Add(friends[i]);
			}
		}
		return selected;
	}

	/// <summary>
	/// Ticks every friend the filter shows (every friend with includeHidden), or unticks them when
	/// all of them are ticked already.
	/// </summary>
	public void selectAll(bool includeHidden)
	{
		List<CheckBox> affected = rows.FindAll(row => includeHidden || row.gameObject.activeSelf);
		bool value = affected.Exists(row => !row.isChecked());
		foreach (CheckBox row in affected)
		{
			row.setValue(value);
		}
		signalSelectAllChanged.Invoke(getSelectedFriends().Count);
	}
}

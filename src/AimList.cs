using System.Collections.Generic;

/// <summary>
/// A level's aims: the parts in queue order and the slots showing them (null is an empty slot).
/// In multitask mode (boss levels) every part counts against one shared count.
/// </summary>
public class AimList
{
	public List<AimPart> aimParts = new List<AimPart>();

	public List<AimPart> activeAims = new List<AimPart>();

	public int maxActive;

	public bool multitask;

	/// <summary>
	/// The next part of the queue to be put into a slot.
	/// </summary>
	private int nextPart;

	public AimList()
	{
	}

	/// <summary>
	/// Reads {"multitask", "count" (the shared count of multitask mode), "maxActive" (default: every
	/// part), "parts": [{"type": task type name, "tag": colour name, "count", "multiplier"}]}.
	/// </summary>
	public AimList(JSONObject data)
	{
		FeatureManager fm = FeatureManager.Instance;
		multitask = data.getBool("multitask");
		JSONArray parts = data.getArray("parts");
		for (int i = 0; i < parts.Count; i++)
		{
			JSONObject json = parts.getObject(i);
			AimPart part = new AimPart();
			part.partId = i;
			part.aimInfo = fm.getTaskTypeByName(json.getString("type"));
			part.taskType = part.aimInfo.id;
			if (json.hasKey("tag"))
			{
				part.taskTag = fm.getColorsMap()[json.getString("tag")];
			}
			part.remaining = multitask ? data.getInt("count") : json.getInt("count");
			part.visualRemaining = part.remaining;
			if (json.hasKey("multiplier"))
			{
				part.scoreModeMultiplier = json.getInt("multiplier");
			}
			aimParts.Add(part);
		}
		maxActive = data.hasKey("maxActive") ? data.getInt("maxActive") : aimParts.Count;
		for (int i = 0; i < maxActive; i++)
		{
			activeAims.Add(null);
		}
	}

	/// <summary>
	/// A copy with its own parts and slots, for one game.
	/// </summary>
	public AimList clone()
	{
		AimList list = new AimList();
		list.maxActive = maxActive;
		list.multitask = multitask;
		list.nextPart = nextPart;
		foreach (AimPart part in aimParts)
		{
			list.aimParts.Add(part.clone());
		}
		foreach (AimPart part in activeAims)
		{
			list.activeAims.Add(part == null ? null : list.aimParts[part.partId]);
		}
		return list;
	}

	public bool isFinished()
	{
		foreach (AimPart part in aimParts)
		{
			if (!part.isFinished())
			{
				return false;
			}
		}
		return true;
	}

	public IEnumerable<int> getFinishedSlotsIds()
	{
		List<int> list = new List<int>();
		for (int i = 0; i < activeAims.Count; i++)
		{
			if (activeAims[i] != null && activeAims[i].isFinished())
			{
				list.Add(i);
			}
		}
		return list;
	}

	public IEnumerable<int> getEmptySlotsIds()
	{
		List<int> list = new List<int>();
		for (int i = 0; i < activeAims.Count; i++)
		{
			if (activeAims[i] == null)
			{
				list.Add(i);
			}
		}
		return list;
	}

	/// <summary>
	/// Empties the slot; its part keeps slotId, where its icons still fly.
	/// </summary>
	public void removeFromSlot(int slotId)
	{
		activeAims[slotId] = null;
	}

	/// <summary>
	/// Puts the next queued part into the slot; null when the queue is empty.
	/// </summary>
	public AimPart assignNextPartIntoSlot(int slotId)
	{
		if (nextPart >= aimParts.Count)
		{
			return null;
		}
		AimPart part = aimParts[nextPart];
		nextPart++;
		part.slotId = slotId;
		activeAims[slotId] = part;
		return part;
	}

	/// <summary>
	/// The level's aim as one part: the single part; with several parts the Orders aim counting
	/// the unfinished parts; in multitask mode the Boss aim with the shared count.
	/// </summary>
	public AimPart getGeneralAimInfo()
	{
		if (!multitask && aimParts.Count == 1)
		{
			return aimParts[0];
		}
		AimPart general = new AimPart();
		if (multitask)
		{
			general.aimInfo = FeatureManager.Instance.getBossTaskInfo();
			general.remaining = aimParts.Count > 0 ? aimParts[0].remaining : 0;
		}
		else
		{
			general.aimInfo = FeatureManager.Instance.getOrdersTaskInfo();
			foreach (AimPart part in aimParts)
			{
				if (!part.isFinished())
				{
					general.remaining++;
				}
			}
		}
		general.taskType = general.aimInfo.id;
		general.visualRemaining = general.remaining;
		return general;
	}
}

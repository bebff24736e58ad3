using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The aims on the score panel: one slot per active aim, with its icon and the count still to
/// collect (the count shown, which grows as the flying icons land).
/// </summary>
public class AimsPanel : AimPanelProtocol {
	const float SlotSpacing = 120f;

	public UIWidget aimPlace;
	/// <summary>
	/// Shown on boss levels, where all aims share one count.
	/// </summary>
	public UIWidget bossAimsBackground;

	GameStatus game_status;
	List<UI2DSprite> icons = new List<UI2DSprite>();
	List<UILabel> counts = new List<UILabel>();

	public void init(GameStatus status) {
		game_status = status;
		bossAimsBackground.gameObject.SetActive(status.tasks.multitask);
		int slots = status.tasks.maxActive;
		for (int i = 0; i < slots; i++) {
			GameObject slot = new GameObject("aim " + i);
			slot.transform.parent = aimPlace.transform;
			slot.transform.localScale = new Vector3(1, 1, 1);
			slot.transform.localPosition = new Vector3((i - (slots - 1) * 0.5f) * SlotSpacing, 0, 0);
			icons.Add(slot.AddComponent<UI2DSprite>());
			GameObject count = new GameObject("count");
			count.transform.parent = slot.transform;
			count.transform.localScale = new Vector3(1, 1, 1);
			counts.Add(count.AddComponent<UILabel>());
			slot.SetActive(false);
		}
	}

	public override void showAim(int id, AimPart task) {
		icons[id].sprite2D = GlobalIconStorage.Instance.aimFlyIcons.getIcon(task.getIconName());
		counts[id].text = task.visualRemaining.ToString();
		icons[id].gameObject.SetActive(true);
	}

	public override void hideAim(int id) {
		icons[id].gameObject.SetActive(false);
	}

	public override Vector3 getAimPosition(int id) {
		return icons[id].transform.position;
	}

	/// <summary>
	/// Shows the aims now in the slots with their counts.
	/// </summary>
	public void synchonizeAimScores() {
		List<AimPart> active = game_status.tasks.activeAims;
		for (int i = 0; i < icons.Count; i++) {
			if (i < active.Count && active[i] != null) {
				showAim(i, active[i]);
			} else {
				hideAim(i);
			}
		}
	}
}

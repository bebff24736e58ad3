/*
 * Pop-up listing tasks with their icons. createPopUp opens the "TaskPopUp" scene and passes the
 * state and level through init before the caller's callback. Both happen during Awake, so Start
 * sees them. Start picks the header icon and title from the task manager according to the state,
 * adds one row per task, and raises the scroll panel above the pop-up. Static helpers decide when
 * the treasure pop-up is due and wire the task icon on the level-choice scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TaskPopUp : PopUp
{

	[Header("TaskPopUp config")]
	public UI2DSprite taskIcon;
	public Color blackSpriteColor;
	public CandyLabel currentTitle;
	public CandyLabel currenDescription;
	public GameObject oneItemPrefab;
	public UITable itemList;
	public UIPanel scrollView;

	private TaskPopUpState popup_state = TaskPopUpState.Normal;
	private int current_level = 1;

	private void init(TaskPopUpState popup_state, int current_level)
	{
		this.popup_state = popup_state;
		this.current_level = current_level;
	}

	private void Start()
	{
		title = Translation._("Tasks");

		// title
		int icon_id = 0;
		String title_string = String.Empty;
		bool is_task_done = TaskManager.Instance.isDoneTask(current_level);
		// GetTreasure shows the current level's task title without Translation. A done task shows
		// the current level's task with a final message. Otherwise the next level's task is shown
		// with its icon tinted blackSpriteColor; for example, level 10 shows the task for level
		// 11.
		if (popup_state == TaskPopUpState.GetTreasure)
		{
			icon_id = TaskManager.Instance.getTaskIconIdBySimilarLevelId(current_level);
			title_string = TaskManager.Instance.getTaskTitleByLevelId(current_level);
		}
		else if (is_task_done)
		{
			icon_id = TaskManager.Instance.getTaskIconIdBySimilarLevelId(current_level);
			title_string = Translation._(TaskManager.Instance.getTaskTitleBySimilarLevelId(current_level));

			currenDescription.text = Translation._("Congratulations! You have rescued all the animals!");
		}
		else
		{
			icon_id = TaskManager.Instance.getTaskIconIdBySimilarLevelId(current_level + 1);
			taskIcon.color = blackSpriteColor;
			title_string = Translation._(TaskManager.Instance.getTaskTitleBySimilarLevelId(current_level + 1));
		}

		currentTitle.text = title_string;
		// The image lookup takes the icon id plus one, the same offset the row loop uses with i +
		// 1.
		taskIcon.sprite2D = LevelManager.Instance.getCollectionTaskImage(icon_id + 1);

		if (popup_state == TaskPopUpState.GetTreasure)
		{
			currenDescription.text = Translation._("Congratulations! You have rescued one more animal!");
			// Marking the treasure as shown makes isTimeToShowPopUp return false for this level
			// afterwards.
			TaskManager.Instance.markTreasureShown(current_level);
		}

		List<TaskInfo> all_tasks = TaskManager.Instance.getAllTasksInfo(current_level);

		// Existing rows are removed before one row per task is added; Reposition then lays out the
		// new children.
		NGUITools.DestroyChildren(itemList.transform);
		for (int i = 0; i < all_tasks.Count; i++)
		{
			TaskInfo oneTaskInfo = all_tasks[i];

			GameObject item = NGUITools.AddChild(itemList.gameObject, oneItemPrefab);
			TaskPopUpOneRow row = item.GetComponent<TaskPopUpOneRow>();
			row.createRow(oneTaskInfo, LevelManager.Instance.getCollectionTaskImage(i + 1), blackSpriteColor);
		}

		itemList.Reposition();

		// One above the pop-up's own depth so the list panel draws over it.
		scrollView.depth = myDepth + 1;
	}

	public static bool isTimeToShowPopUp(int current_level)
	{
		bool isLevelForTreasure = TaskManager.Instance.isLevelForTreasure(current_level);
		bool wasTreasureShown = TaskManager.Instance.wasTreasureShown(current_level);

		// True only for a treasure level whose treasure has not been shown yet.
		if (isLevelForTreasure)
		{
			if (wasTreasureShown)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		return false;
	}

	public static void showTaskIcon(ChooseLevelScene scene)
	{
		int active_level = LevelManager.Instance.playerNextLevel;
		// The icon shows the task for the level after playerNextLevel, while the pop-up opens with
		// playerNextLevel itself, as read when the listener was added.
		scene.taskIcon.createTaskIcon(active_level + 1);
		scene.taskIcon.signalTaskIconClick.AddListener(() =>
		                                               {
			createPopUp(scene, TaskPopUpState.Normal, active_level, delegate(TaskPopUp popup)
			            {
			});
		});
	}

	public static void createPopUp(GameScene parent, TaskPopUpState popup_state, int current_level, Callback<TaskPopUp> callback)
	{
		openPopUp(parent, "TaskPopUp", delegate (TaskPopUp popup) {
			popup.init(popup_state, current_level);
			callback(popup);
		});
	}

	public static void show(TaskPopUpState popup_state, int current_level, GameScene scene, CallbackVoid callback)
	{
		createPopUp(scene, popup_state, current_level, delegate (TaskPopUp popup) {
			// The continuation runs only through signalOnClose, which hideInitiated fires. A
			// pop-up closed by a direct hide() call does not resume the caller.
			popup.signalOnClose.AddListener(delegate {
				callback();
			});
		});
	}
}

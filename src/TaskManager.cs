/*
 * Maps levels to treasure tasks: the last level of each collection is a task level, and its name
 * comes from GeneratedScore.TasksNames at the collection id minus one. Both lookups are built
 * lazily from LevelManager on first use and kept until relogin clears the singleton. The methods
 * find the task at or after a level, list every task as open or closed, and record in KeyValue
 * whether a treasure was shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class TaskInfo {
    public string taskTitle;
    /// <summary>
    /// Starts closed; getAllTasksInfo sets the real value.
    /// </summary>
    public bool isClosed = true;
}

public class TaskManager {
    private static TaskManager instance = null;
    private List<int> _treasure_levels;
    private Dictionary<int, string> _tasks;

    /// <summary>
    /// Task levels in collection order; the scans below expect them to be ascending.
    /// </summary>
    private List<int> treasure_levels {
        get {
            if (_treasure_levels == null) {
                _treasure_levels = new List<int>();
                foreach (var col in LevelManager.Instance.CollectionIds) {
                    _treasure_levels.Add(col.lastLevel);
                }
            }
            return _treasure_levels;
        }
    }

    private Dictionary<int, string> tasks {
        get {
            if (_tasks == null) {
                _tasks = new Dictionary<int, string>();
                foreach (var col in LevelManager.Instance.CollectionIds) {
                    _tasks[col.lastLevel]= GeneratedScore.TasksNames[col.id-1];
                }
            }
            return _tasks;
        }
    }

    /// <summary>
    /// True from the final task level onward.
    /// </summary>
    public bool isDoneTask(int level_id) {
        if (level_id>=treasure_levels[treasure_levels.Count-1]) return true;
        return false;
    }

    /// returns icon for level task
    public int getTaskIconIdBySimilarLevelId(int level_id) {
        // Returns the index of the first task level at or after level_id, or the last index when
        // level_id is past them all. Example with task levels 20, 40, 60: level 25 gives 1 and
        // level 70 gives 2.
        int index = 0;
        for (int i=0; i<treasure_levels.Count; i++) {
            int id = treasure_levels[i];
            if (id >= level_id) {
                return i;
            }
            index = i;
        }
        return index;
    }
    
    /// returns title for level task
    public string getTaskTitleBySimilarLevelId(int level_id) {
        // Uses the same search as the icon lookup but returns the untranslated task name, unlike
        // getTaskTitleByLevelId. A level past the last task level gets the last task.
        int taskLevel = 20;
        for (int i=0; i<treasure_levels.Count; i++) {
            int id = treasure_levels[i];
            if (id >= level_id) {
                taskLevel = id;
                return tasks[taskLevel];
            }
            taskLevel = id;
        }
        return tasks[taskLevel];
    }
    
    /// <summary>
    /// Returns a translated title only for an exact task level, otherwise an empty string.
    /// </summary>
    public string getTaskTitleByLevelId(int level_id) {
        if (tasks.ContainsKey(level_id))
            return Translation._(tasks[level_id]);
        return string.Empty;
    }
    
    /// returns all tasks on collection by cur level
    public List<TaskInfo> getAllTasksInfo(int current_level_id) {
        // A task is closed while the current level is below its task level. Example with task
        // levels 20, 40, 60 and current level 40: the first two are open and the third is closed.
        var taskList = new List<TaskInfo>();

        for (int i=0; i<treasure_levels.Count; i++) {
            int level_id = treasure_levels[i];
            bool isClosed = false;
            if (current_level_id < level_id) {
                // Close task
                isClosed = true;
            }
            
            var taskInfo = new TaskInfo();
            taskInfo.isClosed = isClosed;
            taskInfo.taskTitle = getTaskTitleByLevelId(level_id);
            taskList.Add(taskInfo);
        }

        return taskList;
    }


    public bool isLevelForTreasure(int level_id) {
        return treasure_levels.Contains(level_id);
    }

    public bool wasTreasureShown(int level_id) {
        // Uses the key "treasure.<level id>"; any positive stored value counts as shown.
        int val = KeyValue.readInt("treasure." + level_id.ToString(), 0);
        if (val>0) return true;
        return false;
    }
    
    public void markTreasureShown(int level_id) {
        KeyValue.writeInt("treasure." + level_id.ToString(), 1);
    }

    public static void relogin() {
        instance = null;
    }

	public static TaskManager Instance	{
		get {
			if (instance == null)	{
				instance = new TaskManager();
			}
			return instance;
		}
	}
}

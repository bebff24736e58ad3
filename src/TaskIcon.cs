using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The Class TaskIcon creates the Task Icon for Level Scene
/// </summary>
public class TaskIcon : MonoBehaviour
{
  public UI2DSprite taskIcon;
  public Color blackTaskColor;

  /// <summary>
  /// A signal that fires when only TaskIcon was pressed, not icons on UIPopUp for changing tasks
  /// </summary>
  public SignalVoid signalTaskIconClick = new SignalVoid();

  
  /// <summary>
  /// Method for making Task Icon
  /// </summary>
  public void createTaskIcon(int current_level_id)
  {
    // The stored icon id is offset by one when loading the collection image.
    int icon_id = TaskManager.Instance.getTaskIconIdBySimilarLevelId(current_level_id);
    taskIcon.sprite2D = LevelManager.Instance.getCollectionTaskImage(icon_id+1);
    // Tasks not yet done are tinted with blackTaskColor.
    if (!TaskManager.Instance.isDoneTask(current_level_id))
    {
      taskIcon.color = blackTaskColor;
    }

    // Adds a listener on every call, so call this once per icon.
    gameObject.GetComponent<GGButton>().signalOnClick.AddListener(buttonClick);
  }
  
  /// <summary>
  /// Fires signalTaskIconClick when is TaskIcon was pressed
  /// </summary>
  private void buttonClick()
  {
    signalTaskIconClick.Invoke();
  }
}

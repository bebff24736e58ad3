/*
 * Destroys every camera object not marked main when Launcher.disableCameras is set.
 */
using UnityEngine;
using UnityEngine.Events;

public class OneCamera : MonoBehaviour
{
  public bool mainCamera;

  private void Awake () {
    if (Launcher.disableCameras && !mainCamera) {
      Destroy (this.gameObject);
    }
  }
}

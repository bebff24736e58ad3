/*
 * Shows one UIWidget out of a serialized list according to a mode value and hides the rest, either
 * by deactivating them or through an optional hideFn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MultipleLayouts<Type> {
  public delegate void HideFunction (GameObject obj);

  [SerializeField]
  private Type _mode;

  public HideFunction hideFn;

  [SerializeField]
  private List<UIWidget> _layouts = new List<UIWidget> ();

  public Type layout {
    get {
      return _mode;
    }
    set {
      _mode = value;
      updateLayout ();
    }
  }

  private void makeLayoutActive (UIWidget active) {
    foreach (var layout in _layouts) {
      if (layout != null) {
        if (object.ReferenceEquals (layout, active)) {
          layout.gameObject.SetActive (true);
        } else {
          if (hideFn != null) {
            hideFn (layout.gameObject);
          } else {
            layout.gameObject.SetActive (false);
          }
        }
      }
    }
  }

  public void updateLayout () {
    // Type must box to an int, such as an int-backed enum; a mode outside the list selects null,
    // which hides every layout.
    int index = (int) (object) _mode;
    UIWidget value = null;
    if (_layouts != null && index >= 0 && index < _layouts.Count) {
      value = _layouts [index];
    }

    makeLayoutActive (value);
  }
}

/*
 * A parameterless event type, plus an extension method that forwards one UnityEvent into another.
 */
using System;
using UnityEngine.Events;

public static class ExtendUnityEvent {
    public static void AddListener(this UnityEvent ev, UnityEvent other) {
        ev.AddListener(() => { other.Invoke(); });
    }
}

[Serializable]
public class SignalVoid : UnityEvent
{
}

/*
 * A Unity event carrying a Booster, serializable so Unity can store it.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class SignalBooster : UnityEvent<Booster> {}

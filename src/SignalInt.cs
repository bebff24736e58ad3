/*
 * Event types that carry an int or a long; only SignalInt is serializable.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class SignalInt : UnityEvent<int>
{
}

public class SignalLong : UnityEvent<long>
{
}

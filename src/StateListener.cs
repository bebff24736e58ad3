/// <summary>
/// Listener that is notified with a state change.
/// </summary>
public delegate void StateListener(StateChange change);

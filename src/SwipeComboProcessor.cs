/// <summary>
/// Handles a swipe combo, with a flag that asks for detonation, and returns a boolean.
/// </summary>
public delegate bool SwipeComboProcessor(SwipeInfo swipe, bool detonate);

/// <summary>
/// Runs a small route on a scene with parameters, then signals completion.
/// </summary>
public delegate void MiniRoute(GameScene scene, MiniRouteParams args, CallbackVoid callback);

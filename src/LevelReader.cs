/// <summary>
/// Reads a JSON level description into the given level info result.
/// </summary>
public delegate void LevelReader(LevelInfo result, JSONObject level_info);

/// <summary>
/// Maps a fruit to its score color.
/// </summary>
public delegate ScoreColor GetFruitColor(Fruit fruit);

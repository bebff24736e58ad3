using UnityEngine;

/// <summary>
/// Colours of a score label: its text and its shadow.
/// </summary>
public class ScoreColor
{
	public Color text;
	public Color shadow;
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Levels written as rows of the board, and games started on them as the solver starts one.
/// Rows from the top, split by "/", cells by spaces: a colour letter (Green Yellow Violet Orange Red
/// Blue), followed by "-" or "|" for a line piece or "*" for a bomb; "S" is a super piece, "." a
/// cell with no fruit (a blocker's), and a lower-case letter a feature's fruit (Fruits).
/// </summary>
public static class Boards
{
	public const string RedAim = "{\"type\": \"AimFruits\", \"tag\": \"Red\", \"count\": 30}";

	static readonly Dictionary<char, string> Colors = new Dictionary<char, string> {
		{'G', "Green"}, {'Y', "Yellow"}, {'V', "Violet"}, {'O', "Orange"}, {'R', "Red"}, {'B', "Blue"} };

	static readonly Dictionary<char, string> Fruits = new Dictionary<char, string> {
		{'b', "\"type\": \"Bee\", \"color\": \"BeeColor\""}, {'m', "\"type\": \"MoveDown1\""},
		{'f', "\"type\": \"PositiveFlying\""}, {'t', "\"type\": \"Timer\", \"color\": \"Blue\", \"line\": \"Timer3\""},
		{'c', "\"type\": \"Chameleon1\", \"color\": \"Blue\""}, {'d', "\"type\": \"Collect1\""},
		{'S', "\"type\": \"Super\""} };

	/// <summary>
	/// rows null gives an empty board of size x size; fields are more level fields, each ending
	/// with a comma.
	/// </summary>
	public static LevelInfo level(string rows, string fields = "", string parts = RedAim, int moves = 20, int colors = 5, int size = 0)
	{
		Match3Setup.init();
		List<string> cells = new List<string>();
		string[] lines = rows == null ? new string[0] : rows.Split('/');
		for (int i = 0; i < lines.Length; i++)
		{
			string[] tokens = lines[i].Split(' ');
			for (int x = 0; x < tokens.Length; x++)
			{
				if (tokens[x] != ".")
					cells.Add("{\"x\": " + x + ", \"y\": " + (lines.Length - 1 - i) + ", \"fruit\": {" + fruit(tokens[x]) + "}}");
			}
		}
		int width = lines.Length > 0 ? lines[0].Split(' ').Length : size;
		int height = lines.Length > 0 ? lines.Length : size;
		string json = "{" + fields + "\"moves\": " + moves + ", \"colors\": " + colors + ", \"table\": {\"width\": " + width
			+ ", \"height\": " + height + ", \"cells\": [" + string.Join(",", cells) + "]}, \"tasks\": {\"parts\": [" + parts + "]}}";
		Collection collection = new Collection(new CollectionShort { id = 1 });
		collection.setLevelJSON(999, new JSONObject(json));
		return new LevelInfo(collection, 999);
	}

	static string fruit(string token)
	{
		if (Fruits.ContainsKey(token[0]))
			return Fruits[token[0]];
		string fruit = "\"color\": \"" + Colors[token[0]] + "\"";
		if (token.EndsWith("-"))
			fruit += ", \"type\": \"Line\", \"line\": \"Horizontal\"";
		if (token.EndsWith("|"))
			fruit += ", \"type\": \"Line\", \"line\": \"Vertical\"";
		if (token.EndsWith("*"))
			fruit += ", \"type\": \"Bomb\"";
		return fruit;
	}

	/// <summary>
	/// The game started with no input of its own; its ConsoleAnimation adds up the scores.
	/// </summary>
	public static ShuffleMatch3Core play(LevelInfo level)
	{
		ShuffleMatch3Core core = ShuffleMatch3Core.createGame(level, new List<Booster>());
		GameObject host = new GameObject();
		core.gameRunner.setAnimation(host.AddComponent<ConsoleAnimation>());
		core.algorithm.setUserInput(host.AddComponent<EmptyInput>());
		core.startGame();
		core.gameRunner.startGame();
		return core;
	}

	public static int score(ShuffleMatch3Core core)
	{
		return ((ConsoleAnimation)core.gameRunner.animation).score;
	}
}

/// <summary>
/// Generated from the level data. Scores[levelId] holds the 1, 2 and 3 star thresholds; slot 0 is
/// unused, so Scores.Length is the last level id + 1. TasksNames are per collection (id - 1).
/// </summary>
public class GeneratedScore {
	/// <summary>
	/// The level ranges run on without gaps (1–20, 21–40, 41–45), and the last level, 45, is the
	/// last index of Scores. A new collection needs rows in Scores and a name in TasksNames.
	/// </summary>
	public static CollectionShort[] Collections = new CollectionShort[] {
		new CollectionShort { id = 1, firstLevel = 1, lastLevel = 20, country = "Monte Carlo" },
		new CollectionShort { id = 2, firstLevel = 21, lastLevel = 40, country = "Rome" },
		new CollectionShort { id = 3, firstLevel = 41, lastLevel = 45, country = "Paris" },
	};

	/// <summary>
	/// The row index is the level id: level 8 reads Scores[8] = {1000, 2100, 3200}, so its two-star
	/// threshold is 2100. Row 0 is the unused slot.
	/// </summary>
	public static int[][] Scores = new int[][] {
		new int[] { 0, 0, 0 },
		new int[] { 200, 500, 800 },
		new int[] { 300, 600, 900 },
		new int[] { 200, 400, 700 },
		new int[] { 200, 500, 800 },
		new int[] { 300, 600, 900 },
		new int[] { 500, 1000, 1600 },
		new int[] { 100, 300, 500 },
		new int[] { 1000, 2100, 3200 },
		new int[] { 200, 400, 700 },
		new int[] { 500, 1000, 1500 },
		new int[] { 900, 1900, 2900 },
		new int[] { 300, 600, 900 },
		new int[] { 500, 1000, 1600 },
		new int[] { 400, 900, 1400 },
		new int[] { 400, 800, 1200 },
		new int[] { 100, 300, 500 },
		new int[] { 900, 1800, 2700 },
		new int[] { 300, 600, 1000 },
		new int[] { 600, 1200, 1800 },
		new int[] { 1000, 2100, 3200 },
		new int[] { 200, 400, 700 },
		new int[] { 700, 1400, 2200 },
		new int[] { 800, 1700, 2600 },
		new int[] { 300, 600, 900 },
		new int[] { 400, 900, 1400 },
		new int[] { 900, 1800, 2700 },
		new int[] { 300, 700, 1100 },
		new int[] { 300, 700, 1100 },
		new int[] { 900, 1900, 2900 },
		new int[] { 300, 600, 900 },
		new int[] { 600, 1200, 1800 },
		new int[] { 700, 1500, 2300 },
		new int[] { 400, 800, 1300 },
		new int[] { 300, 700, 1100 },
		new int[] { 1000, 2000, 3000 },
		new int[] { 500, 1000, 1500 },
		new int[] { 600, 1300, 2000 },
		new int[] { 900, 1900, 2900 },
		new int[] { 500, 1000, 1500 },
		new int[] { 500, 1000, 1600 },
		new int[] { 600, 1300, 2000 },
		new int[] { 400, 800, 1200 },
		new int[] { 600, 1200, 1800 },
		new int[] { 900, 1800, 2700 },
		new int[] { 800, 1700, 2600 },
	};

	/// <summary>
	/// These are level ids, not indexes. Each lies in 1..45, and 20 and 40 are the last levels of
	/// the first two collections.
	/// </summary>
	public static int[] HardLevels = new int[] { 6, 12, 20, 40 };

	/// <summary>
	/// One entry per collection, in id order: collection 2 reads TasksNames[1], "Rescue the zebra".
	/// </summary>
	public static string[] TasksNames = new string[] {
		"Rescue the lion",
		"Rescue the zebra",
		"Rescue the elephant",
	};
}

/// <summary>
/// Generated from the level data. Scores[levelId] holds the 1, 2 and 3 star thresholds; slot 0 is
/// unused, so Scores.Length is the last level id + 1. TasksNames are per collection (id - 1).
/// </summary>
public class GeneratedScore {
	public static CollectionShort[] Collections = new CollectionShort[] {
		new CollectionShort { id = 1, firstLevel = 1, lastLevel = 6, country = "Monte Carlo" },
		new CollectionShort { id = 2, firstLevel = 7, lastLevel = 12, country = "Rome" },
	};

	public static int[][] Scores = new int[][] {
		new int[] { 0, 0, 0 },
		new int[] { 1000, 2000, 3000 },
		new int[] { 1500, 3000, 4500 },
		new int[] { 2000, 4000, 6000 },
		new int[] { 2500, 5000, 7500 },
		new int[] { 3000, 6000, 9000 },
		new int[] { 4000, 8000, 12000 },
		new int[] { 3000, 6000, 9000 },
		new int[] { 3500, 7000, 10500 },
		new int[] { 4000, 8000, 12000 },
		new int[] { 4500, 9000, 13500 },
		new int[] { 5000, 10000, 15000 },
		new int[] { 6000, 12000, 18000 },
	};

	public static int[] HardLevels = new int[] { 6, 12 };

	public static string[] TasksNames = new string[] {
		"Rescue the lion",
		"Rescue the zebra",
	};
}

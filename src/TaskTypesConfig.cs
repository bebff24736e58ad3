/*
 * Registers the texts of each level task with FeatureManager: orders and boss tasks through their
 * own calls, every other type through registerTaskType. Each AimInfo gets a name, four texts (to
 * do, done, a few left, and a {count} left line, as their wording reads) and a number.
 */
using UnityEngine;

public class TaskTypesConfig
{
	public TaskTypesConfig ()
	{
	}

	/// <summary>
	/// Returns s unchanged, so each text is registered exactly as written.
	/// </summary>
	private static string _(string s)
	{
		return s;
	}

	/// <summary>
	/// Twelve of the fifteen names match a feature class added in Match3Config with Feature
	/// appended; Orders, Boss and AimFruits do not.
	/// </summary>
	public static void registerTaskTypes()
	{
		FeatureManager fm = FeatureManager.Instance;
		fm.registerOrdersTaskInfo(AimInfo.create("Orders",
			_("You should complete all orders"),
			_("You have completed all orders!"),
			_("You only have to finish few orders"),
			_("You only have to finish {count} orders"),1));
		// Boss passes the same text as both its third and fourth line, and has no {count} token.
		fm.registerBossTaskInfo(AimInfo.create("Boss",
			_("You should revenge the boss."),
			_("The boss has run away!"),
			_("The boss has almost lost his power!"),
			_("The boss has almost lost his power!"),1));

		// The final numbers mix int and float literals, such as 1, 3f and 1.5f.
		fm.registerTaskType(AimInfo.create("AimFruits",
			_("Collect all the fruits"),
			_("You collected all the fruits!"),
			_("You need only a few more fruits"),
			_("You need only {count} more fruits"),1));
		// The Jelly task speaks of balloons, the same wording LevelTutorial_Jelly shows.
		fm.registerTaskType(AimInfo.create("Jelly",
			_("Collect all the balloons"),
			_("You collected all the balloons!"),
			_("You need only a few more balloons"),
			_("You need only {count} more balloons"),3f));
		fm.registerTaskType(AimInfo.create("Honey",
			_("Collect all pieces of the cotton candy"),
			_("You collected all pieces of the cotton candy"),
			_("You only have some pieces of the cotton candy"),
			_("You only have {count} pieces of the cotton candy"),4));
		fm.registerTaskType(AimInfo.create("Collect1",
			_("Collect all the drums"),
			_("You collected all the drums!"),
			_("You need only a few more drums"),
			_("You need only {count} more drums"),1.5f));
		fm.registerTaskType(AimInfo.create("Collect2",
			_("Collect all the tickets"),
			_("You collected all the tickets!"),
			_("You need only a few more tickets"),
			_("You need only {count} more tickets"),1.5f));
		// MoveDown1 and MoveDown2 share every text and the number 10; only the name differs.
		fm.registerTaskType(AimInfo.create("MoveDown1",
			_("Give balls to the animals"),
			_("All animals have balls!"),
			_("You have only a few animals without balls."),
			_("You have only {count} animals without balls."),10));
		fm.registerTaskType(AimInfo.create("MoveDown2",
			_("Give balls to the animals"),
			_("All animals have balls!"),
			_("You have only a few animals without balls."),
			_("You have only {count} animals without balls."),10));
		// FindUnder and FindUnderBig both speak of rabbits but differ in their texts and in the
		// number, 4 against 7.
		fm.registerTaskType(AimInfo.create("FindUnder",
			_("Find rabbits inside the hats!"),
			_("You found all the rabbits!"),
			_("You only have to find some more rabbits"),
			_("You only have to find {count} rabbits"),4));
		fm.registerTaskType(AimInfo.create("Chocolate",
			_("Remove all pieces of the chocolate"),
			_("You removed all pieces of the chocolate!"),
			_("You only have some pieces of the chocolate left"),
			_("You only have {count} pieces of the chocolate left"),2));
		fm.registerTaskType(AimInfo.create("Shell",
			_("Collect all the fireworks"),
			_("You collected all the fireworks!"),
			_("You only have to collect some fireworks"),
			_("You only have to collect {count} fireworks"),2));
		// BlackShell repeats Shell's texts but passes 8 instead of 2.
		fm.registerTaskType(AimInfo.create("BlackShell",
			_("Collect all the fireworks"),
			_("You collected all the fireworks!"),
			_("You only have to collect some fireworks"),
			_("You only have to collect {count} fireworks"),8));
		fm.registerTaskType(AimInfo.create("FindUnderBig",
			_("Find baby rabbits!"),
			_("You found all rabbits!"),
			_("You only have to find a few more rabbits"),
			_("You only have to find {count} rabbits"),7));
		// The ships of LevelTutorial_TaskCake are MultiCakeFeature's pieces; their task has its name.
		fm.registerTaskType(AimInfo.create("MultiCake",
			_("Collect all the ships"),
			_("You collected all the ships!"),
			_("You need only a few more ships"),
			_("You need only {count} more ships"),2));
	}
}

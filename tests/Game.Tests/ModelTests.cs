/*
 * Parses level collections from inline JSON into the match-3 model and checks the board, tasks and
 * feature settings, then drives aim slots and shared-count scoring through GameStatus.
 * readCollection runs Match3Setup.init before parsing, because task and fruit type names are
 * looked up in FeatureManager. readLevel parses an empty collection and attaches a single level to
 * it under id 999. Tests that play give GameStatus a clone of level.tasks, so the parsed level
 * keeps its own counts while the status changes its copy.
 */
using System.Collections.Generic;
using Xunit;

public class ModelTests
{
	/// <summary>
	/// Holds one sprite piece, one level piece and a dialog for level 7, plus level 7 itself. The
	/// level has a 4x5 table with a hole at (0,0), a red horizontal line fruit at (2,3) and a plain
	/// blue fruit at (1,1). It has three task parts, two of them active at once, and collect1
	/// settings.
	/// </summary>
	const string CollectionJson = "{\"width\": 800, \"height\": 600,"
		+ " \"pieces\": [{\"type\": \"Sprite\", \"sprite\": \"res/Map/tree.png\", \"x\": 10, \"y\": 20, \"anchorX\": 0.5}, {\"type\": \"Level\", \"id\": 7, \"x\": 100, \"y\": 50}],"
		+ " \"dialogs\": {\"7\": {\"dialogId\": \"hello\", \"scenes\": []}},"
		+ " \"levels\": {\"7\": {\"background\": \"res/Levels/bg/bg-1.png\", \"moves\": 25, \"colors\": 5,"
		+ " \"table\": {\"width\": 4, \"height\": 5, \"cells\": [{\"x\": 0, \"y\": 0, \"hole\": true},"
		+ " {\"x\": 2, \"y\": 3, \"fruit\": {\"type\": \"Line\", \"color\": \"Red\", \"line\": \"Horizontal\"}}, {\"x\": 1, \"y\": 1, \"fruit\": {\"color\": \"Blue\"}}]},"
		+ " \"tasks\": {\"maxActive\": 2, \"parts\": [{\"type\": \"AimFruits\", \"tag\": \"Red\", \"count\": 2}, {\"type\": \"Jelly\", \"count\": 1}, {\"type\": \"Collect1\", \"count\": 3}]},"
		+ " \"collect1\": {\"probability\": 0.2, \"on_start\": true}}}}";

	static Collection readCollection(string json)
	{
		Match3Setup.init();
		// The short header sets collection id 1; fromJSON then fills pieces, dialogs and levels.
		Collection collection = new Collection(new CollectionShort { id = 1, country = "Paris" });
		collection.fromJSON(new JSONObject(json));
		return collection;
	}

	static LevelInfo readLevel(string json)
	{
		Collection collection = readCollection("{}");
		// Level 999 is attached to the empty collection, so LevelInfo reads its JSON from there.
		collection.setLevelJSON(999, new JSONObject(json));
		return new LevelInfo(collection, 999);
	}

	static int countAutoCreate(LevelInfo level)
	{
		int count = 0;
		// Counts the auto-create extensions built for a game copy of the level: one is expected
		// with collect1 settings and none without them.
		foreach (AlgorithmExtension extension in FeatureManager.Instance.getAlgorithmExtensions(level.copyForGame()))
		{
			if (extension is AutoCreateFruits_AlgorithmExtension)
				count++;
		}
		return count;
	}

	[Fact]
	public void LevelJsonFillsBoardMovesTasksAndFeatureSettings()
	{
		Collection collection = readCollection(CollectionJson);
		LevelInfo level = collection.getLevel(7);
		// Repeated getLevel calls return the same instance.
		Assert.Same(level, collection.getLevel(7));
		Assert.Equal(Collection.PieceType.Sprite, collection.pieces[0].type);
		Assert.Equal(Collection.PieceType.Level, collection.pieces[1].type);
		Assert.Equal(0.5f, collection.pieces[0].anchorX);
		Assert.Equal("hello", collection.dialogs[7].dialogId);

		Assert.Equal(25, level.moves);
		Assert.Equal(5, level.colors);
		Assert.Equal("res/Levels/bg/bg-1.png", level.background);
		collection.levelResources.loadSync();
		Assert.NotNull(collection.levelResources.getTexture(level.background));

		Table table = level.table;
		Assert.Equal(4, table.width);
		// Both the hole and points off the 4x5 board return null. The board has 20 cells, and
		// minus the hole forEach visits 19.
		Assert.Null(table.getCell(new Point(0, 0)));
		Assert.Null(table.getCell(new Point(4, 0)));
		Assert.Null(table.getCell2(0, 5));
		Fruit line = table.getCell(new Point(2, 3)).fruit;
		Assert.Equal(StandartFruitType.Line, line.type);
		Assert.Equal(StandartFruitColor.Red, line.color);
		Assert.Equal(StandartFruitLineDirection.Horizontal, line.lineDirection);
		Assert.Equal(StandartFruitType.Normal, table.getCell2(1, 1).fruit.type);
		// A cell with no fruit entry holds a null fruit.
		Assert.Null(table.getCell2(3, 4).fruit);
		int cells = 0;
		table.forEach((Cell cell, Point p) => cells++);
		Assert.Equal(19, cells);

		AimPart first = level.tasks.aimParts[0];
		Assert.Equal(FeatureManager.Instance.getTaskTypeByName("AimFruits").id, first.taskType);
		Assert.Equal(StandartFruitColor.Red, first.taskTag);
		Assert.Equal(2, first.remaining);
		// With several parts the general aim is of type Orders.
		Assert.Equal("Orders", level.tasks.getGeneralAimInfo().aimInfo.taskTypeName);

		Assert.Equal(1, countAutoCreate(level));
		Assert.Equal(0, countAutoCreate(readLevel("{\"moves\": 5, \"table\": {\"width\": 3, \"height\": 3}, \"tasks\": {\"parts\": [{\"type\": \"Jelly\", \"count\": 1}]}}")));
	}

	[Fact]
	public void AimSlotsAssignCollectFinishAndRefill()
	{
		LevelInfo level = readCollection(CollectionJson).getLevel(7);
		GameStatus status = new GameStatus(level.moves, level.tasks.clone());
		AimList tasks = status.tasks;
		// maxActive 2 gives slots 0 and 1, and parts fill them in order.
		Assert.Equal(new[] { 0, 1 }, tasks.getEmptySlotsIds());
		Assert.Equal(0, tasks.assignNextPartIntoSlot(0).partId);
		Assert.Equal(1, tasks.assignNextPartIntoSlot(1).partId);
		Assert.Empty(tasks.getEmptySlotsIds());

		// With false as the third argument, two changes of -1 finish part 0 (count 2), but
		// visualRemaining still shows 2. The call without that argument then lowers
		// visualRemaining by 2, to 0. The level's own tasks still read 2.
		status.changeTaskQuantity(0, -1, false);
		Assert.Empty(tasks.getFinishedSlotsIds());
		status.changeTaskQuantity(0, -1, false);
		Assert.Equal(new[] { 0 }, tasks.getFinishedSlotsIds());
		Assert.Equal(2, tasks.aimParts[0].visualRemaining);
		status.changeTaskQuantity(0, -2);
		Assert.Equal(0, tasks.aimParts[0].visualRemaining);
		Assert.Equal(2, level.tasks.aimParts[0].remaining);
		Assert.Equal(2, status.getTotalAimLeft().remaining);

		// Freeing slot 0 lets part 2 take it. With no parts left, a further assign returns null.
		tasks.removeFromSlot(0);
		Assert.Equal(new[] { 0 }, tasks.getEmptySlotsIds());
		Assert.Equal(0, tasks.aimParts[0].slotId);
		Assert.Equal(2, tasks.assignNextPartIntoSlot(0).partId);
		Assert.Null(tasks.assignNextPartIntoSlot(0));
		status.changeTaskQuantity(1, -1, false);
		status.changeTaskQuantity(2, -3, false);
		// Finishing the rest completes the cloned tasks, while the level's tasks stay unfinished.
		Assert.True(tasks.isFinished());
		Assert.False(level.tasks.isFinished());
	}

	[Fact]
	public void MultitaskPartsShareOneCountAndTheBossAim()
	{
		// In multitask mode one count of 10 is shared, and parts carry multipliers instead of
		// their own counts.
		LevelInfo level = readLevel("{\"moves\": 5, \"table\": {\"width\": 3, \"height\": 3}, \"tasks\": {\"multitask\": true, \"count\": 10,"
			+ " \"parts\": [{\"type\": \"AimFruits\", \"tag\": \"Red\", \"multiplier\": 2}, {\"type\": \"Jelly\", \"multiplier\": 5}]}}");
		GameStatus status = new GameStatus(level.moves, level.tasks.clone());
		Assert.Equal(2, status.tasks.maxActive);
		Assert.Equal(5, status.tasks.aimParts[1].scoreModeMultiplier);
		// A change of 5 on part 1 leaves both parts and the Boss aim at 5 of the shared 10. A
		// further 6 on part 0 finishes the tasks, and the total then reads 0.
		status.changeTaskQuantity(1, 5, false);
		Assert.Equal(5, status.tasks.aimParts[0].remaining);
		Assert.Equal(5, status.tasks.aimParts[1].remaining);
		AimPart boss = status.getTotalAimLeft();
		Assert.Equal("Boss", boss.aimInfo.taskTypeName);
		Assert.Equal(5, boss.remaining);
		status.changeTaskQuantity(0, 6, false);
		Assert.True(status.tasks.isFinished());
		Assert.Equal(0, status.getTotalAimLeft().remaining);
	}

	[Fact]
	public void FeatureNameMapsMergeDuplicateKeys()
	{
		Match3Setup.init();
		FeatureManager fm = FeatureManager.Instance;
		Dictionary<string, int> lines = fm.getFruitLineDirectionMap();
		HashSet<int> timers = new HashSet<int>();
		// Timer1 to Timer9 must map to nine distinct line directions, none of them Horizontal. A
		// Timer fruit also counts as having a color.
		for (int i = 1; i <= 9; i++)
			timers.Add(lines["Timer" + i]);
		Assert.Equal(9, timers.Count);
		Assert.DoesNotContain(StandartFruitLineDirection.Horizontal, timers);
		Assert.True(Fruit.hasColor(new Fruit(0, StandartFruitColor.Green, fm.getFruitTypeMap()["Timer"])));
		foreach (string name in new[] { "Normal", "Chameleon3", "Collect2", "MysteryCell", "Spiral" })
			Assert.Contains(name, fm.getFruitTypeMap().Keys);
	}
}

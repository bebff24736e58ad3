using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// One board per rule. Every board starts as written, and every refill is a Spiral (a fruit of no
/// colour), so each move below plays the same way on every run.
/// </summary>
public class FeatureTests
{
	// The move: (1,1) and (1,2) change places, which makes the middle row Red Red Red.
	const string MatchMiddleRow = "G R B/R Y R/";
	static readonly Point From = new Point(1, 1), To = new Point(1, 2);
	const string Refill = "\"spiral\": {\"probability\": 1}, ";

	static ShuffleMatch3Core play(string rows, string fields, string parts = Boards.RedAim)
	{
		return Boards.play(Boards.level(rows, Refill + fields, parts));
	}

	static LayerFeature feature(string id)
	{
		return (LayerFeature)FeatureManager.Instance.getFeature(id);
	}

	static int layers(ShuffleMatch3Core core, string id, int x, int y)
	{
		return LayerFeature.getCount(core.algorithm.table.getCell2(x, y), feature(id).layerId);
	}

	static Fruit fruit(ShuffleMatch3Core core, int x, int y)
	{
		return core.algorithm.table.getCell2(x, y).fruit;
	}

	static int remaining(ShuffleMatch3Core core)
	{
		return core.game_status.tasks.aimParts[0].remaining;
	}

	// Layer: a match on a cell takes one layer off it and counts the task; a match beside it does not.
	// A wide entry is one layer per cell.
	[Fact]
	public void JellyLosesOneLayerPerMatchOnItsCell()
	{
		ShuffleMatch3Core core = play(MatchMiddleRow + "V O V",
			"\"jelly\": [{\"x\": 0, \"y\": 1, \"width\": 2}, {\"x\": 2, \"y\": 1, \"count\": 2}, {\"x\": 1, \"y\": 0}], ", "{\"type\": \"Jelly\", \"count\": 5}");
		SolverMoveStatistics stats = core.solver.getMoveStatistics(new GameMove(From, To));
		Assert.Equal(3, stats.layersStats[feature("Jelly").layerId].removed);
		Assert.Equal(5, remaining(core));

		Assert.True(core.swipe.swipe(From, To));
		Assert.Equal(new[] { 0, 0, 1, 1 }, new[] { layers(core, "Jelly", 0, 1), layers(core, "Jelly", 1, 1), layers(core, "Jelly", 2, 1), layers(core, "Jelly", 1, 0) });
		Assert.Equal(2, remaining(core));
	}

	[Fact]
	public void BeesLeaveHoneyWhereTheyGoOff()
	{
		ShuffleMatch3Core core = play("G b B/b Y b/V O V", "\"beeHoney\": {\"probability\": 0}, \"jelly\": [{\"x\": 0, \"y\": 1}], ", "{\"type\": \"Honey\", \"count\": 3}");
		Assert.True(core.swipe.swipe(From, To));
		Assert.Equal(1, layers(core, "Jelly", 0, 1));
		Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { layers(core, "Honey", 0, 1), layers(core, "Honey", 1, 1), layers(core, "Honey", 2, 1), layers(core, "Honey", 1, 0) });
	}

	[Fact]
	public void RabbitIsFoundWhenItsHatIsGone()
	{
		ShuffleMatch3Core core = play(MatchMiddleRow + "V . V",
			"\"findUnderLayer\": [{\"x\": 1, \"y\": 0}], \"findUnder\": [{\"x\": 1, \"y\": 0}], ", "{\"type\": \"FindUnder\", \"count\": 1}");
		Assert.True(core.algorithm.table.getCell2(1, 0).blockMovement);
		Assert.True(core.swipe.swipe(From, To));
		Assert.Equal(0, layers(core, "FindUnder", 1, 0));
		Assert.Equal(0, remaining(core));
		Assert.NotNull(fruit(core, 1, 0));
	}

	// Blocker: hit by a match beside it; it holds its cell until its last layer is off. Rock stays,
	// and a cake of two cells loses one layer as a whole.
	[Fact]
	public void BlockersBesideAMatchLoseALayer()
	{
		ShuffleMatch3Core core = play("G R B Y/R Y R O/. . . .",
			"\"rock\": [{\"x\": 0, \"y\": 0}], \"beton\": [{\"x\": 1, \"y\": 0, \"count\": 2}], \"multiCake\": [{\"x\": 2, \"y\": 0, \"width\": 2}], ");
		Assert.True(core.swipe.swipe(From, To));
		Table table = core.algorithm.table;
		Assert.Equal(1, layers(core, "Rock", 0, 0));
		Assert.Equal(1, layers(core, "Beton", 1, 0));
		Assert.True(table.getCell2(0, 0).blockMovement && table.getCell2(1, 0).blockMovement);
		Assert.Equal(0, layers(core, "MultiCake", 3, 0));
		Assert.False(table.getCell2(3, 0).blockMovement);
		Assert.NotNull(fruit(core, 3, 0));
	}

	// Creator: a bush hit by a match drops a fruit of its colour into the emptied cell.
	[Fact]
	public void BushGrowsItsFruitNextToAMatch()
	{
		ShuffleMatch3Core core = play(MatchMiddleRow + "V . V", "\"fruitCreator5\": [{\"x\": 1, \"y\": 0}], ");
		SolverMoveStatistics stats = core.solver.getMoveStatistics(new GameMove(From, To));
		Assert.Equal(1, stats.fruitCreated[StandartFruitType.Normal]);

		Assert.True(core.swipe.swipe(From, To));
		Assert.Equal(StandartFruitColor.Red, fruit(core, 1, 1).color);
		Assert.Equal(StandartFruitType.Normal, fruit(core, 1, 1).type);
		Assert.Equal(1, layers(core, "FruitCreator5", 1, 0));
	}

	// Portal: the fruit of the entrance comes out at the exit instead of a new one from above.
	[Fact]
	public void FruitFallsThroughThePortal()
	{
		ShuffleMatch3Core core = play(MatchMiddleRow + "V O Y",
			"\"portalIn\": [{\"x\": 0, \"y\": 0}], \"portalOut\": [{\"x\": 2, \"y\": 2}], ");
		Fruit entering = fruit(core, 0, 0);
		Assert.True(core.swipe.swipe(From, To));
		Assert.Same(entering, fruit(core, 2, 2));
		foreach (StateChange task in core.algorithm.taskPlanner.tasks)
		{
			FallDownMovement way = task.argument as FallDownMovement;
			if (way != null && way.moveFruit == entering)
				Assert.Single(way.portalSegment);
		}
	}

	// Mover: a sinking fruit that reaches its layer goes off and counts its task; a flying fruit
	// flies a cell up after the move.
	[Fact]
	public void AnimalOnItsLayerIsCollected()
	{
		ShuffleMatch3Core core = play("G Y B/O m R/R R Y",
			"\"moveDown1\": {\"probability\": 0}, \"moveDownLayer\": [{\"x\": 1, \"y\": 0}], ", "{\"type\": \"MoveDown1\", \"count\": 1}");
		Assert.True(core.swipe.swipe(new Point(2, 0), new Point(2, 1)));
		Assert.Equal(0, remaining(core));
		Assert.Equal(1, layers(core, "MoveDownLayer", 1, 0));
		Assert.NotEqual(FeatureManager.Instance.getFruitTypeMap()["MoveDown1"], fruit(core, 1, 0).type);
	}

	[Fact]
	public void FlyingFruitFliesUpAfterAMove()
	{
		ShuffleMatch3Core core = play(MatchMiddleRow + "V f V", "\"positiveFlying\": {\"probability\": 0}, ");
		Fruit flyer = fruit(core, 1, 0);
		Assert.True(core.swipe.swipe(From, To));
		Assert.Same(flyer, fruit(core, 1, 1));
	}

	// Timer: each move takes one off the count a timer fruit shows (Timer6 is blue).
	[Fact]
	public void TimerCountsDownOnEachMove()
	{
		ShuffleMatch3Core core = play(MatchMiddleRow + "V t V", "\"timer6\": {\"probability\": 0}, ");
		Assert.True(core.swipe.swipe(From, To));
		Assert.Equal(FeatureManager.Instance.getFruitLineDirectionMap()["Timer2"], fruit(core, 1, 0).lineDirection);
	}

	// Chameleon: after a move of the player it takes its other colour.
	[Fact]
	public void ChameleonChangesColourAfterAMove()
	{
		ShuffleMatch3Core core = play(MatchMiddleRow + "V c V", "\"chameleon1\": {\"probability\": 0}, ");
		Assert.True(core.swipe.swipe(From, To));
		Assert.Equal(StandartFruitColor.Orange, fruit(core, 1, 0).color);
		Assert.Equal(FeatureManager.Instance.getFruitTypeMap()["Chameleon1"], fruit(core, 1, 0).type);
	}

	// Collectable: a drum beside a match is collected and counts its task.
	[Fact]
	public void DrumBesideAMatchIsCollected()
	{
		ShuffleMatch3Core core = play(MatchMiddleRow + "V d V", "\"collect1\": {\"probability\": 0}, ", "{\"type\": \"Collect1\", \"count\": 1}");
		Assert.True(core.swipe.swipe(From, To));
		Assert.Equal(0, remaining(core));
	}
}

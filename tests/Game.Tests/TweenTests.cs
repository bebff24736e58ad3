/*
 * Tests the tween manager by attaching it and a tweenable to one fresh GameObject per test and
 * driving the engine in fixed quarter-second steps. The tests then check interpolated positions,
 * callback order inside chained actions, scaling, removal and endless repetition. Dispose destroys
 * the object and runs one zero-length engine step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class TweenTests : IDisposable
{
	readonly GameObject go = new GameObject("tween");
	readonly UTweenManager manager;
	readonly UTweenable node;

	public TweenTests()
	{
		manager = go.AddComponent<UTweenManager>();
		node = go.AddComponent<UTweenable>();
	}

	public void Dispose()
	{
		UnityEngine.Object.Destroy(go);
		// A zero-length step follows the destroy without advancing any time.
		Engine.step(0);
	}

	/// <summary>
	/// Each step is 0.25 s, so frames(4) covers one second of tween time.
	/// </summary>
	static void frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.step(0.25f);
	}

	[Fact]
	public void MoveToReachesItsTargetAtItsDurationAndNotBefore()
	{
		manager.runAction(node, UTweenAction.MoveTo(1f, new Vector2(8, 4)));
		frames(3);
		// Three steps are 0.75 s of the 1 s move from the origin, so x is 0.75 × 8 = 6 and y is
		// 0.75 × 4 = 3, compared to three decimals.
		Assert.Equal(6f, node.getPosition().x, 3);
		Assert.Equal(3f, node.getPosition().y, 3);
		frames(1);
		Assert.Equal(8f, node.getPosition().x, 3);
		Assert.Equal(4f, node.getPosition().y, 3);
	}

	[Fact]
	public void ThenChainRunsInOrderAndCallFuncFires()
	{
		var log = new List<string>();
		manager.runAction(node, UTweenAction.CallFunc(() => log.Add("start"))
			.then(UTweenAction.MoveTo(0.5f, new Vector2(1, 0)))
			.then(UTweenAction.CallFunc(() => log.Add("moved " + node.getPosition().x)))
			.then(UTweenAction.DelayTime(0.5f))
			.then(UTweenAction.ScaleTo(0.5f, 3f))
			.then(UTweenAction.CallFunc(() => log.Add("scaled " + node.getScale().x)))
			.then(UTweenAction.RemoveFromParent()));
		// The leading CallFunc has already fired inside runAction, before any step.
		Assert.Equal(new[] { "start" }, log);
		frames(4);
		// After 1 s the 0.5 s move and the 0.5 s delay are done, but the scale has not started, so
		// scale is still 1.
		Assert.Equal(new[] { "start", "moved 1" }, log);
		Assert.Equal(1f, node.getScale().x);
		frames(2);
		Assert.Equal(new[] { "start", "moved 1", "scaled 3" }, log);
		// Unity's bool conversion is false once RemoveFromParent has destroyed the node.
		Assert.False(node);
	}

	[Fact]
	public void RepeatForeverStartsTheChainAgain()
	{
		manager.runAction(node, UTweenAction.RepeatForever(
			UTweenAction.MoveTo(0.5f, new Vector2(4, 0)).then(UTweenAction.MoveTo(0.5f, Vector2.zero))));
		for (int turn = 0; turn < 3; turn++)
		{
			// Each leg lasts 0.5 s, two steps, and three turns show the chain restarting.
			frames(2);
			Assert.Equal(4f, node.getPosition().x, 3);
			frames(2);
			Assert.Equal(0f, node.getPosition().x, 3);
		}
	}
}

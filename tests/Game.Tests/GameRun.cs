using System;
using UnityEngine;
using UnityStandIn;
using Xunit;

/// <summary>
/// What the host sets up before the game runs (backend stand-in, scene table, store products), and
/// frames run until a condition holds.
/// </summary>
public static class GameRun
{
	public static void start()
	{
		GameServerStandIn.Server.start();
		Scenes.register();
		if (ProductId.getInAppProduct(ProductId.InApp_Coins10) == null) {
			ProductId.initInApps(PaymentProvider.Instance);
		}
	}

	public static void until(Func<bool> condition)
	{
		for (int i = 0; i < 6000 && !condition(); i++) {
			Engine.step(1f / 30);
			System.Threading.Thread.Sleep(1);
		}
		Assert.True(condition());
	}

	/// <summary>
	/// Signs in on a new loading scene, as the start does; the scene stays open.
	/// </summary>
	public static LoadingScene signIn()
	{
		LoadingScene scene = null;
		LoadingScene.openScene(s => scene = s, true);
		bool done = false;
		ApiAuth.Instance.startAuth(scene, () => done = true);
		until(() => done);
		return scene;
	}

	public static void reAuthenticate(SocialAuthData data)
	{
		bool done = false;
		ApiAuth.Instance.reAuthenticateUsingData(data, () => done = true);
		until(() => done);
	}

	/// <summary>
	/// The newest T once it is up; a pop-up once it is not hiding.
	/// </summary>
	public static T opened<T>() where T : Component
	{
		until(() => Engine.find<T>() != null && !(Engine.find<T>() is PopUp && ((PopUp)(object)Engine.find<T>()).hideStarted));
		return Engine.find<T>();
	}

	/// <summary>
	/// The next scene of type T once it is the active one.
	/// </summary>
	public static T next<T>() where T : GameScene
	{
		GameScene before = GameScene.activeScene;
		until(() => GameScene.activeScene is T && GameScene.activeScene != before);
		return (T)GameScene.activeScene;
	}

	/// <summary>
	/// A mouse drag from one cell of the board to another, a frame at each end.
	/// </summary>
	public static void swipe(BasicAnimation board, Point from, Point to)
	{
		Engine.setMouse(screen(board, from), true);
		Engine.step(0.02f);
		Engine.setMouse(screen(board, to), true);
		Engine.step(0.02f);
		Engine.setMouse(screen(board, to), false);
		Engine.step(0.02f);
	}

	static Vector3 screen(BasicAnimation board, Point p)
	{
		Vector2 world = board.tablePointToRealWorldSpace(p);
		return new Vector3(world.x + Screen.width * 0.5f, world.y + Screen.height * 0.5f, 0);
	}

	/// <summary>
	/// A click as NGUI sends it.
	/// </summary>
	public static void click(Component button)
	{
		button.gameObject.SendMessage("OnClick");
	}
}

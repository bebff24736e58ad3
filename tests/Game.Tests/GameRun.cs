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
	/// A click as NGUI sends it.
	/// </summary>
	public static void click(Component button)
	{
		button.gameObject.SendMessage("OnClick");
	}
}

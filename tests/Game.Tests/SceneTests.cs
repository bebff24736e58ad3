/*
 * Checks scene and pop-up lifetimes in the engine: both are opened by registered name, and
 * Engine.step advances time so fades and destruction take place. A newly opened scene becomes
 * active over the old one and fades in, and the old one is then destroyed. While one open is
 * pending, further opens are dropped, but an open started from the open callback still runs.
 * Pop-ups stack above their parent scene and are destroyed with it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandIn;
using Xunit;

/// <summary>
/// Scenes and pop-ups opened by scene name through the engine stand-in.
/// </summary>
public class SceneTests
{
	public SceneTests()
	{
		Engine.registerScene("Loading", typeof(LoadingScene));
		Engine.registerScene("InWorkPopUp", typeof(MessagePopUp));
	}

	/// <summary>
	/// Opens the loading scene at once and lets its fade-in end.
	/// </summary>
	static LoadingScene openLoading()
	{
		LoadingScene scene = null;
		LoadingScene.openScene(s => scene = s, true);
		// Three 0.1 steps outlast the fade, which ends after 0.2 as the first test shows.
		for (int i = 0; i < 3; i++)
			Engine.step(0.1f);
		return scene;
	}

	static MessagePopUp openMessage(GameScene scene, string name)
	{
		MessagePopUp popup = null;
		MessagePopUp.createPopUp(scene, name, new MessagePopUp.Params(), p => popup = p);
		Engine.step(0.1f);
		return popup;
	}

	static UIPanel panel(Component c)
	{
		return c.GetComponent<UIPanel>();
	}

	[Fact]
	public void NewSceneFadesInOverTheOldOneThenDestroysIt()
	{
		LoadingScene first = openLoading();
		Assert.Same(first, GameScene.activeScene);
		Assert.Equal(first.myDepth, panel(first).depth);

		LoadingScene second = null;
		bool dropped_ran = false;
		LoadingScene.openScene(s => second = s);
		// Opened while the previous request is pending, so it is dropped and its callback never
		// runs.
		LoadingScene.openScene(s => dropped_ran = true);
		Assert.Null(second);

		Engine.step(0.1f);
		Assert.Same(second, GameScene.activeScene);
		Assert.False(first.isActive);
		// The new scene sits 5 above the old one's depth. Halfway through the fade, at 0.1, alpha
		// is 0.5 and the old object still exists; after another 0.1 alpha is 1 and the old one is
		// gone.
		Assert.Equal(first.myDepth + 5, panel(second).depth);
		Assert.Equal(0.5f, panel(second).alpha, 3);
		Assert.True(first != null);

		Engine.step(0.1f);
		Assert.Equal(1f, panel(second).alpha, 3);
		Assert.True(first == null);
		Assert.False(dropped_ran);
	}

	[Fact]
	public void ASceneOpenedFromTheOpenCallbackOpensNext()
	{
		openLoading();
		LoadingScene second = null;
		// An open made from inside the open callback is not dropped; it completes over the next
		// steps.
		LoadingScene.openScene(s => LoadingScene.openScene(next => second = next));
		Engine.step(0.1f);
		Engine.step(0.1f);
		Assert.NotNull(second);
		Assert.Same(second, GameScene.activeScene);
	}

	[Fact]
	public void AStartupSceneIsTheRootThatTheFirstOpenedSceneReplaces()
	{
		// Destroys any active scene so that the created object becomes the root.
		if (GameScene.activeScene)
			Object.Destroy(GameScene.activeScene.gameObject);
		Engine.step(0.1f);
		LoadingScene root = Engine.createObject("Loading", typeof(UIPanel), typeof(LoadingScene)).GetComponent<LoadingScene>();
		Assert.Same(root, GameScene.activeScene);

		openLoading();
		Assert.True(root == null);
	}

	[Fact]
	public void UnplannedScenesAndWrongPopUpRootsAreDestroyed()
	{
		LoadingScene scene = openLoading();
		// A scene object made without an open request is destroyed on the next step.
		GameObject stray = Engine.createObject("Loading", typeof(UIPanel), typeof(LoadingScene));
		Engine.step(0.1f);
		Assert.True(stray == null);
		Assert.Same(scene, GameScene.activeScene);

		// A root of another type is destroyed; the request stays pending and drops later ones.
		MessagePopUp wanted = null;
		MessagePopUp.createPopUp(scene, "SocialLogInPopUp", new MessagePopUp.Params(), p => wanted = p);
		Engine.step(0.1f);
		Assert.Null(wanted);
		bool dropped_ran = false;
		PopUp.openPopUp<SocialLogInPopUp>(scene, "SocialLogInPopUp", p => dropped_ran = true);
		// Loading InWorkPopUp by hand gives the pending request its MessagePopUp; the later
		// SocialLogInPopUp request was dropped.
		SceneManager.LoadSceneAsync("InWorkPopUp", LoadSceneMode.Additive);
		Engine.step(0.1f);
		Assert.Same(scene, wanted.parentScene);
		Assert.False(dropped_ran);
	}

	[Fact]
	public void PopUpsStackAboveTheirSceneAndGoWithIt()
	{
		LoadingScene scene = openLoading();
		MessagePopUp first = openMessage(scene, "InWorkPopUp");
		MessagePopUp second = openMessage(scene, "InWorkPopUp");
		Assert.Same(scene, second.parentScene);
		Assert.Equal(first.myDepth, panel(first).depth);
		Assert.True(panel(scene).depth < panel(first).depth && panel(first).depth < panel(second).depth);

		// hide fades the first pop-up out over the steps and destroys it while the second stays. A
		// new scene then takes the old scene and its pop-up with it.
		first.hide();
		for (int i = 0; i < 10; i++)
			Engine.step(0.1f);
		Assert.True(first == null);
		Assert.True(second != null);

		openLoading();
		Assert.True(second == null);
		Assert.True(scene == null);
	}
}

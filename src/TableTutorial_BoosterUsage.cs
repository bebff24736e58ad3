/*
 * Shows a booster usage hint over the board: showUsageTutorial sets the scene and booster, start
 * highlights the cells eligible for that booster, shows its usage text and blocks the UI, and hide
 * undoes this.
 */
using System.Collections.Generic;
using UnityEngine;
using DevToDev.Analytics;

public class TableTutorial_BoosterUsage
{

	private LevelScene _scene;
	private Booster _booster;

	private Tutorial _overlay;

	private bool ended=false;

	private void onEnd()
	{
		// The flag makes repeated hide calls do nothing after the references are cleared.
		if (ended) {
			return;
		}
		ended=true;
		_scene.unblockUI();
		_overlay.hide();

		_scene=null;
		_overlay=null;
	}

	public void hide()
	{
		onEnd ();
	}

	private void start()
	{
		List<Point> points = _scene.manager.boosters.getPointsEligibleForBooster ();
		_overlay = Tutorial.create (_scene, _scene.tutorialBoosterUsage);
		_overlay.tutorialText=ProductId.getBoosterInfo(_booster).usageDescription;
		_scene.prepareTutorialOverlay (_overlay.tableRenderer, points);
		_scene.blockUI();
	}

	public static TableTutorial_BoosterUsage showUsageTutorial(LevelScene scene, Booster booster)
	{
		TableTutorial_BoosterUsage tutorial = new TableTutorial_BoosterUsage ();
		tutorial._scene = scene;
		tutorial._booster = booster;
		tutorial.start ();
		return tutorial;
	}
}

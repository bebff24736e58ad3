// The engine's part of the start: the backend stand-in, the scene table, the first scene and the
// frames; after the start, SolverApi's calls typed on standard input.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityStandIn;

static class Program
{
	/// <summary>
	/// One frame is a thirtieth of a second. It is the engine step and, times 1000 and cut to an
	/// int, a 33 ms sleep between frames.
	/// </summary>
	const float Frame = 1f / 30;

	static void Main()
	{
		GameServerStandIn.Server.start(4445);
		Scenes.register();
		Engine.createObject("Launcher", typeof(Launcher));

		var lines = new ConcurrentQueue<string>();
		// Standard input is read on its own thread into a concurrent queue, so a blocking ReadLine
		// never holds up the frame loop. IsBackground lets the process end while that read still
		// waits.
		new Thread(() => {
			string line;
			while ((line = Console.In.ReadLine()) != null)
				lines.Enqueue(line);
		}) { IsBackground = true }.Start();

		bool started = false;
		GameScene shown = null;
		while (!Engine.quit) {
			Engine.step(Frame);
			// Each new non-null active scene is printed once. A null scene leaves the last one
			// shown.
			if (GameScene.activeScene != shown && GameScene.activeScene != null) {
				shown = GameScene.activeScene;
				Console.WriteLine("[host] scene " + shown.name);
			}
			// Once the map or a level has been active, started stays true. Commands typed before
			// that wait in the queue.
			started = started || GameScene.activeScene is ChooseLevelScene || GameScene.activeScene is LevelScene;
			string command;
			// Every queued command runs in this frame, between engine steps.
			while (started && lines.TryDequeue(out command))
				run(command.Trim());
			Thread.Sleep((int)(Frame * 1000));
		}
	}

	static void run(string command)
	{
		if (command == "")
			return;
		// Arguments are split on spaces with empty entries dropped. A missing argument throws
		// inside the try and is printed as "failed".
		string[] args = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (args[0]) {
			case "solveLevel":
				Console.WriteLine("solveLevel: " + SolverApi.solveLevel(File.ReadAllText(args[1])).toJSON());
				break;
			case "solverLevelMultiple":
				// Results come through the callback and are printed there. The return skips the
				// "done" line.
				SolverApi.solverLevelMultiple(File.ReadAllText(args[1]), int.Parse(args[2]), results => {
					foreach (SolverLevelResult result in results)
						Console.WriteLine("solverLevelMultiple: " + result.toJSON());
				});
				return;
			case "openLevel":
				SolverApi.openLevel(File.ReadAllText(args[1]));
				break;
			case "showSolver":
				SolverApi.showSolver(File.ReadAllText(args[1]));
				break;
			case "serializeTable":
				Console.WriteLine("serializeTable:\n" + SolverApi.serializeTable());
				break;
			case "unlockAllCollections":
				SolverApi.unlockAllCollections();
				break;
			case "openCollection":
				SolverApi.openCollection();
				break;
			default:
				// An unknown name is reported and returns without "done".
				Console.WriteLine("unknown command: " + args[0]);
				return;
			}
			Console.WriteLine(args[0] + ": done");
		} catch (Exception e) {
			Console.WriteLine(args[0] + " failed: " + e);
		}
	}
}

using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as a new process would, with the player's data in a folder of its own.
public static class GameRun
{
	public static string NewFolder()
	{
		return Path.Combine(Path.GetTempPath(), "shooter-" + Guid.NewGuid().ToString("N"));
	}

	public static void Boot(string folder)
	{
		Engine.Reset(folder);
		GameEnvironment.loaded = false;
		Engine.RunInitializers(typeof(GameEnvironment).Assembly);
	}
}

// A stage as its scene holds it: the level is loaded, then its camera, HUD and start point are placed.
public static class StageRun
{
	public static void Place(string level)
	{
		Application.LoadLevel(level);
		Engine.Step();
		foreach (string part in new[] { "Stage/CameraSlider", "Stage/GameGUI", "Stage/StartLevel" })
			Object.Instantiate(Resources.Load(part));
		Engine.Step(2);
	}
}

using System;
using System.IO;
using UnityEngine;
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

// The start: plays the engine's part for the main menu, then prints what the menu shows.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Engine.Reset(System.IO.Path.GetFullPath(args.Length > 0 ? args[0] : "save"));
		Engine.RunInitializers(typeof(GameEnvironment).Assembly);
		MainMenu.Open();
		Engine.RunSeconds(1f);
		Console.WriteLine(MainMenu.Show());
		Application.Quit();
		return 0;
	}
}

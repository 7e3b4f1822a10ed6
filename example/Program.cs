using System;
using UnityEngine;

// The start: does the engine's part for the game's scripts. It builds the scene, sends OnLevelWasLoaded once,
// then runs frames and takes one command a line from standard input (see Commands).
public static class Program
{
	public static void Main()
	{
		Scene.Build();
		Engine.LevelLoaded(0);
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Commands.Run(line))
			{
				break;
			}
		}
		Engine.Quit();
	}
}

using System;
using UnityEngine;

/// <summary>
/// Starts the game as the engine's player would: the prefs from PlayerPrefs.txt (or the file that
/// $PLAYERPREFS names), the scene, then one command a line from standard input until quit.
/// </summary>
public static class Program
{
	public static void Main()
	{
		PlayerPrefs.Open(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt");
		Host host = new Host(Scene.Build(), Console.Out);
		// A player's first command comes after the start's replay of the saved moves has played.
		while (!PlayerLoop.hasQuit && !Solver.GetInstance().AllowCommands()) PlayerLoop.RunFrame();
		string line;
		while (!PlayerLoop.hasQuit && (line = Console.ReadLine()) != null)
			if (!host.Run(line.Trim())) Console.Error.WriteLine("unknown command: " + line);
		host.Run("quit");
	}
}

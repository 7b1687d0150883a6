// The start: builds the scene for the words given, runs to the home screen, then plays typed
// commands from the terminal or a piped file until quit or the end of input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = Environment.GetEnvironmentVariable("PREFS_FILE");
		PlayerPrefs.filePath = Path.GetFullPath(string.IsNullOrEmpty(prefs) ? "player.prefs" : prefs);
		// Two other players on the local stand-in board, so a friend's row can show at a level start.
		Social.AddScore(SocialLogic.leaderboardId, "Ada", 2);
		Social.AddScore(SocialLogic.leaderboardId, "Bo", 6);
		SceneBuilder.Build(args);
		EngineLoop.Run(4f); // the warm-up frames and the home screen's intro
		Console.WriteLine(Commands.Run("show"));
		bool piped = Console.IsInputRedirected;
		while (!Commands.quit && !Application.quitRequested)
		{
			if (!piped) Console.Write("> ");
			string line = Console.ReadLine();
			if (line == null) break;
			if (piped && line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
			string output = Commands.Run(line);
			if (output.Length > 0) Console.WriteLine(output);
		}
		if (Application.quitRequested) Console.WriteLine("the game quit");
		if (!Commands.quit) EngineLoop.Quit();
		return 0;
	}
}

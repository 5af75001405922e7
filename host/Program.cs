using System;
using UnityEngine;

/// <summary>
/// The start: loads "Gameplay", then runs the commands read from standard input, one a line, at
/// 30 frames per second of real time; quits at the end of input or when the game quits.
/// </summary>
public static class Program {
	public static void Main () {
		HostRunner.RealTime = true;
		HostRunner.Start ();
		string line;
		while (!Application.QuitRequested && (line = Console.ReadLine ()) != null) {
			line = line.Trim ();
			if (line.Length == 0 || line.StartsWith ("#"))
				continue;
			Console.WriteLine ("> " + line);
			Console.Write (HostRunner.Run (line));
		}
		// The end of input closes the game, as a player quitting it (PlayerPrefs are saved).
		if (!Application.QuitRequested)
			Application.Quit ();
	}
}

// Stand-in for the game's native sharing service (SocialDemo; no SDK named behind it), as
// MenuScreenScript.cs, LeaderboardScreen.cs and SettingsScreen.cs call it: records and prints each share.
// Nothing is shared. Not the real service.
using System.Collections.Generic;
using UnityEngine;

public static class SocialDemo
{
	// What the game asked, in order ("Create", "shareGameText", "shareAndSendPic").
	public static List<string> Calls = new List<string>();

	static void Record(string call, string line)
	{
		Calls.Add(call);
		Debug.Log("Share: " + line);
	}

	public static void Create()
	{
		Record("Create", "created");
	}

	public static void shareGameText()
	{
		Record("shareGameText", "game text shared");
	}

	public static void shareAndSendPic()
	{
		Record("shareAndSendPic", "game text and screenshot shared");
	}
}

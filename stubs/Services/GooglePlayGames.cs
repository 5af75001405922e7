// Stand-in for the Google Play Games plugin (GooglePlayGames, GooglePlayGames.BasicApi; the 0.10-era API
// MenuScreenScript.cs uses): nobody is signed in, so Authenticate answers false and reports answer false.
// Every call is recorded in PlayGamesPlatform.Calls and printed. Not the real service.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;

	public class PlayGamesPlatform
	{
		// TEST-ONLY: only a test's own call sets this. While true the player counts as signed in:
		// Authenticate answers true, IsAuthenticated is true and reports succeed.
		public static bool TestSignedIn;

		// What the game asked, in order, with the answer given (e.g. "ReportScore 1234 YOUR_LEADERBOARD_ID: false").
		public static List<string> Calls = new List<string>();

		public static bool DebugLogEnabled { get; set; }

		static PlayGamesPlatform instance;

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PlayGamesPlatform();
				}
				return instance;
			}
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			instance = new PlayGamesPlatform();
			Record("InitializeInstance");
		}

		static void Record(string call)
		{
			Calls.Add(call);
			Debug.Log("PlayGames: " + call);
		}

		public void Authenticate(Action<bool> callback, bool silent)
		{
			Record("Authenticate" + (silent ? " silent" : string.Empty) + ": " + (TestSignedIn ? "true" : "false"));
			callback(TestSignedIn);
		}

		public bool IsAuthenticated()
		{
			return TestSignedIn;
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Record("ReportProgress " + achievementID + " " + progress + ": " + (TestSignedIn ? "true" : "false"));
			callback(TestSignedIn);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Record("ReportScore " + score + " " + board + ": " + (TestSignedIn ? "true" : "false"));
			callback(TestSignedIn);
		}

		public void ShowLeaderboardUI()
		{
			Record("ShowLeaderboardUI");
		}

		public void ShowAchievementsUI()
		{
			Record("ShowAchievementsUI");
		}
	}
}

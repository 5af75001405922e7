// Stand-in for the game's analytics service (AnalyticsDemo; no SDK named behind it), as MenuScreenScript.cs
// and GameManager.cs call it: a kept-alive singleton that records and prints each event. Not the real
// service.
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsDemo : MonoBehaviour
{
	// Every event sent, in order (e.g. "MissionsAnalytic Game_Start", "LeaderboardAnalytic Leaderboard-Score 12").
	public static List<string> Events = new List<string>();

	public static AnalyticsDemo instance;

	public static AnalyticsDemo Create()
	{
		if (instance == null)
		{
			instance = new GameObject().AddComponent<AnalyticsDemo>();
			instance.name = "AnalyticsDemo";
			DontDestroyOnLoad(instance);
		}
		return instance;
	}

	static void Record(string analyticsEvent)
	{
		Events.Add(analyticsEvent);
		Debug.Log("Analytics: " + analyticsEvent);
	}

	public void MissionOverAnalytic(string result)
	{
		Record("MissionOverAnalytic " + result);
	}

	public void LeaderboardAnalytic(string name, int score)
	{
		Record("LeaderboardAnalytic " + name + " " + score);
	}

	public void MissionsAnalytic(string mission)
	{
		Record("MissionsAnalytic " + mission);
	}
}

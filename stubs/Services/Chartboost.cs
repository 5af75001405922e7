// Stand-in for the Chartboost ads SDK (namespace ChartboostSDK), as GameManager.cs and MenuScreenScript.cs
// use it: records and prints each call and answers from that record (an interstitial or rewarded video is
// there once it was cached for that location; showing it uses it up). Not the real service.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");

		readonly string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public static class Chartboost
	{
		// What the game asked, in order (e.g. "cacheInterstitial Home Screen", "showInterstitial Home Screen: shown").
		// The cached ads are read from it, so clearing it forgets them too.
		public static List<string> Calls = new List<string>();

		public static event Func<CBLocation, bool> shouldDisplayInterstitial;

		static void Record(string call)
		{
			Calls.Add(call);
			Debug.Log("Chartboost: " + call);
		}

		// Cached when "cache<kind> <location>" comes after the last "show<kind> <location>: shown".
		static bool Cached(string kind, CBLocation location)
		{
			return Calls.LastIndexOf("cache" + kind + " " + location) > Calls.LastIndexOf("show" + kind + " " + location + ": shown");
		}

		public static void Create()
		{
			Record("Create");
		}

		public static void setShouldPauseClickForConfirmation(bool shouldPause)
		{
			Record("setShouldPauseClickForConfirmation " + shouldPause);
		}

		public static void setAutoCacheAds(bool autoCacheAds)
		{
			Record("setAutoCacheAds " + autoCacheAds);
		}

		public static void cacheInterstitial(CBLocation location)
		{
			Record("cacheInterstitial " + location);
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return Cached("Interstitial", location);
		}

		public static void showInterstitial(CBLocation location)
		{
			if (!Cached("Interstitial", location))
			{
				Record("showInterstitial " + location + ": none cached");
			}
			else if (shouldDisplayInterstitial != null && !shouldDisplayInterstitial(location))
			{
				Record("showInterstitial " + location + ": declined by shouldDisplayInterstitial");
			}
			else
			{
				Record("showInterstitial " + location + ": shown");
			}
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			Record("cacheRewardedVideo " + location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			Record("showRewardedVideo " + location + (Cached("RewardedVideo", location) ? ": shown" : ": none cached"));
		}
	}
}

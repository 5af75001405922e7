// Stand-in for the game's interstitial-ad service (InterstitialAdDemo; no SDK named behind it), as
// GameManager.cs calls it: records and prints each call; an ad is cached once cacheAd was called, and
// showing it uses it up. Not the real service.
using System.Collections.Generic;
using UnityEngine;

public static class InterstitialAdDemo
{
	// What the game asked, in order ("cacheAd", "showAdClicked: shown" / "showAdClicked: none cached").
	// The cached ad is read from it, so clearing it forgets the ad too.
	public static List<string> Calls = new List<string>();

	public static bool AdCachedStatus()
	{
		return Calls.LastIndexOf("cacheAd") > Calls.LastIndexOf("showAdClicked: shown");
	}

	public static void showAdClicked()
	{
		bool cached = AdCachedStatus();
		Calls.Add(cached ? "showAdClicked: shown" : "showAdClicked: none cached");
		Debug.Log(cached ? "Ads: interstitial shown" : "Ads: no interstitial cached");
	}

	public static void cacheAd()
	{
		Calls.Add("cacheAd");
		Debug.Log("Ads: interstitial cached");
	}
}

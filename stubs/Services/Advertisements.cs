// Stand-in for the game's banner-ad service (Advertisements; no SDK named behind it), as MenuScreenScript.cs
// and Purchaser.cs call it: records and prints each call and keeps whether the banner shows. Not the real
// service.
using System.Collections.Generic;
using UnityEngine;

public static class Advertisements
{
	// What the game asked, in order (e.g. "Create", "visibilityChangeAd False").
	public static List<string> Calls = new List<string>();

	// Whether the banner shows: true once created, then as visibilityChangeAd last set it.
	public static bool visible;

	public static void Create()
	{
		visible = true;
		Calls.Add("Create");
		Debug.Log("Ads: banner created (shown)");
	}

	public static void visibilityChangeAd(bool show)
	{
		visible = show;
		Calls.Add("visibilityChangeAd " + show);
		Debug.Log("Ads: banner " + (show ? "shown" : "hidden"));
	}
}

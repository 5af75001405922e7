// Stand-in for the Vungle ads SDK (plugin 5.x static init, as MenuScreenScript.cs calls it): records and
// prints the call. Not the real service.
using System.Collections.Generic;
using UnityEngine;

public static class Vungle
{
	// What the game asked, in order.
	public static List<string> Calls = new List<string>();

	public static void init(string androidAppId, string iosAppId, string winAppId)
	{
		string call = "init " + androidAppId + " " + iosAppId + " " + winAppId;
		Calls.Add(call);
		Debug.Log("Vungle: " + call);
	}
}

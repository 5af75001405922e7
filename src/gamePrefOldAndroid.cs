using UnityEngine;

/// <summary>
/// Device id for the leaderboard server.
/// </summary>
public static class gamePrefOldAndroid {
	public static string getDeviceId () {
		return SystemInfo.deviceUniqueIdentifier;
	}
}

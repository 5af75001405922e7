// Stand-in for the Unity engine (UnityEngine.Social, UnityEngine.SocialPlatforms): nobody is signed in; callbacks get false or empty arrays. Not the real engine.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
	}

	public interface IScore
	{
		string formattedValue { get; }
		string userID { get; }
		int rank { get; }
	}

	// Minimal platform interface (the members Social forwards to the active platform).
	public interface ISocialPlatform
	{
		void LoadAchievements(Action<IAchievement[]> callback);
		void ShowAchievementsUI();
	}

	// The platform when no other is active: nobody is signed in.
	internal sealed class LocalPlatform : ISocialPlatform
	{
		public void LoadAchievements(Action<IAchievement[]> callback) { if (callback != null) callback(new IAchievement[0]); }
		public void ShowAchievementsUI() { Debug.Log("Social.ShowAchievementsUI: not signed in"); }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform s_Active;

		public static ISocialPlatform Active
		{
			get { return s_Active ?? (s_Active = new LocalPlatform()); }
			set { s_Active = value; }
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
		public static void LoadScores(string leaderboardID, Action<IScore[]> callback) { if (callback != null) callback(new IScore[0]); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}

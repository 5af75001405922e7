// Stand-in for the Unity engine (UnityEngine.Time, UnityEngine.Random): the simulated clock and Unity's random helpers. Not the real engine.

namespace UnityEngine
{
	// The clock is simulated: each frame advances unscaled time by 1/Application.targetFrameRate (30 when <= 0).
	public static class Time
	{
		internal static double s_Time;
		internal static double s_UnscaledTime;
		internal static double s_FixedTime;
		internal static double s_LevelLoadTime;
		internal static float s_DeltaTime;
		internal static float s_UnscaledDeltaTime;
		internal static bool s_InFixedStep;
		static float s_TimeScale = 1f;
		static int s_FrameCount;

		public static float fixedDeltaTime = 0.02f;

		public static float time { get { return s_InFixedStep ? (float)s_FixedTime : (float)s_Time; } }
		public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : s_DeltaTime; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
		/// <summary>
		/// Unity measures real elapsed time here; this stub returns the simulated unscaled clock,
		/// so it only moves when AdvanceFrame runs.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)s_UnscaledTime; } }
		public static int frameCount { get { return s_FrameCount; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set
			{
				if (value < 0f) { Debug.LogError("Time.timeScale can't be negative"); return; }
				s_TimeScale = value;
			}
		}

		internal static void AdvanceFrame()
		{
			int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
			float dt = 1f / fps;
			s_UnscaledDeltaTime = dt;
			s_UnscaledTime += dt;
			s_DeltaTime = dt * s_TimeScale;
			s_Time += s_DeltaTime;
			s_FrameCount++;
		}

		internal static void ResetClock()
		{
			s_Time = 0;
			s_UnscaledTime = 0;
			s_FixedTime = 0;
			s_LevelLoadTime = 0;
			s_DeltaTime = 0f;
			s_UnscaledDeltaTime = 0f;
			s_InFixedStep = false;
			s_TimeScale = 1f;
			s_FrameCount = 0;
			fixedDeltaTime = 0.02f;
		}
	}

	public static class Random
	{
		static System.Random s_Rng = new System.Random();

		/// <summary>
		/// Seeded sequences come from System.Random, so a given seed yields different numbers than
		/// Unity's own generator gives for it.
		/// </summary>
		public static void InitState(int seed) { s_Rng = new System.Random(seed); }

		internal static void ResetState() { s_Rng = new System.Random(); }

		// inclusive of both ends, as Unity
		public static float value { get { return (float)(s_Rng.Next(0, 16777217) / 16777216.0); } }

		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (maxInclusive - minInclusive) * value;
		}

		public static int Range(int minInclusive, int maxExclusive)
		{
			if (maxExclusive > minInclusive) return s_Rng.Next(minInclusive, maxExclusive);
			if (maxExclusive < minInclusive) return maxExclusive + 1 + s_Rng.Next(0, minInclusive - maxExclusive);
			return minInclusive;
		}
	}
}

// Stand-in for the Unity engine (UnityEngine.Application, Screen, SystemInfo, Debug): device and app state; Debug prints to standard output. Not the real engine.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		IPhonePlayer = 8,
		Android = 11
	}

	public enum LogType
	{
		Error = 0,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public enum ScreenOrientation
	{
		LandscapeLeft = 3,
		Landscape = 3
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		// host-facing
		public static bool QuitRequested;
		public static string LastOpenedURL;

		public static int targetFrameRate = -1;
		public static bool runInBackground;
		/// <summary>
		/// Always Android here, whatever the host, unlike Unity, which reports the platform the
		/// player runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>
		/// Nothing is opened here; the URL is only recorded and printed, where Unity hands it to
		/// the system.
		/// </summary>
		public static void OpenURL(string url)
		{
			LastOpenedURL = url;
			Console.WriteLine("OpenURL: " + url);
		}

		public static void Quit() { Quit(0); }

		/// <summary>
		/// The process keeps running here: Quit only sets QuitRequested, saves PlayerPrefs and
		/// sends OnApplicationQuit once, where a Unity player shuts down.
		/// </summary>
		public static void Quit(int exitCode)
		{
			bool first = !QuitRequested;
			QuitRequested = true;
			PlayerPrefs.Save();
			Console.WriteLine("Application.Quit");
			if (first) EngineLoop.SendToAll("OnApplicationQuit", null);
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			LogCallback cb = logMessageReceived;
			if (cb != null) cb(condition, stackTrace, type);
		}

		internal static void ResetState()
		{
			QuitRequested = false;
			LastOpenedURL = null;
			targetFrameRate = -1;
			runInBackground = false;
		}
	}

	public static class SleepTimeout
	{
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		static int s_Width = 480;
		static int s_Height = 320;

		public static int width { get { return s_Width; } }
		public static int height { get { return s_Height; } }
		public static float dpi { get { return 160f; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool fullScreen = true;

		internal static void ResetState()
		{
			s_Width = 480;
			s_Height = 320;
			sleepTimeout = SleepTimeout.SystemSetting;
			orientation = ScreenOrientation.LandscapeLeft;
			fullScreen = true;
		}
	}

	public static class SystemInfo
	{
		static string s_Id;

		// A stable per-machine id: SHA-1 of /etc/machine-id (or the machine name), hex, as Unity's Android id looks.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_Id == null)
				{
					string seed = null;
					try { if (File.Exists("/etc/machine-id")) seed = File.ReadAllText("/etc/machine-id").Trim(); }
					catch (Exception) { }
					if (string.IsNullOrEmpty(seed)) seed = Environment.MachineName;
					byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(seed));
					StringBuilder sb = new StringBuilder();
					foreach (byte b in hash) sb.Append(b.ToString("x2"));
					s_Id = sb.ToString();
				}
				return s_Id;
			}
		}
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}

	public static class Debug
	{
		static void Write(string text, LogType type)
		{
			Console.WriteLine(text);
			Application.RaiseLog(text, "", type);
		}

		static string Str(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Write(Str(message), LogType.Log); }
		public static void LogWarning(object message) { Write("Warning: " + Str(message), LogType.Warning); }
		public static void LogError(object message) { Write("Error: " + Str(message), LogType.Error); }

		public static void LogException(Exception exception)
		{
			Console.WriteLine(EngineLoop.FormatException(exception));
			Application.RaiseLog(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
		}
	}
}

// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): in memory, read from a file on first use, written on Save. Not the real engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	// File: $PLAYERPREFS_PATH, else ~/.carrun-playerprefs.txt. One line per key: key TAB type(i/f/s) TAB value, with \\ \t \n \r escaped.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Prefs;

		/// <summary>
		/// Unity keeps preferences in a platform store such as the registry or a plist, while this
		/// stub reads and writes the single text file named here.
		/// </summary>
		static string FilePath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
				if (!string.IsNullOrEmpty(p)) return p;
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".carrun-playerprefs.txt");
			}
		}

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (s_Prefs == null) Load();
				return s_Prefs;
			}
		}

		internal static void DropCache() { s_Prefs = null; }

		static void Load()
		{
			s_Prefs = new Dictionary<string, object>();
			string path = FilePath;
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[0]);
				string value = Unescape(parts[2]);
				switch (parts[1])
				{
					case "i":
						int i;
						if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) s_Prefs[key] = i;
						break;
					case "f":
						float f;
						if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) s_Prefs[key] = f;
						break;
					case "s":
						s_Prefs[key] = value;
						break;
				}
			}
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Prefs)
			{
				string type, value;
				if (kv.Value is int) { type = "i"; value = ((int)kv.Value).ToString(CultureInfo.InvariantCulture); }
				else if (kv.Value is float) { type = "f"; value = ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture); }
				else { type = "s"; value = (string)kv.Value; }
				sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(value)).Append('\n');
			}
			try
			{
				string path = FilePath;
				string dir = Path.GetDirectoryName(path);
				if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
				File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
			}
			catch (Exception e)
			{
				Debug.LogError("PlayerPrefs.Save failed: " + e.Message);
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}

		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; }

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteAll() { Prefs.Clear(); }
	}
}

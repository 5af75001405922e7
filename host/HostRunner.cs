using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine host's part: starts the scene and runs typed commands (frames, touches, keys, tilt,
/// button clicks, look). The program and the tests drive the game through this same code.
/// </summary>
public static class HostRunner {
	/// <summary>True in the program: each frame takes at least 1/30 s of real time.</summary>
	public static bool RealTime;
	static Vector2 pointer;

	/// <summary>Registers the scene and prefabs, loads "Gameplay" and runs its first frame, so the
	/// first command finds the scene started (no EngineLoop.Reset).</summary>
	public static void Start () {
		GameScene.Register ();
		Application.targetFrameRate = 30;
		EngineLoop.LoadSceneNow ("Gameplay");
		Frames (1);
	}

	static int Fps { get { return Application.targetFrameRate > 0 ? Application.targetFrameRate : 30; } }

	/// <summary>Runs n frames (fewer if the game quits).</summary>
	public static void Frames (int n) {
		for (int i = 0; i < n && !Application.QuitRequested; i++) {
			Stopwatch clock = Stopwatch.StartNew ();
			EngineLoop.Frame ();
			int left = 1000 / Fps - (int)clock.ElapsedMilliseconds;
			if (RealTime && left > 0)
				Thread.Sleep (left);
		}
	}

	/// <summary>Runs one command line and returns what it prints (without the echo).</summary>
	public static string Run (string line) {
		string[] a = line.Trim ().Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0)
			return string.Empty;
		try {
			switch (a [0]) {
			case "frames":
				Frames (int.Parse (a [1]));
				return string.Empty;
			case "wait":
				Frames ((int)Math.Round (float.Parse (a [1], CultureInfo.InvariantCulture) * Fps));
				return string.Empty;
			case "down":
			case "move":
				pointer = new Vector2 (float.Parse (a [1], CultureInfo.InvariantCulture), float.Parse (a [2], CultureInfo.InvariantCulture));
				Input.SetPointer (true, pointer);
				return string.Empty;
			case "up":
				Input.SetPointer (false, pointer);
				return string.Empty;
			case "tap":
				Run ("down " + a [1] + " " + a [2]);
				Frames (1);
				Input.SetPointer (false, pointer);
				Frames (1);
				return string.Empty;
			case "key":
				Input.SetKey (Key (a [1]), true);
				Frames (1);
				Input.SetKey (Key (a [1]), false);
				Frames (1);
				return string.Empty;
			case "tilt":
				Input.SetAcceleration (new Vector3 (float.Parse (a [1], CultureInfo.InvariantCulture), 0, 0));
				return string.Empty;
			case "click":
				return Click (a);
			case "look":
				return Look ();
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is OverflowException) {
			return "bad command: " + line + " (" + e.Message + ")\n";
		}
		return "unknown command: " + line + "\n";
	}

	static KeyCode Key (string name) {
		return (KeyCode)Enum.Parse (typeof (KeyCode), name, true);
	}

	// click OBJECT METHOD [ARG]; an object name may hold spaces ("Main Camera"): the longest
	// leading words that name an object win.
	static string Click (string[] a) {
		for (int n = a.Length - 2; n >= 1; n--) {
			GameObject go = EngineLoop.FindAny (string.Join (" ", a, 1, n));
			if (go == null)
				continue;
			string method = a [n + 1];
			if (n + 2 >= a.Length) {
				go.SendMessage (method);
			} else {
				string arg = string.Join (" ", a, n + 2, a.Length - n - 2);
				int number;
				if (int.TryParse (arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
					go.SendMessage (method, number);
				else
					go.SendMessage (method, arg);
			}
			return string.Empty;
		}
		return "no object: " + (a.Length > 1 ? a [1] : string.Empty) + "\n";
	}

	/// <summary>What the screen shows: open panels, visible texts, the racer's texts, what was
	/// drawn, playing sounds, the last address opened and the exceptions so far.</summary>
	public static string Look () {
		StringBuilder sb = new StringBuilder ();
		HashSet<Text> racer = new HashSet<Text> ();
		if (RenderingEngine.rdrEngine != null && RenderingEngine.rdrEngine.textCanvas != null)
			racer.UnionWith (RenderingEngine.rdrEngine.textCanvas);
		GameObject canvas = EngineLoop.FindAny ("Canvas");
		sb.Append ("panels:\n");
		if (canvas != null)
			for (int i = 0; i < canvas.transform.childCount; i++)
				if (canvas.transform.GetChild (i).gameObject.activeSelf)
					sb.Append ("  ").Append (canvas.transform.GetChild (i).name).Append ('\n');
		sb.Append ("texts:\n");
		StringBuilder racerTexts = new StringBuilder ();
		StringBuilder sounds = new StringBuilder ();
		foreach (GameObject go in EngineLoop.Objects) {
			if (!go.activeInHierarchy)
				continue;
			Text t = go.GetComponent<Text> ();
			if (t != null && t.enabled && !string.IsNullOrEmpty (t.text))
				Item (racer.Contains (t) ? racerTexts : sb, go.name, t.text);
			TextMesh tm = go.GetComponent<TextMesh> ();
			if (tm != null && !string.IsNullOrEmpty (tm.text))
				Item (sb, go.name, tm.text);
			InputField field = go.GetComponent<InputField> ();
			if (field != null && !string.IsNullOrEmpty (field.text))
				Item (sb, go.name, field.text);
			AudioSource s = go.GetComponent<AudioSource> ();
			if (s != null && s.isPlaying && !s.mute && s.volume > 0)
				sounds.Append ("  ").Append (go.name).Append ('\n');
		}
		sb.Append ("racer texts:\n").Append (racerTexts);
		sb.Append ("drawn: ").Append (GL.StripsLastFrame).Append (" strips, ").Append (GL.VerticesLastFrame)
			.Append (" vertices, ").Append (Graphics.MeshesLastFrame).Append (" meshes\n");
		sb.Append ("sounds:\n").Append (sounds);
		sb.Append ("url: ").Append (Application.LastOpenedURL ?? "-").Append ('\n');
		sb.Append ("exceptions: ").Append (EngineLoop.ExceptionCount);
		if (EngineLoop.LastException != null)
			sb.Append (" (last: ").Append (EngineLoop.LastException.GetType ().Name).Append (": ").Append (EngineLoop.LastException.Message).Append (')');
		sb.Append ('\n');
		return sb.ToString ();
	}

	static void Item (StringBuilder sb, string name, string text) {
		sb.Append ("  ").Append (name).Append (": ").Append (text.Replace ("\r", string.Empty).Replace ("\n", " | ").TrimEnd (' ', '|')).Append ('\n');
	}
}

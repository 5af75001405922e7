using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide loop: tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the program does (the host's scene and commands), from a fresh program
/// state, with its own PlayerPrefs file. Restart() is a second launch on the same saved data.
/// </summary>
public sealed class TestGame : IDisposable {
	public readonly string PrefsPath = Path.Combine (Path.GetTempPath (), "carrun-test-" + Guid.NewGuid ().ToString ("N") + ".txt");

	public TestGame (string boardUrl = "http://127.0.0.1:9/board") {
		Environment.SetEnvironmentVariable ("PLAYERPREFS_PATH", PrefsPath);
		// Nothing leaves this machine: without a server the board posts to a closed local port.
		Environment.SetEnvironmentVariable ("VELRINOR_BOARD_URL", boardUrl);
		Restart ();
	}

	// Every static field of the game, its stand-ins and the host, as at the program's start.
	static readonly List<KeyValuePair<FieldInfo, object>> initial = Snapshot ();

	/// <summary>A new launch of the program: statics, objects, time and input as at start.</summary>
	public void Restart () {
		foreach (KeyValuePair<FieldInfo, object> f in initial)
			f.Key.SetValue (null, Copy (f.Value));
		EngineLoop.Reset ();
		// Each launch draws the same lanes and traffic, so a test repeats exactly.
		UnityEngine.Random.InitState (7);
		HostRunner.Start ();
	}

	static List<KeyValuePair<FieldInfo, object>> Snapshot () {
		List<KeyValuePair<FieldInfo, object>> list = new List<KeyValuePair<FieldInfo, object>> ();
		foreach (Assembly asm in new[] { typeof (Game).Assembly, typeof (InterstitialAdDemo).Assembly, typeof (HostRunner).Assembly })
			foreach (Type t in asm.GetTypes ()) {
				// The engine stand-in's own state is EngineLoop.Reset's; billing is a service.
				if (t.IsGenericTypeDefinition || t.Name.StartsWith ("<") || (t.Namespace != null && t.Namespace.StartsWith ("UnityEngine") && t.Namespace != "UnityEngine.Purchasing"))
					continue;
				RuntimeHelpers.RunClassConstructor (t.TypeHandle);
				foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						list.Add (new KeyValuePair<FieldInfo, object> (f, Copy (f.GetValue (null))));
			}
		return list;
	}

	static object Copy (object value) {
		if (value is Array)
			return ((Array)value).Clone ();
		if (value is IList) {
			IList copy = (IList)Activator.CreateInstance (value.GetType ());
			foreach (object item in (IList)value)
				copy.Add (item);
			return copy;
		}
		return value;
	}

	/// <summary>Runs typed commands, one a line, and returns what they printed.</summary>
	public string Run (params string[] lines) {
		string output = string.Empty;
		foreach (string line in lines)
			output += HostRunner.Run (line);
		return output;
	}

	public static T Find<T> (string name) where T : Component {
		GameObject go = EngineLoop.FindAny (name);
		Assert.True (go != null, "no object " + name);
		return go.GetComponent<T> ();
	}

	public static bool Active (string name) {
		GameObject go = EngineLoop.FindAny (name);
		return go != null && go.activeInHierarchy;
	}

	public void Dispose () {
		EngineLoop.Reset ();
		File.Delete (PrefsPath);
	}
}

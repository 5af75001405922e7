// Stand-in for the Unity engine (UnityEngine.SceneManagement, UnityEngine.Resources): scenes and prefabs are builders/objects the host registers. Not the real engine.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0
	}

	public struct Scene
	{
		internal string m_Name;
		internal int m_BuildIndex;
		internal bool m_Loaded;

		public string name { get { return m_Name ?? ""; } }
		public bool IsValid() { return m_Name != null; }

		/// <summary>
		/// Scenes compare equal here whenever their names match, so two values made for the same
		/// name are equal; Unity compares an internal scene handle instead.
		/// </summary>
		public static bool operator ==(Scene lhs, Scene rhs) { return lhs.m_Name == rhs.m_Name; }
		public static bool operator !=(Scene lhs, Scene rhs) { return lhs.m_Name != rhs.m_Name; }
		public override bool Equals(object other) { return other is Scene && this == (Scene)other; }
		public override int GetHashCode() { return (m_Name ?? "").GetHashCode(); }
	}

	public static class SceneManager
	{
		static readonly List<string> s_Names = new List<string>();
		static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
		static string s_Active;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;
		public static event UnityAction<Scene, Scene> activeSceneChanged;

		// host API: LoadScene(name) builds the scene with this builder (through EngineLoop.Build).
		public static void RegisterScene(string name, Action build)
		{
			if (!s_Builders.ContainsKey(name)) s_Names.Add(name);
			s_Builders[name] = build;
		}

		internal static Action GetBuilder(string name)
		{
			Action b;
			return name != null && s_Builders.TryGetValue(name, out b) ? b : null;
		}

		static Scene Make(string name)
		{
			Scene s = new Scene();
			s.m_Name = name;
			// The build index here is the position of the name in RegisterScene order, not a
			// position in Unity's Build Settings.
			s.m_BuildIndex = name == null ? -1 : s_Names.IndexOf(name);
			s.m_Loaded = name != null;
			return s;
		}

		internal static void SetActive(string name)
		{
			Scene old = GetActiveScene();
			s_Active = name;
			if (old.IsValid())
			{
				UnityAction<Scene> u = sceneUnloaded;
				if (u != null) u(old);
			}
			UnityAction<Scene, Scene> c = activeSceneChanged;
			if (c != null) c(old, GetActiveScene());
		}

		internal static void RaiseSceneLoaded(LoadSceneMode mode)
		{
			UnityAction<Scene, LoadSceneMode> l = sceneLoaded;
			if (l != null) l(GetActiveScene(), mode);
		}

		internal static void ResetState()
		{
			s_Names.Clear();
			s_Builders.Clear();
			s_Active = null;
			sceneLoaded = null;
			sceneUnloaded = null;
			activeSceneChanged = null;
		}

		public static Scene GetActiveScene() { return Make(s_Active); }

		// At the end of the frame, as Unity.
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			EngineLoop.RequestSceneLoad(sceneName, mode);
		}
	}
}

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

		// host API: the object becomes an asset returned by Load(name); a GameObject leaves the scene (no lifecycle messages).
		public static void Register(string name, Object asset)
		{
			s_Assets[name] = asset;
			GameObject go = asset as GameObject;
			if (ReferenceEquals(go, null) && asset is Component) go = ((Component)asset).gameObject;
			if (!ReferenceEquals(go, null)) EngineLoop.MakeAsset(go);
		}

		internal static void ResetState() { s_Assets.Clear(); }

		public static Object Load(string path)
		{
			Object o;
			if (path != null && s_Assets.TryGetValue(path, out o) && Object.IsAlive(o)) return o;
			return null;
		}

		/// <summary>
		/// Nothing is unloaded in this stub, whereas Unity's call frees assets that nothing
		/// references any more.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}

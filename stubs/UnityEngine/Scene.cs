// Stand-in for the Unity engine (UnityEngine.SceneManagement, UnityEngine.Resources): scenes and prefabs are builders/objects the host registers. Not the real engine.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public struct Scene
	{
		internal string m_Name;
		internal int m_BuildIndex;
		internal bool m_Loaded;

		public string name { get { return m_Name ?? ""; } }
		public string path { get { return "Assets/Scenes/" + name + ".unity"; } }
		public int buildIndex { get { return m_BuildIndex; } }
		public bool isLoaded { get { return m_Loaded; } }
		public bool IsValid() { return m_Name != null; }
		public int rootCount
		{
			get
			{
				int n = 0;
				foreach (GameObject go in EngineLoop.LiveObjects()) if (ReferenceEquals(go.m_Transform.m_Parent, null)) n++;
				return n;
			}
		}

		public GameObject[] GetRootGameObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in EngineLoop.LiveObjects())
				if (ReferenceEquals(go.m_Transform.m_Parent, null) && !go.m_DontDestroyOnLoad) list.Add(go);
			return list.ToArray();
		}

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

		public static int sceneCount { get { return s_Active != null ? 1 : 0; } }
		public static int sceneCountInBuildSettings { get { return s_Names.Count; } }

		public static Scene GetActiveScene() { return Make(s_Active); }
		public static Scene GetSceneAt(int index) { return GetActiveScene(); }
		public static Scene GetSceneByName(string name) { return name == s_Active ? GetActiveScene() : new Scene(); }
		public static Scene GetSceneByBuildIndex(int buildIndex) { return buildIndex >= 0 && buildIndex < s_Names.Count ? Make(s_Names[buildIndex]) : new Scene(); }
		public static bool SetActiveScene(Scene scene) { return scene.name == s_Active; }

		// At the end of the frame, as Unity.
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			EngineLoop.RequestSceneLoad(sceneName, mode);
		}

		public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= s_Names.Count)
			{
				Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			LoadScene(s_Names[sceneBuildIndex], mode);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			LoadScene(sceneName, mode);
			return new AsyncOperation();
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			LoadScene(sceneBuildIndex);
			return new AsyncOperation();
		}
	}
}

namespace UnityEngine
{
	public class ResourceRequest : AsyncOperation
	{
		internal Object m_Asset;
		public Object asset { get { return m_Asset; } }
	}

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

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Load(path);
			if (o == null) return null;
			if (systemTypeInstance.IsInstanceOfType(o)) return o;
			GameObject go = o as GameObject;
			if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
			return null;
		}

		public static ResourceRequest LoadAsync(string path)
		{
			ResourceRequest r = new ResourceRequest();
			r.m_Asset = Load(path);
			return r;
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			ResourceRequest r = new ResourceRequest();
			r.m_Asset = Load<T>(path);
			return r;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> list = new List<T>();
			string prefix = string.IsNullOrEmpty(path) ? "" : path.TrimEnd('/') + "/";
			foreach (KeyValuePair<string, Object> kv in s_Assets)
				if ((prefix == "" || kv.Key.StartsWith(prefix)) && kv.Value is T && Object.IsAlive(kv.Value)) list.Add((T)kv.Value);
			return list.ToArray();
		}

		public static T GetBuiltinResource<T>(string path) where T : Object
		{
			Object o = Load(path);
			if (o is T) return (T)o;
			T made = (T)Activator.CreateInstance(typeof(T), true);
			made.name = System.IO.Path.GetFileNameWithoutExtension(path);
			s_Assets[path] = made;
			return made;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
		public static void UnloadAsset(Object assetToUnload) { }
	}
}

// Stand-in for the Unity engine (the player loop): object registry, lifecycle messages, frames, coroutines, Invoke, destroys, scene loads; plus the host-facing EngineLoop API. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineLoop
	{
		// live scene objects and components, in creation order (destroyed ones are pruned at the end of each frame)
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Component> s_Components = new List<Component>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, double>> s_PendingDestroy = new List<KeyValuePair<Object, double>>();
		static int s_DeferDepth;
		static double s_FixedAccumulator;
		static string s_PendingScene;
		static LoadSceneMode s_PendingSceneMode;

		public static int ExceptionCount;
		public static Exception LastException;

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float repeat;
			public bool cancelled;
		}

		// ================= host API =================

		// A fresh program start: every object dropped without messages, time, input, screen, application and counters reset.
		public static void Reset()
		{
			foreach (GameObject go in s_Objects) { go.m_Destroyed = true; foreach (Component c in go.m_Components) c.m_Destroyed = true; }
			foreach (Component c in s_Components) c.m_Destroyed = true;
			s_Objects.Clear();
			s_Components.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_PendingDestroy.Clear();
			s_DeferDepth = 0;
			s_FixedAccumulator = 0;
			s_PendingScene = null;
			ExceptionCount = 0;
			LastException = null;
			Time.ResetClock();
			Input.ResetState();
			Screen.ResetState();
			Application.ResetState();
			GL.ResetCounters();
			Graphics.ResetCounters();
			PlayerPrefs.DropCache();
			Random.ResetState();
			Resources.ResetState();
			SceneManager.ResetState();
			Camera.ResetState();
			Shader.ResetState();
			AudioListener.volume = 1f;
			AudioListener.pause = false;
		}

		// Runs build with Awake/OnEnable held back; then every component on an active object gets them, in creation order.
		public static void Build(Action build)
		{
			s_DeferDepth++;
			try
			{
				build();
			}
			finally
			{
				s_DeferDepth--;
			}
			if (s_DeferDepth == 0) AwakePending();
		}

		// Loads a registered scene at once (LoadScene does the same at the end of the frame).
		public static void LoadSceneNow(string name)
		{
			LoadSceneInternal(name, LoadSceneMode.Single);
		}

		// Every live scene object (active or not), in creation order.
		public static List<GameObject> Objects
		{
			get { return LiveObjects(); }
		}

		// First live scene object of that name, active or not.
		public static GameObject FindAny(string name)
		{
			foreach (GameObject go in s_Objects)
				if (!go.m_Destroyed && !go.m_IsAsset && go.name == name) return go;
			return null;
		}

		// Sends a message (e.g. OnApplicationPause/OnApplicationFocus with a bool) to every enabled MonoBehaviour on an active object.
		public static void SendToAll(string message, object arg)
		{
			foreach (Component c in s_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (ReferenceEquals(mb, null) || !mb.m_Awoken || !Receives(mb)) continue;
				if (arg == null) Messages.Send(mb, message);
				else Messages.Send(mb, message, arg);
			}
		}

		// One frame: time, input edges, Start, FixedUpdate steps, Update, coroutines + Invoke, LateUpdate, OnPostRender (then the draw counts roll), destroys, scene load.
		public static void Frame()
		{
			Time.AdvanceFrame();
			Input.BeginFrame();

			RunStarts();

			s_FixedAccumulator += Time.s_DeltaTime;
			while (s_FixedAccumulator + 1e-7 >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				s_FixedAccumulator -= Time.fixedDeltaTime;
				Time.s_FixedTime += Time.fixedDeltaTime;
				Time.s_InFixedStep = true;
				try { RunMessage("FixedUpdate"); }
				finally { Time.s_InFixedStep = false; }
			}

			RunMessage("Update");
			RunCoroutines(false);
			RunInvokes();
			RunMessage("LateUpdate");
			RunRender();
			GL.RollCounters();
			Graphics.RollCounters();
			RunCoroutines(true);
			// Due destroys take effect only here, after LateUpdate, the camera messages and
			// end-of-frame coroutines. An object destroyed during Update therefore still gets all
			// of those this frame. Unity finishes such destroys before rendering.
			RunDestroys();
			if (s_PendingScene != null)
			{
				string scene = s_PendingScene;
				s_PendingScene = null;
				LoadSceneInternal(scene, s_PendingSceneMode);
			}
			Prune();
		}

		// ================= registry =================

		internal static void RegisterObject(GameObject go)
		{
			s_Objects.Add(go);
		}

		internal static void RegisterComponent(Component c)
		{
			s_Components.Add(c);
		}

		internal static List<GameObject> LiveObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in s_Objects)
				if (!go.m_Destroyed && !go.m_IsAsset) list.Add(go);
			return list;
		}

		internal static List<Component> LiveComponents()
		{
			List<Component> list = new List<Component>();
			foreach (Component c in s_Components)
				if (!c.m_Destroyed && !c.m_GameObject.m_IsAsset && !c.m_GameObject.m_Destroyed) list.Add(c);
			return list;
		}

		internal static List<Object> FindObjects(Type type, bool includeInactive, bool firstOnly)
		{
			List<Object> found = new List<Object>();
			if (type == typeof(GameObject))
			{
				foreach (GameObject go in LiveObjects())
					if (includeInactive || go.activeInHierarchy) { found.Add(go); if (firstOnly) break; }
				return found;
			}
			foreach (Component c in LiveComponents())
			{
				if (!type.IsInstanceOfType(c)) continue;
				if (!includeInactive && !c.m_GameObject.activeInHierarchy) continue;
				found.Add(c);
				if (firstOnly) break;
			}
			return found;
		}

		// An object becomes an asset (a registered prefab): out of the scene, never sent messages.
		internal static void MakeAsset(GameObject go)
		{
			go.m_IsAsset = true;
			foreach (Transform child in go.m_Transform.m_Children) MakeAsset(child.m_GameObject);
		}

		static void Prune()
		{
			s_Objects.RemoveAll(go => go.m_Destroyed || go.m_IsAsset);
			s_Components.RemoveAll(c => c.m_Destroyed || c.m_GameObject.m_IsAsset);
			s_Coroutines.RemoveAll(co => co.m_Done);
			s_Invokes.RemoveAll(e => e.cancelled);
		}

		// ================= lifecycle =================

		internal static bool Receives(Component c)
		{
			return !c.m_Destroyed && c.IsEnabledInternal && !c.m_GameObject.m_IsAsset && c.m_GameObject.activeInHierarchy;
		}

		// Awake (once, when the object is active) then OnEnable (when enabled), unless held back by Build.
		internal static void Activate(Component c)
		{
			if (c.m_Destroyed || c.m_GameObject.m_IsAsset) return;
			if (s_DeferDepth > 0 && !c.m_Awoken) return;
			if (!c.m_GameObject.activeInHierarchy) return;
			if (!c.m_Awoken)
			{
				c.m_Awoken = true;
				c.OnEngineAwake();
				if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy) return;
			}
			if (c.IsEnabledInternal && !c.m_EnableSent)
			{
				c.m_EnableSent = true;
				c.OnEngineEnable();
			}
		}

		// OnDisable (if OnEnable was sent); a deactivated object also loses its coroutines.
		internal static void Deactivate(Component c, bool objectDeactivated)
		{
			if (c.m_EnableSent)
			{
				c.m_EnableSent = false;
				c.OnEngineDisable();
			}
			if (objectDeactivated && c is MonoBehaviour) StopAllCoroutines((MonoBehaviour)c);
		}

		static void AwakePending()
		{
			foreach (Component c in s_Components.ToArray()) Activate(c);
		}

		// go (or an ancestor) changed activeSelf so that go's activeInHierarchy is now `active`.
		internal static void HierarchyActiveChanged(GameObject go, bool active)
		{
			List<GameObject> affected = new List<GameObject>();
			CollectActiveSubtree(go.m_Transform, affected, true);
			foreach (GameObject g in affected)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					if (active) Activate(c);
					else Deactivate(c, true);
				}
			}
		}

		static void CollectActiveSubtree(Transform t, List<GameObject> list, bool isRoot)
		{
			if (!isRoot && !t.m_GameObject.m_Active) return;
			list.Add(t.m_GameObject);
			foreach (Transform child in t.m_Children.ToArray()) CollectActiveSubtree(child, list, false);
		}

		static void RunStarts()
		{
			foreach (Component c in s_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (!ReferenceEquals(mb, null) && !mb.m_Started && mb.m_Awoken && Receives(mb)) CallStart(mb);
			}
		}

		static void CallStart(MonoBehaviour mb)
		{
			mb.m_Started = true;
			IEnumerator routine = Messages.Send(mb, "Start") as IEnumerator;
			if (routine != null && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) StartCoroutine(mb, routine, "Start");
		}

		static void RunMessage(string message)
		{
			foreach (Component c in s_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (ReferenceEquals(mb, null) || !mb.m_Awoken || !Receives(mb)) continue;
				if (!mb.m_Started)
				{
					// Start always comes before the first Update/FixedUpdate/LateUpdate
					CallStart(mb);
					if (!Receives(mb)) continue;
				}
				if (Messages.HasMessage(mb.GetType(), message)) Messages.Send(mb, message);
			}
		}

		static void RunRender()
		{
			List<Camera> cams = new List<Camera>();
			foreach (Camera cam in Camera.allCameras) cams.Add(cam);
			cams.Sort((a, b) => a.depth.CompareTo(b.depth));
			foreach (Camera cam in cams)
			{
				if (!Receives(cam)) continue;
				Camera.s_Current = cam;
				try
				{
					// Only these messages go to scripts on each enabled camera, lowest depth
					// first, and nothing is drawn. Unity renders the camera's view between
					// OnPreRender and OnPostRender.
					foreach (string message in new[] { "OnPreCull", "OnPreRender", "OnPostRender" })
					{
						foreach (Component c in cam.m_GameObject.m_Components.ToArray())
						{
							MonoBehaviour mb = c as MonoBehaviour;
							if (!ReferenceEquals(mb, null) && mb.m_Awoken && Receives(mb) && Messages.HasMessage(mb.GetType(), message))
								Messages.Send(mb, message);
						}
					}
				}
				finally
				{
					Camera.s_Current = null;
				}
			}
		}

		// ================= destroy =================

		internal static void ScheduleDestroy(Object obj, float t)
		{
			s_PendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + Math.Max(0f, t)));
		}

		static void RunDestroys()
		{
			List<KeyValuePair<Object, double>> due = new List<KeyValuePair<Object, double>>();
			for (int i = 0; i < s_PendingDestroy.Count; i++)
			{
				if (s_PendingDestroy[i].Value <= Time.s_Time + 1e-6)
				{
					due.Add(s_PendingDestroy[i]);
					s_PendingDestroy.RemoveAt(i);
					i--;
				}
			}
			foreach (KeyValuePair<Object, double> p in due)
				if (Object.IsAlive(p.Key)) DestroyNow(p.Key);
		}

		// Destroys at once: OnDisable then OnDestroy (for what was awake), children too.
		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (!ReferenceEquals(go, null))
			{
				List<GameObject> all = new List<GameObject>();
				CollectAll(go.m_Transform, all);
				foreach (GameObject g in all)
					foreach (Component c in g.m_Components.ToArray())
						if (!c.m_Destroyed) Deactivate(c, true);
				foreach (GameObject g in all)
					foreach (Component c in g.m_Components.ToArray())
						if (!c.m_Destroyed && c.m_Awoken) c.OnEngineDestroy();
				foreach (GameObject g in all)
				{
					foreach (Component c in g.m_Components) { c.m_Destroyed = true; ForgetOwner(c); }
					g.m_Destroyed = true;
				}
				Transform parent = go.m_Transform.m_Parent;
				if (!ReferenceEquals(parent, null)) parent.m_Children.Remove(go.m_Transform);
				return;
			}
			Component comp = obj as Component;
			if (!ReferenceEquals(comp, null))
			{
				if (comp is Transform)
				{
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					return;
				}
				Deactivate(comp, true);
				if (comp.m_Awoken) comp.OnEngineDestroy();
				comp.m_Destroyed = true;
				ForgetOwner(comp);
				comp.m_GameObject.m_Components.Remove(comp);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void CollectAll(Transform t, List<GameObject> list)
		{
			list.Add(t.m_GameObject);
			foreach (Transform child in t.m_Children.ToArray()) CollectAll(child, list);
		}

		static void ForgetOwner(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (ReferenceEquals(mb, null)) return;
			StopAllCoroutines(mb);
			CancelInvoke(mb, null);
		}

		// ================= scenes =================

		internal static void RequestSceneLoad(string name, LoadSceneMode mode)
		{
			s_PendingScene = name;
			s_PendingSceneMode = mode;
		}

		static void LoadSceneInternal(string name, LoadSceneMode mode)
		{
			Action build = SceneManager.GetBuilder(name);
			if (build == null)
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return;
			}
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject go in LiveObjects())
				{
					if (go.m_Destroyed || !ReferenceEquals(go.m_Transform.m_Parent, null) || go.m_DontDestroyOnLoad) continue;
					DestroyNow(go);
				}
				s_PendingDestroy.RemoveAll(p => !Object.IsAlive(p.Key));
				Prune();
			}
			SceneManager.SetActive(name);
			Time.s_LevelLoadTime = Time.s_Time;
			Build(build);
			SceneManager.RaiseSceneLoaded(mode);
			// what the new scene's Awake destroyed is gone before its first frame
			RunDestroys();
		}

		// ================= coroutines =================

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Routine = routine;
			co.m_MethodName = methodName;
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		// Runs the coroutine until its next wait.
		static void Step(Coroutine co)
		{
			while (!co.m_Done)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					ReportException(e);
					co.m_Done = true;
					return;
				}
				if (co.m_Done) return;
				if (!more)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) { co.m_Done = true; return; }
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator)
				{
					co.m_Stack.Push((IEnumerator)cur);
					continue;
				}
				SetWait(co, cur);
				return;
			}
		}

		static void SetWait(Coroutine co, object wait)
		{
			co.m_Wait = wait;
			co.m_WaitFrame = Time.frameCount;
			WaitForSeconds ws = wait as WaitForSeconds;
			if (ws != null) co.m_WaitUntil = Time.s_Time + ws.m_Seconds;
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.m_Wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (Time.frameCount <= co.m_WaitFrame) return false;
			if (w is WaitForSeconds) return Time.s_Time + 1e-6 >= co.m_WaitUntil;
			if (w is Coroutine) return ((Coroutine)w).m_Done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done) continue;
				MonoBehaviour owner = co.m_Owner;
				if (owner.m_Destroyed || owner.m_GameObject.m_Destroyed) { co.m_Done = true; continue; }
				if (!owner.m_GameObject.activeInHierarchy) continue;
				if (!Ready(co, endOfFrame)) continue;
				Step(co);
			}
		}

		internal static void StopAllCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_Coroutines)
				if (ReferenceEquals(co.m_Owner, owner)) co.m_Done = true;
		}

		// ================= Invoke =================

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			InvokeEntry e = new InvokeEntry();
			e.owner = owner;
			e.method = method;
			e.due = Time.s_Time + Math.Max(0f, time);
			e.repeat = repeat;
			s_Invokes.Add(e);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			foreach (InvokeEntry e in s_Invokes)
				if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method)) e.cancelled = true;
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.cancelled) continue;
				if (e.owner.m_Destroyed) { e.cancelled = true; continue; }
				if (Time.s_Time + 1e-6 < e.due) continue;
				if (e.repeat > 0f) e.due += e.repeat;
				else e.cancelled = true;
				Messages.CallByName(e.owner, e.method, null, false);
			}
		}

		// ================= exceptions =================

		// Printed the way Unity's console shows an uncaught exception; the loop goes on.
		internal static void ReportException(Exception e)
		{
			ExceptionCount++;
			LastException = e;
			Debug.LogException(e);
		}

		internal static string FormatException(Exception e)
		{
			string top = "";
			if (e.StackTrace != null)
			{
				string[] lines = e.StackTrace.Split('\n');
				if (lines.Length > 0) top = "\n" + lines[0].TrimEnd('\r');
			}
			return e.GetType().Name + ": " + e.Message + top;
		}
	}
}

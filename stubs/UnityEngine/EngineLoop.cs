// Not a Unity type: the engine's frame loop and scene registry, the hook the driver (Player/, tests) calls: RunFrame, Reset, input presses and the folder settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>Seconds one frame lasts (times Time.timeScale for scaled time).</summary>
		public static float FrameStep = 1f / 30f;

		/// <summary>The folder Resources.Load reads; null means "Resources" beside the program.</summary>
		public static string ResourcesFolder;

		/// <summary>
		/// The folder for PlayerPrefs (one file) and Application.persistentDataPath; null means the
		/// UNITY_DATA_DIR environment variable, else "UserData" beside the program.
		/// </summary>
		public static string DataFolder;

		internal static string DataFolderPath
		{
			get
			{
				if (!string.IsNullOrEmpty(DataFolder))
					return DataFolder;
				string env = Environment.GetEnvironmentVariable("UNITY_DATA_DIR");
				if (!string.IsNullOrEmpty(env))
					return env;
				return Path.Combine(AppContext.BaseDirectory, "UserData");
			}
		}

		internal static string ResourcesFolderPath
		{
			get { return !string.IsNullOrEmpty(ResourcesFolder) ? ResourcesFolder : Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		/// <summary>Set by Application.Quit; the driver stops running frames.</summary>
		public static bool QuitRequested;

		/// <summary>The latest exceptions thrown by messages and coroutines (logged and swallowed, as Unity does).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		internal static List<GameObject> ms_objects = new List<GameObject>();
		internal static List<MonoBehaviour> ms_behaviours = new List<MonoBehaviour>();
		private static List<Coroutine> ms_coroutines = new List<Coroutine>();
		private static List<KeyValuePair<Object, float>> ms_destroys = new List<KeyValuePair<Object, float>>();
		private static bool ms_loadScene;

		//==================================================================
		// Driver hook
		//==================================================================
		/// <summary>
		/// One frame: time advances; Start for new behaviours, Update, coroutines, LateUpdate,
		/// end-of-frame coroutines, deferred destroys, then a pending scene load.
		/// </summary>
		public static void RunFrame()
		{
			Time.BeginFrame(FrameStep);
			Input.BeginFrame();
			ms_objects.RemoveAll(go => go.m_destroyed);
			ms_behaviours.RemoveAll(b => b.m_destroyed);

			MonoBehaviour[] all = ms_behaviours.ToArray();
			foreach (MonoBehaviour b in all)
			{
				if (!b.m_started && IsRunning(b))
				{
					b.m_started = true;
					Send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in all)
				if (b.m_started && IsRunning(b))
					Send(b, "Update");

			RunCoroutines(false);

			all = ms_behaviours.ToArray();
			foreach (MonoBehaviour b in all)
				if (b.m_started && IsRunning(b))
					Send(b, "LateUpdate");

			RunCoroutines(true);
			RunDestroys();

			if (ms_loadScene)
			{
				ms_loadScene = false;
				foreach (GameObject go in ms_objects.ToArray())
					if (!go.m_destroyed && go.m_transform.m_parent == null && !go.m_keep)
						DestroyNow(go);
			}
		}

		/// <summary>Destroys every object and clears time, input, loaded resources and the random seed; PlayerPrefs are read again from the file (for tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in ms_objects.ToArray())
				if (!go.m_destroyed && go.m_transform.m_parent == null)
					DestroyNow(go);
			ms_objects.Clear();
			ms_behaviours.Clear();
			ms_coroutines.Clear();
			ms_destroys.Clear();
			ms_loadScene = false;
			QuitRequested = false;
			Exceptions.Clear();
			Time.Reset();
			Input.Reset();
			Random.InitState(0);
			Resources.ClearCache();
			PlayerPrefs.Reload();
		}

		/// <summary>The key reads as pressed (GetKeyDown/GetKey) in the next frame and released (GetKeyUp) in the one after.</summary>
		public static void PressKey(KeyCode key)
		{
			Input.ms_pendingKeys.Add(key);
		}

		/// <summary>
		/// The mouse (and the one touch) from the next frame on: position in screen pixels and
		/// whether button 0 is held; GetMouseButtonDown/Up read the change for one frame.
		/// </summary>
		public static void SetMouse(Vector3 position, bool pressed)
		{
			Input.ms_nextMousePosition = position;
			Input.ms_nextMousePressed = pressed;
		}

		//==================================================================
		// Scene registry and messages
		//==================================================================
		private static bool IsRunning(MonoBehaviour b)
		{
			return !b.m_destroyed && b.m_enabled && b.m_gameObject.m_active;
		}

		internal static object CreateInstance(Type type)
		{
			try
			{
				return Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException ?? e;
			}
		}

		/// <summary>Puts a new object tree in the scene and sends Awake/OnEnable where active.</summary>
		internal static void EnterScene(GameObject root)
		{
			Register(root);
			RefreshActive(root);
		}

		private static void Register(GameObject go)
		{
			if (!go.m_inScene)
			{
				go.m_inScene = true;
				ms_objects.Add(go);
				foreach (Component c in go.m_components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
						ms_behaviours.Add(mb);
				}
			}
			foreach (Transform child in go.m_transform.m_children)
				Register(child.m_gameObject);
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			GameObject go = c.m_gameObject;
			if (mb == null || !go.m_inScene)
				return;
			ms_behaviours.Add(mb);
			if (go.m_active)
				Wake(mb);
		}

		private static void Wake(MonoBehaviour mb)
		{
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				Send(mb, "Awake");
			}
			if (mb.m_enabled && !mb.m_enableSent && !mb.m_destroyed && mb.m_gameObject.m_active)
			{
				mb.m_enableSent = true;
				Send(mb, "OnEnable");
			}
		}

		private static void Sleep(MonoBehaviour mb)
		{
			if (mb.m_enableSent)
			{
				mb.m_enableSent = false;
				Send(mb, "OnDisable");
			}
		}

		/// <summary>
		/// Brings activeInHierarchy of the object and its children up to date, sending Awake,
		/// OnEnable and OnDisable (and stopping coroutines) where it changed.
		/// </summary>
		internal static void RefreshActive(GameObject go)
		{
			Transform p = go.m_transform.m_parent;
			ApplyActive(go, p == null || p.m_gameObject.m_active);
		}

		private static void ApplyActive(GameObject go, bool parentActive)
		{
			bool now = go.m_inScene && !go.m_destroyed && go.m_activeSelf && parentActive;
			if (now != go.m_active)
			{
				go.m_active = now;
				foreach (Component c in go.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_destroyed)
						continue;
					if (go.m_active != now)
						break;
					if (now)
						Wake(mb);
					else
					{
						Sleep(mb);
						mb.StopAllCoroutines();
					}
				}
			}
			foreach (Transform child in go.m_transform.m_children.ToArray())
				ApplyActive(child.m_gameObject, go.m_active);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.m_gameObject == null || !mb.m_gameObject.m_active)
				return;
			if (mb.m_enabled)
				Wake(mb);
			else
				Sleep(mb);
		}

		private static Dictionary<(Type, string, int), MethodInfo> ms_methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>A public or private instance method of the script class (or its bases) by name and parameter count.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int paramCount)
		{
			(Type, string, int) key = (type, name, paramCount);
			MethodInfo found;
			if (ms_methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition)
					{
						found = m;
						break;
					}
				}
				if (found != null)
					break;
			}
			ms_methods[key] = found;
			return found;
		}

		/// <summary>Calls a message method without arguments; true when the script has it.</summary>
		internal static bool Send(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m == null)
				return false;
			Invoke(mb, m, null);
			return true;
		}

		internal static bool SendWithValue(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m1 = FindMethod(mb.GetType(), name, 1);
			MethodInfo m0 = FindMethod(mb.GetType(), name, 0);
			if (m1 != null && (value != null || m0 == null))
				Invoke(mb, m1, new object[] { value });
			else if (m0 != null)
				Invoke(mb, m0, null);
			else
				return false;
			return true;
		}

		private static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				object r = m.Invoke(mb, args);
				// A message method may itself be a coroutine (IEnumerator Start()).
				IEnumerator routine = r as IEnumerator;
				if (routine != null)
					StartCoroutine(mb, routine, null);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				// A message value the method cannot take.
				LogException(e);
			}
		}

		internal static void LogException(Exception e)
		{
			// Only the latest ones are kept, so a fault repeated every frame cannot fill memory.
			if (Exceptions.Count >= 1000)
				Exceptions.RemoveAt(0);
			Exceptions.Add(e);
			Console.Error.WriteLine(e.ToString());
		}

		//==================================================================
		// Coroutines
		//==================================================================
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null)
			{
				LogException(new NullReferenceException("routine is null"));
				return null;
			}
			if (!owner.m_gameObject.m_active)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.m_owner = owner;
			c.m_routine = routine;
			c.m_name = name;
			owner.m_coroutines.Add(c);
			ms_coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutine(Coroutine c)
		{
			// Coroutines that wait for a stopped one are not resumed (as in Unity).
			c.m_done = true;
			c.m_owner.m_coroutines.Remove(c);
		}

		private static void Step(Coroutine c)
		{
			if (c.m_done)
				return;
			c.m_stepFrame = Time.frameCount;
			c.m_wait = null;
			bool more;
			try
			{
				more = c.m_routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (c.m_done)
				return;
			if (!more)
			{
				c.m_done = true;
				c.m_owner.m_coroutines.Remove(c);
				if (c.m_waiters != null)
				{
					foreach (Coroutine w in c.m_waiters)
						if (!w.m_done && w.m_wait == c)
							Step(w);
					c.m_waiters = null;
				}
				return;
			}
			object y = c.m_routine.Current;
			IEnumerator nested = y as IEnumerator;
			if (nested != null)
			{
				y = StartCoroutine(c.m_owner, nested, null);
				if (c.m_done)
					return;
			}
			c.m_wait = y;
			WaitForSeconds wfs = y as WaitForSeconds;
			if (wfs != null)
				c.m_resumeTime = Time.time + wfs.m_seconds;
			Coroutine wc = y as Coroutine;
			if (wc != null && !wc.m_done)
			{
				if (wc.m_waiters == null)
					wc.m_waiters = new List<Coroutine>();
				wc.m_waiters.Add(c);
			}
		}

		private static bool IsReady(Coroutine c, bool endOfFrame)
		{
			object y = c.m_wait;
			if (y is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame || c.m_stepFrame == Time.frameCount)
				return false;
			if (y is WaitForSeconds)
				return Time.time >= c.m_resumeTime;
			Coroutine wc = y as Coroutine;
			if (wc != null)
				return wc.m_done && wc.m_waiters == null;
			return true;
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			ms_coroutines.RemoveAll(c => c.m_done);
			foreach (Coroutine c in ms_coroutines.ToArray())
				if (!c.m_done && IsReady(c, endOfFrame))
					Step(c);
		}

		//==================================================================
		// Destroy
		//==================================================================
		internal static void DestroyLater(Object obj, float delay)
		{
			ms_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		private static void RunDestroys()
		{
			if (ms_destroys.Count == 0)
				return;
			List<KeyValuePair<Object, float>> due = new List<KeyValuePair<Object, float>>();
			ms_destroys.RemoveAll(p =>
			{
				if (p.Value > Time.time)
					return false;
				due.Add(p);
				return true;
			});
			foreach (KeyValuePair<Object, float> p in due)
				if (!p.Key.m_destroyed)
					DestroyNow(p.Key);
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				Transform p = go.m_transform.m_parent;
				if (p != null)
					p.m_children.Remove(go.m_transform);
				go.m_transform.m_parent = null;
				DestroyTree(go);
			}
			else if (comp is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted.");
			}
			else if (comp != null)
			{
				comp.m_gameObject.m_components.RemoveAll(c => ReferenceEquals(c, comp));
				DestroyComponent(comp);
			}
			else
			{
				obj.m_destroyed = true;
			}
		}

		private static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
				if (!(c is Transform))
					DestroyComponent(c);
			foreach (Transform child in go.m_transform.m_children.ToArray())
				DestroyTree(child.m_gameObject);
			go.m_active = false;
			go.m_destroyed = true;
			go.m_transform.m_destroyed = true;
		}

		private static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.StopAllCoroutines();
				if (c.m_gameObject.m_active)
					Sleep(mb);
				if (mb.m_awoken)
					Send(mb, "OnDestroy");
			}
			c.m_destroyed = true;
		}

		internal static void LoadScene()
		{
			ms_loadScene = true;
		}
	}
}

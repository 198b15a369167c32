// Part of the engine stand-in (stubs/UnityEngine): the frame loop, coroutines, Invoke, time, scenes, input and PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>What the engine player does each frame; the player program and the tests drive it.</summary>
	public static class EngineLoop
	{
		public static float frameStep = 0.02f;
		/// <summary>Simulated seconds since the start (scaled).</summary>
		public static float now { get { return (float)time; } }
		public static bool printLogs = Environment.GetEnvironmentVariable("PET_LOG") == "1";
		/// <summary>Builds a scene by name (the player's scene table); false when the table has no such scene.</summary>
		public static Func<string, bool> sceneBuilder;
		public static bool quitRequested;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<MonoBehaviour> toWake = new List<MonoBehaviour>();
		internal static bool building;
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		private static readonly List<KeyValuePair<double, Action>> timers = new List<KeyValuePair<double, Action>>();
		private static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
		private static string loadRequest;
		internal static double time, unscaledTime;
		internal static float deltaTime, unscaledDeltaTime;
		internal static int frameCount;
		internal static string sceneName = "";

		internal class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
			public float repeat;
		}

		/// <summary>Forgets every object, timer, coroutine and the time: a fresh engine for a test.</summary>
		public static void Reset()
		{
			roots.Clear(); toDestroy.Clear(); coroutines.Clear(); invokes.Clear(); timers.Clear(); pendingLoads.Clear();
			toWake.Clear(); building = false;
			loadRequest = null; time = unscaledTime = 0.0; deltaTime = unscaledDeltaTime = 0f; frameCount = 0; sceneName = "";
			Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f; quitRequested = false;
			Screen.orientation = ScreenOrientation.Portrait; Screen.sleepTimeout = SleepTimeout.SystemSetting;
			Physics2D.gravity = new Vector2(0f, -9.81f); TouchScreenKeyboard.current = null;
			SceneManager.ClearHandlers();
			Input.Clear();
		}

		public static IEnumerable<GameObject> AllObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject r in roots.ToArray()) Collect(r, list);
			return list;
		}

		internal static void Collect(GameObject go, List<GameObject> list)
		{
			if (go.destroyed) return;
			list.Add(go);
			foreach (Transform c in go.transform.children.ToArray()) Collect(c.gameObject, list);
		}

		internal static bool IsEngineComponent(Type type)
		{
			return type.Assembly == typeof(Component).Assembly && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
				&& type.GetConstructor(Type.EmptyTypes) != null && type != typeof(Component) && type != typeof(Behaviour)
				&& type != typeof(MonoBehaviour) && type != typeof(Transform) && type != typeof(RectTransform);
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == argCount) return m;
			return null;
		}

		internal static bool CallMessage(MonoBehaviour mb, string name, object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
			if (m == null && args.Length == 1) m = FindMethod(mb.GetType(), name, 0);
			if (m == null) return false;
			object result = m.Invoke(mb, m.GetParameters().Length == 0 ? new object[0] : args);
			if (result is IEnumerator e) StartCoroutine(mb, e, null);
			return true;
		}

		/// <summary>Delivers an engine message (collision, trigger, mouse, animation event) to every script on the object.</summary>
		public static bool Send(GameObject go, string name, params object[] args)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) received |= CallMessage(mb, name, args);
			return received;
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			CallMessage(mb, "Awake", new object[0]);
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) CallMessage(mb, "OnEnable", new object[0]);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (nowActive)
				{
					if (!mb.awoken && building) { if (!toWake.Contains(mb)) toWake.Add(mb); }
					else if (!mb.awoken) Wake(mb);
					else if (mb.enabled) CallMessage(mb, "OnEnable", new object[0]);
				}
				else
				{
					if (mb.awoken && mb.enabled) CallMessage(mb, "OnDisable", new object[0]);
					coroutines.RemoveAll(co => co.owner == mb);
				}
			}
		}

		// ---- Instantiate ----

		internal static GameObject CloneTree(GameObject original, Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject copy = CloneObject(original, map, made);
			copy.name = original.name + "(Clone)";
			copy.transform.SetParent(parent, false);
			foreach (Component c in made) Remap(c, map);
			foreach (Component c in made) c.OnCloned();
			List<GameObject> tree = new List<GameObject>();
			Collect(copy, tree);
			foreach (GameObject g in tree)
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb) Wake(mb);
			return copy;
		}

		private static GameObject CloneObject(GameObject original, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.activeSelfValue = original.activeSelfValue;
			map[original] = copy;
			Transform t = copy.transform, o = original.transform;
			t.localPosition = o.localPosition;
			t.localRotation = o.localRotation;
			t.localScale = o.localScale;
			((RectTransform)t).sizeDelta = ((RectTransform)o).sizeDelta;
			map[o] = t;
			foreach (Component c in original.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)c.CloneShallow();
				cc.go = copy;
				if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
				copy.components.Add(cc);
				map[c] = cc;
				made.Add(cc);
			}
			foreach (Transform child in o.children.ToArray())
			{
				GameObject cc = CloneObject(child.gameObject, map, made);
				cc.transform.SetParent(t, false);
			}
			return copy;
		}

		private static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "go") continue;
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
					else if (v is Object[] arr && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						Array copy = Array.CreateInstance(f.FieldType.GetElementType(), arr.Length);
						for (int i = 0; i < arr.Length; i++)
							copy.SetValue(arr[i] != null && map.TryGetValue(arr[i], out Object m) ? m : arr[i], i);
						f.SetValue(c, copy);
					}
				}
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine { owner = owner, methodName = methodName, routine = routine };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName, IEnumerator routine)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == owner && (methodName == null || co.methodName == methodName) && (routine == null || co.routine == routine))
					co.stopped = true;
			coroutines.RemoveAll(co => co.stopped);
		}

		private static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.waitFor;
			if (w == null) return !endOfFrame && co.stepFrame != frameCount;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds || w is WaitForSecondsRealtime) return (co.realtime ? unscaledTime : time) >= co.resumeAt - 1e-5f;
			if (w is Coroutine other) return other.done || other.stopped;
			if (w is AsyncOperation op) return op.isDone;
			if (w is WWW www) return www.isDone;
			return true;
		}

		private static void Step(Coroutine co)
		{
			co.waitFor = null;
			co.stepFrame = frameCount;
			while (!co.stopped && co.stack.Count > 0)
			{
				if (co.owner.destroyed) { co.stopped = true; break; }
				IEnumerator top = co.stack.Peek();
				if (!top.MoveNext())
				{
					co.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				co.waitFor = y;
				if (y is WaitForSeconds ws) { co.resumeAt = time + ws.seconds; co.realtime = false; }
				else if (y is WaitForSecondsRealtime wr) { co.resumeAt = unscaledTime + wr.seconds; co.realtime = true; }
				return;
			}
			co.done = true;
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.stopped && !co.done && Ready(co, endOfFrame)) Step(co);
			coroutines.RemoveAll(co => co.stopped || co.done);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, at = time + delay, repeat = repeat });
		}

		public static void After(float delay, Action action)
		{
			timers.Add(new KeyValuePair<double, Action>(time + delay, action));
		}

		private static void RunInvokes()
		{
			foreach (InvokeEntry i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (time < i.at - 1e-5f || !invokes.Contains(i)) continue;
				if (i.repeat > 0f) i.at += i.repeat;
				else invokes.Remove(i);
				CallMessage(i.owner, i.method, new object[0]);
			}
			foreach (KeyValuePair<double, Action> t in timers.ToArray())
				if (time >= t.Key) { timers.Remove(t); t.Value(); }
		}

		// ---- the frame ----

		/// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, Invoke, LateUpdate, end of frame, scene loads, destroys.</summary>
		public static void Frame()
		{
			frameCount++;
			unscaledDeltaTime = frameStep;
			// Each frame advances by the fixed frameStep, scaled by Time.timeScale for game time;
			// Unity instead measures the real time since the last frame.
			deltaTime = frameStep * Time.timeScale;
			unscaledTime += unscaledDeltaTime;
			time += deltaTime;
			List<MonoBehaviour> live = LiveBehaviours();
			foreach (MonoBehaviour mb in live)
				if (!mb.started && Alive(mb)) { mb.started = true; CallMessage(mb, "Start", new object[0]); }
			// FixedUpdate runs at most once per frame here and Time.fixedDeltaTime does not pace
			// it; Unity runs it as many times as fixedDeltaTime fits into the elapsed game time,
			// which can be zero or several times in one frame.
			if (Time.timeScale > 0f) foreach (MonoBehaviour mb in live) if (Alive(mb)) CallMessage(mb, "FixedUpdate", new object[0]);
			foreach (MonoBehaviour mb in live) if (Alive(mb) && mb.started) CallMessage(mb, "Update", new object[0]);
			RunCoroutines(false);
			RunInvokes();
			foreach (MonoBehaviour mb in live) if (Alive(mb) && mb.started) CallMessage(mb, "LateUpdate", new object[0]);
			RunCoroutines(true);
			Input.EndFrame();
			DoDestroys();
			DoLoads();
		}

		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / frameStep));
			for (int i = 0; i < frames && !quitRequested; i++) Frame();
		}

		private static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		private static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) list.Add(mb);
			return list;
		}

		private static void DoDestroys()
		{
			while (toDestroy.Count > 0)
			{
				Object[] batch = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb && mb.awoken)
						{
							if (g.activeInHierarchy && mb.enabled) CallMessage(mb, "OnDisable", new object[0]);
							CallMessage(mb, "OnDestroy", new object[0]);
						}
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
				}
				if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
				else roots.Remove(go);
			}
			else if (o is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour mb && mb.awoken)
				{
					if (c.gameObject.activeInHierarchy && mb.enabled) CallMessage(mb, "OnDisable", new object[0]);
					CallMessage(mb, "OnDestroy", new object[0]);
				}
				c.destroyed = true;
				c.gameObject?.components.Remove(c);
			}
			else o.destroyed = true;
		}

		// ---- scenes ----

		internal static void RequestLoad(string name) { loadRequest = name; }

		internal static AsyncOperation RequestLoadAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { sceneName = name };
			pendingLoads.Add(op);
			return op;
		}

		private static void DoLoads()
		{
			foreach (AsyncOperation op in pendingLoads.ToArray())
				if (op.allowSceneActivation)
				{
					pendingLoads.Remove(op);
					LoadScene(op.sceneName);
					op.isDone = true;
				}
			if (loadRequest != null)
			{
				string name = loadRequest;
				loadRequest = null;
				LoadScene(name);
			}
		}

		/// <summary>Destroys the roots not kept by DontDestroyOnLoad and builds the named scene from the player's table.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject r in roots.ToArray())
				if (!r.keepOnLoad) DestroyNow(r);
			coroutines.RemoveAll(co => co.owner.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
			sceneName = name;
			// As from a scene file: every object and inspector value is in place before the first Awake runs.
			building = true;
			bool built = sceneBuilder != null && sceneBuilder(name);
			building = false;
			MonoBehaviour[] woken = toWake.ToArray();
			toWake.Clear();
			foreach (MonoBehaviour mb in woken)
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) Wake(mb);
			if (!built) Debug.Log("Scene '" + name + "' couldn't be loaded: it is not in the scene table");
			SceneManager.RaiseLoaded(name);
		}

		/// <summary>The app goes to the background (true) or comes back (false).</summary>
		public static void Pause(bool paused)
		{
			foreach (GameObject go in AllObjects())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) CallMessage(mb, "OnApplicationPause", new object[] { paused });
		}

		public static void Quit()
		{
			foreach (GameObject go in AllObjects())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) CallMessage(mb, "OnApplicationQuit", new object[0]);
			PlayerPrefs.Save();
			quitRequested = true;
		}
	}

	public static class Time
	{
		public static float time { get { return (float)EngineLoop.time; } }
		public static float deltaTime { get { return EngineLoop.deltaTime; } }
		public static float unscaledDeltaTime { get { return EngineLoop.unscaledDeltaTime; } }
		public static float realtimeSinceStartup { get { return (float)EngineLoop.unscaledTime; } }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public enum UserAuthorization { WebCam = 1, Microphone = 2 }

	public static class Application
	{
		public static string lastOpenedURL;

		public static string loadedLevelName { get { return EngineLoop.sceneName; } }

		public static void LoadLevel(string name) { EngineLoop.RequestLoad(name); }

		public static AsyncOperation LoadLevelAsync(string levelName) { return EngineLoop.RequestLoadAsync(levelName); }

		public static void Quit() { EngineLoop.Quit(); }

		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
			// Only records and prints the URL, and nothing is opened; Unity hands the URL to the
			// system to open.
			Console.WriteLine("OpenURL: " + url);
		}

		/// <summary>
		/// Always answers true, whatever the mode; Unity reports whether the user has granted that
		/// authorization.
		/// </summary>
		public static bool HasUserAuthorization(UserAuthorization mode) { return true; }
	}

	/// <summary>
	/// Only these two keys exist in this stub; Unity's KeyCode names every key and gives these two
	/// the same values.
	/// </summary>
	public enum KeyCode { None = 0, Escape = 27 }

	/// <summary>Mouse and keys as the player sets them: a press or release lasts one frame, a held button until it is released.</summary>
	public static class Input
	{
		private static readonly bool[] down = new bool[3], up = new bool[3], held = new bool[3];
		private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		/// <summary>
		/// Settable here so that the player program or a test can place the pointer; in Unity it is
		/// read-only and follows the real pointer.
		/// </summary>
		public static Vector3 mousePosition { get; set; }
		public static bool multiTouchEnabled { get; set; } = true;

		public static void Press(int button, Vector3 position) { mousePosition = position; down[button] = true; held[button] = true; }

		public static void Release(int button, Vector3 position) { mousePosition = position; up[button] = true; held[button] = false; }

		public static void Key(KeyCode key) { keysDown.Add(key); keysUp.Add(key); }

		internal static void EndFrame()
		{
			for (int i = 0; i < 3; i++) { down[i] = false; up[i] = false; }
			keysDown.Clear();
			keysUp.Clear();
		}

		internal static void Clear() { EndFrame(); for (int i = 0; i < 3; i++) held[i] = false; }

		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static bool GetMouseButton(int button) { return held[button] || down[button]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	/// <summary>Keys and values kept in a plain file (PET_PREFS, default playerprefs.txt) so that a later start continues the same pet.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values;
		/// <summary>
		/// Unity keeps PlayerPrefs in a per-platform store, such as the registry on Windows; here
		/// they live in a tab-separated text file that is read on first use and written by Save.
		/// </summary>
		private static string filePath = Environment.GetEnvironmentVariable("PET_PREFS") ?? "playerprefs.txt";

		public static string path { get { return filePath; } set { filePath = value; values = null; } }

		private static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(filePath))
					foreach (string line in File.ReadAllLines(filePath))
					{
						string[] p = line.Split('\t');
						if (p.Length < 3) continue;
						string key = Unescape(p[0]), v = Unescape(p[2]);
						if (p[1] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
						else if (p[1] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
						else values[key] = v;
					}
				return values;
			}
		}

		private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		private static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else b.Append(s[i]);
			}
			return b.ToString();
		}

		public static void Save()
		{
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				b.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(filePath, b.ToString());
		}

		public static IEnumerable<KeyValuePair<string, object>> All() { return Values; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return new Scene { name = EngineLoop.sceneName }; }

		public static void LoadScene(string sceneName) { EngineLoop.RequestLoad(sceneName); }

		internal static void RaiseLoaded(string name) { sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single); }

		internal static void ClearHandlers() { sceneLoaded = null; }
	}
}

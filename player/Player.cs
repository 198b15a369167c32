// The player's commands: what a person does to the running game, one command a line (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Every command goes through Do, which returns the text to print; an empty string means there is
/// nothing to report.
/// </summary>
public static class Player
{
	/// <summary>
	/// Program's read loop checks this before each line and stops once the engine has asked to
	/// quit.
	/// </summary>
	public static bool Quit { get { return EngineLoop.quitRequested; } }

	/// <summary>Starts the engine afresh and builds the first scene.</summary>
	public static void Start(string scene)
	{
		EngineLoop.Reset();
		// The builder is set before the first load, so that load can build the named scene through
		// SceneTable.Build.
		EngineLoop.sceneBuilder = SceneTable.Build;
		EngineLoop.LoadScene(scene);
	}

	public static string Do(string line)
	{
		// Words are split at spaces; a path with spaces is written in double quotes ("Main Camera").
		string[] p = System.Text.RegularExpressions.Regex.Matches(line.Trim(), "\"([^\"]*)\"|(\\S+)").Cast<System.Text.RegularExpressions.Match>()
			.Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
		// An empty line, or one whose first word starts with #, does nothing.
		if (p.Length == 0 || p[0].StartsWith("#")) return "";
		try
		{
			// A missing word makes p[n] throw IndexOutOfRangeException, which the catch below
			// turns into an error line.
			switch (p[0])
			{
				case "wait": EngineLoop.Run(F(p[1])); return "";
				case "load": EngineLoop.LoadScene(p[1]); return "";
				// All words after the method are joined again with single spaces into one
				// argument, so "call Shop Buy a  b" passes "a b", and quotes are lost.
				case "call": return Call(p[1], p[2], p.Length > 3 ? string.Join(" ", p.Skip(3)) : null);
				case "send": return Send(p[1], p[2], p.Length > 3 ? string.Join(" ", p.Skip(3)) : null);
				// When Z is left out, the object's current z is kept.
				case "move": Find(p[1]).transform.position = new Vector3(F(p[2]), F(p[3]), p.Length > 4 ? F(p[4]) : Find(p[1]).transform.position.z); return "";
				// The collider the touch hits is set for exactly one frame and cleared afterwards,
				// so later frames don't hit it again.
				case "down": Touch(p); Input.Press(0, new Vector3(F(p[1]), F(p[2]), 0f)); EngineLoop.Frame(); Physics.touched = null; return "";
				case "up": Touch(p); Input.Release(0, new Vector3(F(p[1]), F(p[2]), 0f)); EngineLoop.Frame(); Physics.touched = null; return "";
				case "drag": Touch(p); Input.mousePosition = new Vector3(F(p[1]), F(p[2]), 0f); EngineLoop.Frame(); Physics.touched = null; return "";
				case "key": Input.Key((KeyCode)Enum.Parse(typeof(KeyCode), p[1])); EngineLoop.Frame(); return "";
				// Takes the raw trimmed line after "type " (five characters), so spaces and quotes
				// in the text stay as written; "type" on its own cancels the keyboard.
				case "type": return Type(p.Length > 1 ? line.Trim().Substring(5) : null);
				case "pause": EngineLoop.Pause(true); return "";
				case "resume": EngineLoop.Pause(false); return "";
				case "show": return Show(Find(p[1]));
				case "prefs": return Prefs(p.Length > 1 ? p[1] : null);
				// Quit is asked of the engine only once, so the final "quit" sent by Program does
				// nothing after an earlier quit.
				case "quit": if (!Quit) EngineLoop.Quit(); return "";
				default: return "unknown command: " + p[0];
			}
		}
		catch (Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			// Reflection wraps an invoked method's exception, so the loop above unwraps it and
			// reports the method's own exception.
			return "error: " + e.GetType().Name + ": " + e.Message;
		}
	}

	/// <summary>A touch on an object (down/up X Y Path): the engine's ray hits that object's collider.</summary>
	private static void Touch(string[] p)
	{
		// With no path given, the ray hits nothing chosen.
		Physics.touched = p.Length > 3 ? Find(p[3]).GetComponent<Collider>() : null;
	}

	/// <summary>
	/// Invariant culture, so "1.5" parses the same in every locale.
	/// </summary>
	private static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Finds a live object by its path from a root ("Canvas/Interface/Money"), without making it.</summary>
	public static GameObject Find(string path)
	{
		string[] parts = path.Split('/');
		IEnumerable<GameObject> all = EngineLoop.AllObjects();
		// Active roots are tried first; because OrderBy is stable, roots of the same activity keep
		// the engine's order. If a path fails under one root of that name, the next root of that
		// name is tried.
		foreach (GameObject root in all.Where(g => g.transform.parent == null && g.name == parts[0]).OrderBy(g => g.activeInHierarchy ? 0 : 1))
		{
			Transform t = root.transform;
			for (int i = 1; i < parts.Length && t != null; i++)
			{
				Transform next = null;
				// Each later part takes the first direct child with that name. Inactive children
				// are searched too, so hidden objects can be found.
				foreach (Transform c in t) if (c.gameObject.name == parts[i]) { next = c; break; }
				t = next;
			}
			if (t != null) return t.gameObject;
		}
		throw new ArgumentException("no object " + path);
	}

	private static Component Target(string target, string method)
	{
		// First, the target is read as a component type name, such as "FoodManager", and matched
		// on any object, active ones first.
		foreach (GameObject go in EngineLoop.AllObjects().OrderBy(g => g.activeInHierarchy ? 0 : 1))
			foreach (Component c in go.GetComponents<Component>())
				if (c.GetType().Name == target) return c;
		// Only if no type has that name is the target read as an object path. Its first script
		// with any public method of that name is taken. Find throws when the path is missing.
		foreach (Component c in Find(target).GetComponents<MonoBehaviour>())
			if (c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Any(m => m.Name == method)) return c;
		throw new ArgumentException("no script " + target + " with " + method);
	}

	/// <summary>Calls a public method as a UI button's onClick does.</summary>
	private static string Call(string target, string method, string arg)
	{
		Component c = Target(target, method);
		int n = arg == null ? 0 : 1;
		// The overload is chosen by name and by argument count, zero or one, and not by parameter
		// type.
		MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == n);
		if (m == null) throw new ArgumentException(target + " has no public " + method + " with " + n + " argument(s)");
		object[] args = n == 0 ? new object[0] : new[] { Arg(arg, m.GetParameters()[0].ParameterType) };
		object result = m.Invoke(c, args);
		// A method that returns IEnumerator is started as a coroutine on that component, as a
		// button would start it.
		if (result is System.Collections.IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
		// Void methods and coroutines print nothing; any other result prints in invariant culture.
		return m.ReturnType == typeof(void) || result is System.Collections.IEnumerator ? "" : Convert.ToString(result, CultureInfo.InvariantCulture);
	}

	private static object Arg(string s, System.Type type)
	{
		// Conversions are tried in order; any other parameter type is read as an object path and
		// passed as the object itself or as its component of that type.
		if (type == typeof(int)) return int.Parse(s, CultureInfo.InvariantCulture);
		if (type == typeof(float)) return F(s);
		if (type == typeof(bool)) return bool.Parse(s);
		if (type == typeof(string)) return s;
		if (type.IsEnum) return Enum.Parse(type, s);
		if (type == typeof(AudioMixerGroup)) return MixerGroup(s);
		GameObject go = Find(s);
		if (type == typeof(GameObject)) return go;
		return go.GetComponent(type);
	}

	/// <summary>A mixer group of the scene by its name, as the scene's scripts and audio sources hold it.</summary>
	private static AudioMixerGroup MixerGroup(string name)
	{
		// Scans the public instance fields of every component, including the elements of array
		// fields, and returns the first group with the name. Properties aren't searched.
		foreach (GameObject go in EngineLoop.AllObjects())
			foreach (Component c in go.GetComponents<Component>())
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					foreach (object o in f.GetValue(c) is Array a ? a : new[] { f.GetValue(c) })
						if (o is AudioMixerGroup g && g.name == name) return g;
		throw new ArgumentException("no mixer group " + name);
	}

	/// <summary>Delivers an engine message as the engine would: mouse, collision, trigger, state machine or animation event.</summary>
	private static string Send(string path, string message, string other)
	{
		GameObject go = Find(path);
		if (message == "OnStateEnter" || message == "OnStateExit")
		{
			Animator animator = go.GetComponent<Animator>();
			// The state is the one named in the command, or else the animator's current state; the
			// layer is always 0.
			AnimatorStateInfo info = new AnimatorStateInfo(other ?? animator.currentState);
			// The behaviours are copied first, so changes made to the list during the callbacks
			// don't disturb the loop.
			foreach (StateMachineBehaviour b in animator.behaviours.ToArray())
				if (message == "OnStateEnter") b.OnStateEnter(animator, info, 0);
				else b.OnStateExit(animator, info, 0);
			return "";
		}
		object[] args = new object[0];
		// A collision gets a Collision2D built from the other object and this one. A trigger gets
		// the other object's Collider2D, and a BoxCollider2D is added to it for good if it has
		// none. Any other message gets the extra words as one string, or no argument.
		if (message.StartsWith("OnCollision")) args = new object[] { new Collision2D(Find(other), go) };
		else if (message.Contains("Trigger")) args = new object[] { Find(other).GetComponent<Collider2D>() ?? Find(other).AddComponent<BoxCollider2D>() };
		else if (other != null) args = new object[] { other };
		return EngineLoop.Send(go, message, args) ? "" : "no receiver of " + message + " on " + path;
	}

	private static string Type(string text)
	{
		TouchScreenKeyboard k = TouchScreenKeyboard.current;
		if (k == null) return "no keyboard is open";
		if (text == null) k.Cancel();
		else k.Type(text);
		return "";
	}

	/// <summary>The object as the screen would show it.</summary>
	public static string Show(GameObject go)
	{
		StringBuilder b = new StringBuilder();
		// The three states: shown; active but under a hidden parent; inactive itself.
		b.Append(go.name).Append(go.activeInHierarchy ? " (shown)" : go.activeSelf ? " (active, parent hidden)" : " (hidden)");
		Vector3 pos = go.transform.position;
		b.Append(" at ").Append(pos.x.ToString("0.##", CultureInfo.InvariantCulture)).Append(' ').Append(pos.y.ToString("0.##", CultureInfo.InvariantCulture));
		// Each component prints through its first matching case. Text, Image, RawImage and Button
		// are MonoBehaviours, so they are tested before the last case. An AudioSource without a
		// group and a Rigidbody2D at rest print nothing.
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Text t) b.Append(" text=\"").Append(t.text).Append('"');
			else if (c is Image i) b.Append(" image").Append(i.enabled ? "" : "(off)").Append(" fill=").Append(i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture))
				.Append(i.sprite != null ? " sprite=" + i.sprite.name : "").Append(i.color != Color.white ? " color=" + i.color : "");
			else if (c is RawImage r) b.Append(" texture=").Append(r.texture != null ? r.texture.name : "none");
			else if (c is SpriteRenderer s) b.Append(" sprite=").Append(s.sprite != null ? s.sprite.name : "none").Append(s.enabled ? "" : "(off)");
			else if (c is Animator a) b.Append(" animator state=").Append(a.currentState).Append(a.Describe());
			else if (c is AudioSource au && au.outputAudioMixerGroup != null) b.Append(" output=").Append(au.outputAudioMixerGroup.name);
			else if (c is Rigidbody2D rb && rb.velocity != Vector2.zero) b.Append(" velocity=").Append(rb.velocity.x.ToString("0.##", CultureInfo.InvariantCulture)).Append(' ').Append(rb.velocity.y.ToString("0.##", CultureInfo.InvariantCulture));
			else if (c is Button bt) b.Append(bt.interactable ? " button" : " button(off)");
			else if (c is MonoBehaviour m) b.Append(" [").Append(m.GetType().Name).Append(m.enabled ? "" : "(off)").Append(']');
		}
		return b.ToString();
	}

	private static string Prefs(string key)
	{
		// With a key, only that key is printed, or "(none)". Without one, every key is printed
		// sorted, one a line, and an empty store prints nothing.
		if (key != null) return key + " = " + (PlayerPrefs.HasKey(key) ? Convert.ToString(PlayerPrefs.All().First(kv => kv.Key == key).Value, CultureInfo.InvariantCulture) : "(none)");
		return string.Join("\n", PlayerPrefs.All().OrderBy(kv => kv.Key).Select(kv => kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
	}
}

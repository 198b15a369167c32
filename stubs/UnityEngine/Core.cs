// Part of the engine stand-in (stubs/UnityEngine): objects, game objects, components, transforms and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public static implicit operator bool(Object exists) { return !(exists is null) && !exists.destroyed; }

		public override string ToString() { return name; }

		internal Object CloneShallow() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			EngineLoop.toDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineLoop.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			}
			return null;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			if (original is GameObject go) return (T)(Object)EngineLoop.CloneTree(go, null);
			if (original is Component c)
			{
				GameObject copy = EngineLoop.CloneTree(c.gameObject, null);
				int index = c.gameObject.components.IndexOf(c);
				return (T)(Object)copy.components[index];
			}
			Object o = original.CloneShallow();
			o.name = original.name + "(Clone)";
			return (T)o;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original);
			Transform t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return copy;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class HideInInspector : Attribute { }

	public class SerializeField : Attribute { }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;
		private readonly Transform transformValue;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transformValue = new RectTransform();
			transformValue.go = this;
			components.Add(transformValue);
			EngineLoop.roots.Add(this);
		}

		public Transform transform { get { return transformValue; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!activeSelfValue) return false;
				Transform p = transformValue.parentValue;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			List<GameObject> tree = new List<GameObject>();
			EngineLoop.Collect(this, tree);
			List<bool> before = tree.ConvertAll(g => g.activeInHierarchy);
			activeSelfValue = value;
			for (int i = 0; i < tree.Count; i++)
				if (tree[i].activeInHierarchy != before[i]) EngineLoop.ActivationChanged(tree[i], !before[i]);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			Type type = typeof(T);
			// When no live component matches and the type counts as an engine component, this stub
			// adds one and returns it. Unity's GetComponent returns null and never adds a
			// component.
			if (EngineLoop.IsEngineComponent(type)) return (T)(object)AddComponent(type);
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed) list.Add(t);
			return list.ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb && activeInHierarchy)
			{
				if (EngineLoop.building) EngineLoop.toWake.Add(mb);
				else EngineLoop.Wake(mb);
			}
			return c;
		}

		/// <summary>
		/// Unity returns null for any name it does not find, but this stub often creates an object
		/// instead. A slash path makes any missing root or child through Transform.Find. A plain
		/// name that matches no object at all becomes a new root game object. Only a name held
		/// solely by inactive objects gives null.
		/// </summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split('/');
				GameObject root = Find(parts[0]);
				Transform t = root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				return t.gameObject;
			}
			foreach (GameObject go in EngineLoop.AllObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			foreach (GameObject go in EngineLoop.AllObjects())
				if (go.name == name) return null;
			return new GameObject(name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in EngineLoop.AllObjects())
				if (go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !c.destroyed)
					received |= EngineLoop.CallMessage(mb, methodName, value == null ? new object[0] : new object[] { value });
			// Unity reports a missing receiver as an error. This stub only prints it through
			// Debug.Log, so nothing appears unless EngineLoop.printLogs is set.
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return go?.transform; } }

		public string tag { get { return go.tag; } set { go.tag = value; } }

		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }

		public T[] GetComponents<T>() { return go.GetComponents<T>(); }

		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }

		/// <summary>Called on the copy after Instantiate's memberwise clone; engine types deep-copy their own state here.</summary>
		protected internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		private bool enabledValue = true;

		public virtual bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (this is MonoBehaviour mb && go != null && go.activeInHierarchy && mb.awoken)
					EngineLoop.CallMessage(mb, value ? "OnEnable" : "OnDisable", new object[0]);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineLoop.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			// Unity logs this message as an error and returns without starting anything. This stub
			// throws an ArgumentException instead.
			if (m == null) throw new ArgumentException("Coroutine '" + methodName + "' couldn't be started!");
			IEnumerator e = (IEnumerator)m.Invoke(this, value == null ? new object[0] : new object[] { value });
			return EngineLoop.StartCoroutine(this, e, methodName);
		}

		public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(this, methodName, null); }

		public void StopCoroutine(IEnumerator routine) { EngineLoop.StopCoroutines(this, null, routine); }

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }

		public void StopAllCoroutines() { EngineLoop.StopCoroutines(this, null, null); }

		public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke(string methodName) { EngineLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

		public void CancelInvoke() { EngineLoop.invokes.RemoveAll(i => i.owner == this); }

		public bool IsInvoking(string methodName) { return EngineLoop.invokes.Exists(i => i.owner == this && i.method == methodName); }
	}

	public class ScriptableObject : Object { }

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		private Vector3 localPositionValue;
		private Quaternion localRotationValue = Quaternion.identity;
		private Vector3 localScaleValue = Vector3.one;

		public Transform parent { get { return parentValue; } set { SetParent(value, true); } }

		public Transform root { get { Transform t = this; while (t.parentValue != null) t = t.parentValue; return t; } }

		public int childCount { get { return children.Count; } }

		public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }

		public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value; } }

		public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; } }

		public Vector3 lossyScale
		{
			get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
			set { localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue); }
			set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0f ? 0f : local.x / s.x, s.y == 0f ? 0f : local.y / s.y, s.z == 0f ? 0f : local.z / s.z);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (newParent == parentValue) return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (parentValue != null) parentValue.children.Remove(this);
			else EngineLoop.roots.Remove(gameObject);
			parentValue = newParent;
			if (newParent != null) newParent.children.Add(this);
			else EngineLoop.roots.Add(gameObject);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
				localScale = new Vector3(ps.x == 0f ? scale.x : scale.x / ps.x, ps.y == 0f ? scale.y : scale.y / ps.y, ps.z == 0f ? scale.z : scale.z / ps.z);
			}
		}

		/// <summary>
		/// An index past the end adds empty children, each named Child plus its index, until that
		/// index exists. Unity throws for an out-of-bounds child index instead.
		/// </summary>
		public Transform GetChild(int index)
		{
			while (children.Count <= index) new GameObject("Child" + children.Count).transform.SetParent(this, false);
			return children[index];
		}

		/// <summary>Finds a child by path; the scene file is not here, so a missing child is created, empty and active.</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.gameObject.name == part && !c.gameObject.destroyed) { next = c; break; }
				if (next == null)
				{
					next = new GameObject(part).transform;
					next.SetParent(t, false);
				}
				t = next;
			}
			return t;
		}

		public void DetachChildren()
		{
			foreach (Transform c in children.ToArray()) c.SetParent(null, true);
		}

		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	/// <summary>Every game object's transform is a RectTransform here; anchoredPosition is the local x and y.</summary>
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 sizeDelta = new Vector2(100f, 100f);
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime : YieldInstruction
	{
		internal float seconds;

		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal IEnumerator routine;
		internal object waitFor;
		internal double resumeAt;
		internal bool realtime;
		internal bool stopped;
		internal bool done;
		internal int stepFrame = -1;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string sceneName;

		public bool isDone { get; internal set; }

		public bool allowSceneActivation { get; set; } = true;
	}

	public static class Debug
	{
		/// <summary>
		/// Writes to standard error, and only while EngineLoop.printLogs is set. Unity's Debug.Log
		/// always records the message.
		/// </summary>
		public static void Log(object message) { if (EngineLoop.printLogs) Console.Error.WriteLine(message); }
	}
}

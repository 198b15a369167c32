// The player's scene table: for each scene that the code loads, the root objects, the game's scripts on them and
// the inspector values they need. Each scene is a static method named after it (one file a scene, in Scenes/).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class SceneTable
{
	/// <summary>The first scene of the build (its name is not in the code).</summary>
	public const string FirstScene = "Intro";

	public static bool Build(string scene)
	{
		MethodInfo m = typeof(SceneTable).GetMethod(scene, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, System.Type.EmptyTypes, null);
		if (m == null) return false;
		sceneRoots.Clear();
		m.Invoke(null, null);
		return true;
	}

	/// <summary>The roots that the scene being built holds: its own new objects, beside those kept from before.</summary>
	static readonly List<GameObject> sceneRoots = new List<GameObject>();

	/// <summary>The object at this path, made (active) where the scene would hold it.</summary>
	static GameObject Obj(string path)
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		GameObject root = sceneRoots.Find(g => g != null && g.name == parts[0]);
		if (root == null)
		{
			root = new GameObject(parts[0]);
			sceneRoots.Add(root);
		}
		return parts.Length == 1 ? root : root.transform.Find(parts[1]).gameObject;
	}

	static T Add<T>(string path) where T : Component
	{
		return Obj(path).AddComponent<T>();
	}

	static GameObject Hidden(string path)
	{
		GameObject go = Obj(path);
		go.SetActive(false);
		return go;
	}

	/// <summary>A clip of the object's Animator that leaves a colour on its Image, or the object shown or hidden, after its length.</summary>
	static void ClipEnd(string path, string state, float length, Color? color = null, bool? active = null)
	{
		Obj(path).GetComponent<Animator>().clipEnds[state] = new AnimatorClipEnd { length = length, color = color, active = active };
	}

	/// <summary>A blank placeholder prefab: kept, as an asset is, under a hidden holder outside the scenes, so that it runs
	/// nothing itself while its copies come out shown.</summary>
	static GameObject Prefab(string name)
	{
		GameObject holder = null;
		foreach (GameObject g in EngineLoop.AllObjects())
			if (g.name == "Prefabs" && g.transform.parent == null && !g.activeSelf) holder = g;
		if (holder == null)
		{
			holder = new GameObject("Prefabs");
			holder.SetActive(false);
			Object.DontDestroyOnLoad(holder);
		}
		GameObject go = new GameObject(name);
		go.transform.SetParent(holder.transform, false);
		return go;
	}

	static GameObject MainCamera()
	{
		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.GetComponent<Camera>();
		return cam;
	}
}

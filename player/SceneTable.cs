// The player's scene table: for each scene that the code loads, the root objects, the game's scripts on them and
// the inspector values they need. Each scene is a static method named after it (one file a scene, in Scenes/).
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
		m.Invoke(null, null);
		return true;
	}

	/// <summary>The object at this path, made (active) where the scene would hold it.</summary>
	static GameObject Obj(string path)
	{
		return GameObject.Find(path);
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

	/// <summary>A blank placeholder prefab: an inactive object outside the scene's view, as a prefab asset is.</summary>
	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		Object.DontDestroyOnLoad(go);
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

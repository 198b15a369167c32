// Test helper: a fresh game with its own PlayerPrefs file, driven by the player's commands.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	/// <summary>Starts the game at a scene with empty saved data (or the data of an earlier start, when keepPrefs).</summary>
	public static void Start(string scene = SceneTable.FirstScene, bool keepPrefs = false)
	{
		RestoreStatics();
		if (!keepPrefs) PlayerPrefs.path = Path.GetTempFileName();
		else PlayerPrefs.path = PlayerPrefs.path;
		Random.InitState(12345);
		Player.Start(scene);
	}

	private static Dictionary<FieldInfo, object> statics;

	/// <summary>The game's static fields as a new process has them, since every test starts the game afresh.</summary>
	private static void RestoreStatics()
	{
		if (statics == null)
		{
			statics = new Dictionary<FieldInfo, object>();
			foreach (System.Type t in typeof(Splash).Assembly.GetTypes())
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters) statics[f] = f.GetValue(null);
		}
		foreach (KeyValuePair<FieldInfo, object> kv in statics) kv.Key.SetValue(null, kv.Value);
	}

	public static string Do(string command) { return Player.Do(command); }

	public static GameObject Find(string path) { return Player.Find(path); }

	public static string Scene { get { return Application.loadedLevelName; } }
}

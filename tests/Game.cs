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
		else PlayerPrefs.path = PlayerPrefs.path; // reads the saved file again, as a new process would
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

	/// <summary>A pet past its tutorial, with these saved values ("Key=int" or "Key=text"), in the main scene after the launch.</summary>
	public static VariablesManager House(params string[] saved)
	{
		PlayerPrefs.path = Path.GetTempFileName();
		PlayerPrefs.SetInt("TutFinished", 1);
		foreach (string s in saved)
		{
			string[] kv = s.Split('=');
			int n;
			if (int.TryParse(kv[1], out n)) PlayerPrefs.SetInt(kv[0], n);
			else PlayerPrefs.SetString(kv[0], kv[1]);
		}
		PlayerPrefs.Save();
		Start(keepPrefs: true);
		Do("wait 5");
		Assert.Equal("MainScene", Scene);
		return VariablesManager.Instance;
	}

	public static string Do(string command) { return Player.Do(command); }

	public static GameObject Find(string path) { return Player.Find(path); }

	public static string Scene { get { return Application.loadedLevelName; } }
}

using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the player does: a fresh engine, PlayerPrefs in a file of the test's own, scene "peli".</summary>
public static class Game
{
	public static string Start(string prefsFile = null, bool keepPrefs = false)
	{
		// Without a given file, each start gets a new, unique file.
		prefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
		if (!keepPrefs && File.Exists(prefsFile)) File.Delete(prefsFile);
		// Set before Reset and LoadScene, so the new scene uses this file.
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsFile);
		Engine.Reset();
		UnityEngine.Random.InitState(1);
		Engine.LoadScene("peli");
		Engine.Frame();
		return prefsFile;
	}

	/// <summary>A returning player: the tutorial done, level 1 and the saved keys given, loaded by a second start (the file is PlayerPrefs.FilePath).</summary>
	public static PeliController Returning(params (string key, int value)[] saved)
	{
		string prefsFile = Start();
		PlayerPrefs.SetInt("Tutorial", 50);
		PlayerPrefs.SetInt("Level", 1);
		foreach (var s in saved) PlayerPrefs.SetInt(s.key, s.value);
		PlayerPrefs.Save();
		// The file is kept, so the second start loads the saved keys.
		Start(prefsFile, true);
		Engine.Run(1.5f);
		return Get<PeliController>("PeliController");
	}

	/// <summary>
	/// Throws NullReferenceException when no active object has the name.
	/// </summary>
	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}

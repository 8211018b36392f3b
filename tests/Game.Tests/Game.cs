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
		prefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
		if (!keepPrefs && File.Exists(prefsFile)) File.Delete(prefsFile);
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsFile);
		Engine.Reset();
		UnityEngine.Random.InitState(1);
		Engine.LoadScene("peli");
		Engine.Frame();
		return prefsFile;
	}

	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}

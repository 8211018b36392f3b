// Part of the Unity engine stand-in: Time (fixed 1/30 s frames), Application, SceneManager, Debug,
// Random (seeded from UNITY_RANDOM_SEED) and PlayerPrefs (kept in a file, PLAYERPREFS_PATH).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public static class Time
	{
		public const float FrameTime = 1f / 30f;
		public static float time { get; internal set; }
		public static float timeScale = 1f;
		/// <summary>
		/// Every frame is a fixed 1/30 s scaled by timeScale in this stub, while Unity measures how
		/// long the last frame really took; at timeScale 0.5 each frame here is about 0.0167 s,
		/// whatever the wall clock does.
		/// </summary>
		public static float deltaTime { get { return FrameTime * timeScale; } }
		/// <summary>
		/// No smoothing is done in this stub: the value is the same fixed one as deltaTime.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime = 0.02f;
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get { return Engine.sceneName; } }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		/// <summary>
		/// Only the name "peli" maps to a scene index (0). Any other name goes to RequestLoad as
		/// -1, where Unity would load the scene of that name.
		/// </summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(name == "peli" ? 0 : -1); }
		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
		public static void Quit() { Engine.quitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Random
	{
		static System.Random rng = Seeded();
		static System.Random Seeded()
		{
			int seed;
			return int.TryParse(Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED"), out seed) ? new System.Random(seed) : new System.Random();
		}
		public static void InitState(int seed) { rng = new System.Random(seed); }
		// int max is exclusive (but Range(a, a) gives a); float max is inclusive
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static float value { get { return (float)rng.NextDouble(); } }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		public static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") is string p && p != "" ? p : "PlayerPrefs.json"; } }

		static Dictionary<string, object> Values { get { if (values == null) Load(); return values; } }

		// read the file (also when a test points PLAYERPREFS_PATH elsewhere)
		public static void Load()
		{
			values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			JsonObject o = JsonNode.Parse(File.ReadAllText(FilePath)) as JsonObject;
			foreach (var kv in o)
			{
				JsonObject v = (JsonObject)kv.Value;
				if (v.ContainsKey("i")) values[kv.Key] = (int)v["i"];
				else values[kv.Key] = (string)v["s"];
			}
		}

		public static void Save()
		{
			JsonObject o = new JsonObject();
			foreach (var kv in Values.OrderBy(k => k.Key, StringComparer.Ordinal))
			{
				JsonObject v = new JsonObject();
				if (kv.Value is int i) v["i"] = i; else v["s"] = (string)kv.Value;
				o[kv.Key] = v;
			}
			File.WriteAllText(FilePath, o.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
		}

		public static IEnumerable<KeyValuePair<string, object>> All { get { return Values.OrderBy(k => k.Key, StringComparer.Ordinal); } }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int index) { Engine.RequestLoad(index); }
		public static void LoadScene(string name) { Engine.RequestLoad(name == "peli" ? 0 : -1); }
	}
}

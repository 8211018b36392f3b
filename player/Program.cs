// The console player: does the Unity player's part. It loads scene "peli" from the scene data file, runs frames
// of 1/30 s and reads commands, one a line, from standard input or from the file given as the first argument.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// console host; nothing here is commented in the document.
/// </summary>
static class Program
{
	static int Main(string[] args)
	{
		// With a path argument, commands come from that file; otherwise they come from the
		// console, so the same loop serves scripted and interactive runs.
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		Engine.LoadScene("peli");
		// One frame runs before any command is read, so the loaded scene has ticked once before
		// the first command acts on it.
		Engine.Frame();
		string line;
		// Stops when the engine asks to quit or the input ends; in both cases Engine.Quit below
		// still runs.
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
		{
			// words are split on spaces; a name with a space is written in double quotes: show "Main Camera"
			string[] w = System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
			// Empty lines and lines starting with # are skipped without being echoed.
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			// Any failure in one command is printed and the loop goes on; for example, "wait" with
			// no seconds gives an index error.
			try
			{
				if (w[0] == "quit") break;
				Run(w);
			}
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
		Engine.Quit();
		return 0;
	}

	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "wait":
				// Invariant culture makes "wait 0.5" parse the same on any system locale.
				Engine.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "click":
				if (!Engine.Click(w[1], w.Length > 2 ? w[2] : null)) Console.WriteLine("no object " + w[1]);
				Engine.Frame();
				break;
			case "call":
				object result = Engine.Call(w[1], w[2], w[3], w.Skip(4).ToArray());
				// Coroutine results (IEnumerator) are not printed, and null results print nothing.
				if (result != null && !(result is System.Collections.IEnumerator)) Console.WriteLine("= " + result);
				Engine.Frame();
				break;
			case "show":
				GameObject go = Engine.FindAny(w[1]);
				if (go == null) Console.WriteLine("no object " + w[1]);
				else Show(go, "");
				break;
			case "prefs":
				foreach (var kv in PlayerPrefs.All.Where(k => w.Length < 2 || k.Key == w[1])) Console.WriteLine(kv.Key + " = " + kv.Value);
				break;
			case "pause":
				Engine.Pause(true);
				break;
			case "resume":
				Engine.Pause(false);
				break;
			default:
				Console.WriteLine("commands: wait S | click NAME [COMPONENT] | call NAME COMPONENT METHOD [ARG...] | show NAME | prefs [KEY] | pause | resume | quit");
				break;
		}
	}

	static void Show(GameObject go, string indent)
	{
		string texts = "";
		TextMesh tm = go.GetComponents<TextMesh>().FirstOrDefault();
		if (tm != null) texts += " text=\"" + tm.text + "\"";
		GUIText gt = go.GetComponents<GUIText>().FirstOrDefault();
		if (gt != null) texts += " text=\"" + gt.text + "\"";
		UnityEngine.UI.Text ut = go.GetComponents<UnityEngine.UI.Text>().FirstOrDefault();
		if (ut != null) texts += " text=\"" + ut.text + "\"";
		SpriteRenderer sr = go.GetComponents<SpriteRenderer>().FirstOrDefault();
		// The sprite test uses Unity's object-to-bool check, so a missing or destroyed sprite is
		// skipped.
		if (sr != null && sr.sprite) texts += " sprite=" + sr.sprite.name;
		UnityEngine.UI.Image im = go.GetComponents<UnityEngine.UI.Image>().FirstOrDefault();
		if (im != null && im.sprite) texts += " sprite=" + im.sprite.name;
		Console.WriteLine(indent + go.name + (go.activeSelf ? " active" : " inactive") + " at " + go.transform.position + texts);
		// Recurses through the child transforms, adding two spaces of indent per level.
		foreach (Transform child in go.transform) Show(child.gameObject, indent + "  ");
	}
}

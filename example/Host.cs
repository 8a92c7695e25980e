using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Stubs;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the game's scenes: starts one, runs frames of a fixed length, and
/// turns typed lines into taps, clicks, keys and waits.
/// </summary>
public static class Host
{
	public const float FrameLength = 0.05f;

	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "menuscene");
		Console.Write(Show());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
				continue;
			string error = Do(line);
			if (error != null)
				Console.WriteLine(error);
			Console.Write(Show());
		}
	}

	public static void Start(string scene)
	{
		Engine.scenes = Scenes.List;
		Engine.buildScene = Scenes.Build;
		Engine.Reset();
		Engine.Load(scene);
	}

	/// <summary>
	/// Carries out one typed line, then runs a frame; gives what went wrong, or null.
	/// </summary>
	public static string Do(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : null;
		string error = null;
		try
		{
			if (words[0] == "click" && arg != null)
				GUI.click = arg;
			else if (words[0] == "Escape")
			{
				Engine.keys.Add(KeyCode.Escape);
				Engine.Frame(FrameLength);
			}
			else if (words[0] == "wait")
				for (double t = FrameLength; t <= double.Parse(arg, CultureInfo.InvariantCulture) + 1e-6; t += FrameLength)
					Engine.Frame(FrameLength);
			else if (words[0] == "set")
				PlayerPrefs.SetInt(arg.Split(' ')[0], int.Parse(arg.Split(' ')[1]));
			else
				error = Tap(words[0], arg);
		}
		catch (Exception)
		{
			error = "cannot read: " + line;
		}
		Engine.Frame(FrameLength);
		return error;
	}

	/// <summary>
	/// A tap on the button wired to a public method: the first active script that has it is
	/// called.
	/// </summary>
	static string Tap(string method, string arg)
	{
		Type[] types = arg == null ? Type.EmptyTypes : new[] { typeof(string) };
		MonoBehaviour target = Engine.Live().FirstOrDefault(b => b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, types, null) != null);
		if (target == null)
			return "cannot read: no button for " + method + (arg == null ? "" : " " + arg);
		Engine.Call(target, method, arg == null ? new object[0] : new object[] { arg });
		return null;
	}

	public static string Show()
	{
		StringBuilder screen = new StringBuilder("== " + Application.loadedLevelName + "\n");
		foreach (GameObject o in Engine.objects)
		{
			int depth = 0;
			for (Transform t = o.transform.parent; t != null; t = t.parent)
				depth++;
			Text text = o.GetComponent<Text>();
			GUITexture texture = o.GetComponent<GUITexture>();
			screen.Append(new string(' ', 2 * depth + 2) + o.name + (o.activeInHierarchy ? "" : " (inactive)") + (text == null ? "" : ": " + text.text)
				+ (texture == null || !texture.enabled ? "" : " texture at " + texture.pixelInset) + "\n");
		}
		foreach (string drawn in GUI.drawn)
			screen.Append("  gui " + drawn + "\n");
		if (PlayerPrefs.values.Count > 0)
			screen.Append("  prefs " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)) + "\n");
		if (Time.timeScale != 1)
			screen.Append("  timeScale " + Time.timeScale + "\n");
		return screen.ToString();
	}
}

// Stand-in for the Unity engine's services (Time, Screen, PlayerPrefs, Input, Debug, Application,
// WaitForSeconds): prefs are kept in memory, and a scene load is done by Stubs.Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out object v) && v is int i ? i : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static void Save()
		{
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Stubs.Engine.keys.Contains(key) && !Stubs.Engine.held.Contains(key);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		public float progress;
		internal string scene;
	}

	/// <summary>
	/// A load takes effect at the end of the frame; an asynchronous one, once its progress is full.
	/// </summary>
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(string name)
		{
			Stubs.Engine.nextScene = name;
		}

		public static void LoadLevel(int index)
		{
			LoadLevel(Stubs.Engine.scenes[index]);
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			return Stubs.Engine.loading = new AsyncOperation { scene = Stubs.Engine.scenes[index] };
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Quit");
		}
	}
}

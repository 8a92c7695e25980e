// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout): nothing is drawn; each pass
// keeps what it would draw in GUI.drawn, and a control named in GUI.click answers as clicked once.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static readonly List<string> drawn = new List<string>();
		public static string click;

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add("texture " + image?.name + " " + position);
		}

		internal static bool Clicked(string text)
		{
			if (click != text)
				return false;
			click = null;
			return true;
		}
	}

	public class GUILayoutOption
	{
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }

		public static GUILayoutOption MinHeight(float minHeight)
		{
			return new GUILayoutOption();
		}

		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUI.drawn.Add("label " + text);
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			GUI.drawn.Add("button [" + text + "]");
			return GUI.Clicked(text);
		}

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
		{
			if (GUI.Clicked(text))
				value = !value;
			GUI.drawn.Add("toggle [" + (value ? "x" : " ") + "] " + text);
			return value;
		}

		public static Rect Window(int id, Rect clientRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options)
		{
			GUI.drawn.Add("window " + text);
			func(id);
			// The rect is returned unchanged, where Unity's GUILayout.Window returns it resized to
			// fit the window's content.
			return clientRect;
		}
	}
}

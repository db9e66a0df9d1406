// Stand-in for UnityEngine's Gizmos, GUI, GUILayout, RenderSettings, SystemInfo, TouchScreenKeyboard and WWW: nothing is drawn or sent (the engine is not rebuilt here).
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public sealed class GUILayoutOption { }

	// Immediate-mode GUI: with no screen to click on, a button never reports a click.
	public static class GUILayout
	{
		public static void Space(float pixels) { }
		public static bool Button(string text, params GUILayoutOption[] options) => false;
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			func?.Invoke(id);
			return clientRect;
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
	}

	public static class SystemInfo
	{
		public static string deviceModel => System.Environment.MachineName;
		public static string operatingSystem => RuntimeInformation.OSDescription;
	}

	public class TouchScreenKeyboard
	{
	}

	public class WWW
	{
		// Form encoding as Unity's: spaces become '+', other reserved bytes %XX of their UTF-8.
		public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
	}
}

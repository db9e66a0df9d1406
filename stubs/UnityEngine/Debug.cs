// Stand-in for UnityEngine's Debug (the engine is not rebuilt here): logs print only with UNITY_LOG=1; errors always go to stderr.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Context objects are ignored. DrawLine and DrawRay draw nothing, unlike Unity, which shows
	/// these lines in the Editor's Scene view.
	/// </summary>
	public static class Debug
	{
		static readonly bool s_Verbose = Environment.GetEnvironmentVariable("UNITY_LOG") == "1";


		public static void Log(object message) { if (s_Verbose) Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogFormat(Object context, string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { if (s_Verbose) Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }
		public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) LogError("Assertion failed: " + message); }

		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }
	}
}

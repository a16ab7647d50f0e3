// Stand-in for the Unity engine: log messages go to the console and to the log callbacks.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Writes each message to the console, with a bracketed type prefix except on plain logs, then
	/// passes it on to Application.RaiseLog. Context objects are ignored, and the drawing calls and
	/// Break do nothing, unlike Unity, which draws in the scene view and pauses the editor.
	/// </summary>
	public static class Debug
	{
		public static bool isDebugBuild
		{
			get { return true; }
		}

		static void Write(LogType type, string message, string stackTrace)
		{
			string prefix = type == LogType.Log ? "" : "[" + type + "] ";
			lock (typeof(Debug))
			{
				Console.WriteLine(prefix + message);
				if (!string.IsNullOrEmpty(stackTrace) && type == LogType.Exception)
					Console.WriteLine(stackTrace);
			}
			Application.RaiseLog(message, stackTrace ?? string.Empty, type);
		}

		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}

		public static void Log(object message) { Write(LogType.Log, Text(message), null); }
		public static void Log(object message, Object context) { Write(LogType.Log, Text(message), null); }
		public static void LogWarning(object message) { Write(LogType.Warning, Text(message), null); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, Text(message), null); }
		public static void LogError(object message) { Write(LogType.Error, Text(message), null); }
		public static void LogError(object message, Object context) { Write(LogType.Error, Text(message), null); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args), null); }
		public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args), null); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args), null); }

		public static void LogException(Exception exception)
		{
			LogException(exception, null);
		}

		public static void LogException(Exception exception, Object context)
		{
			if (exception == null)
				return;
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
				Write(LogType.Assert, "Assertion failed", null);
		}

		public static void Assert(bool condition, object message)
		{
			if (!condition)
				Write(LogType.Assert, Text(message), null);
		}

		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void Break() { }
	}
}

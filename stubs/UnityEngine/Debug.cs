// Part of the stand-in for Unity's engine API (UnityEngine.Debug): log lines go to the console.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Always true in this stub. In Unity it is false in a player built without the development
		/// option.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object _message) { Console.Out.WriteLine(_message); }
		public static void Log(object _message, Object _context) { Log(_message); }
		public static void LogFormat(string _format, params object[] _args) { Log(string.Format(_format, _args)); }
		public static void LogWarning(object _message) { Console.Error.WriteLine("Warning: " + _message); }
		public static void LogWarning(object _message, Object _context) { LogWarning(_message); }
		public static void LogWarningFormat(string _format, params object[] _args) { LogWarning(string.Format(_format, _args)); }
		public static void LogError(object _message) { Console.Error.WriteLine("Error: " + _message); }
		public static void LogError(object _message, Object _context) { LogError(_message); }
		public static void LogErrorFormat(string _format, params object[] _args) { LogError(string.Format(_format, _args)); }
		public static void LogException(Exception _exception) { Console.Error.WriteLine("Exception: " + _exception); }
		public static void LogException(Exception _exception, Object _context) { LogException(_exception); }
	}
}

// Engine stand-in: the log, written to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Null gives an empty line; Unity prints Null.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

		public static void LogError(object message)
		{
			EngineHost.ErrorCount++;
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			EngineHost.ErrorCount++;
			Console.WriteLine("Exception: " + exception);
		}
	}
}

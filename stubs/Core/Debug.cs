// Engine stand-in (not Unity): Debug writes to the console.
using System;

namespace UnityEngine {
	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception) {
			Console.WriteLine("Exception: " + exception);
		}

		/// <summary>
		/// Only prints a line, where Unity pauses the editor.
		/// </summary>
		public static void Break() {
			Console.WriteLine("Debug.Break");
		}

		public static void DrawLine(Vector3 start, Vector3 end) {
		}
	}
}

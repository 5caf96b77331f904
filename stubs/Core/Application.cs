// Engine stand-in (not Unity): Application; scene loads go through the stand-in's scene list, Quit is recorded.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Application {
		public static bool quitRequested;

		public static bool isEditor {
			get { return false; }
		}

		// Neither Android nor iOS unless the host chooses a platform for a run (Host.Platform).
		internal static RuntimePlatform hostPlatform = RuntimePlatform.LinuxPlayer;

		public static RuntimePlatform platform {
			get { return hostPlatform; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static ThreadPriority backgroundLoadingPriority { get; set; }

		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				return string.IsNullOrEmpty(path) ? Path.Combine(Path.GetTempPath(), "unity-stand-in-data") : path;
			}
		}

		public static int loadedLevel {
			get { return Engine.activeSceneIndex; }
		}

		public static void LoadLevel(int index) {
			Engine.RequestScene(Engine.SceneName(index));
		}

		public static void LoadLevel(string name) {
			Engine.RequestScene(name);
		}

		public static AsyncOperation LoadLevelAsync(string name) {
			return Engine.RequestScene(name);
		}

		public static void Quit() {
			quitRequested = true;
			Debug.Log("Application.Quit");
		}
	}
}

// Engine stand-in (not Unity): a simulated clock that the host advances by a fixed step each frame.
namespace UnityEngine {
	public static class Time {
		static float scale = 1f;

		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static int frameCount { get; private set; }

		public static float timeScale {
			get { return scale; }
			set { scale = value; }
		}

		internal static void Advance(float dt) {
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * scale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			// Grows by the host's simulated steps, not with the wall clock that Unity's value
			// follows.
			realtimeSinceStartup += dt;
		}

		internal static void LevelLoaded() {
			timeSinceLevelLoad = 0f;
		}

		internal static void Reset() {
			scale = 1f;
			deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = timeSinceLevelLoad = 0f;
			frameCount = 0;
		}
	}
}

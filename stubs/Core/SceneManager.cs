// Engine stand-in (not Unity): SceneManager over the stand-in's scene list (scenes are built in code by the host).
namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name {
			get { return Engine.activeScene; }
		}
	}

	public static class SceneManager {
		public static Scene GetActiveScene() {
			return new Scene();
		}

		public static void LoadScene(string sceneName) {
			Engine.RequestScene(sceneName);
		}
	}
}

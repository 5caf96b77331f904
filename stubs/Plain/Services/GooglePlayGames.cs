// Service stand-in (not the real SDK): Google Play Games' PlayGamesPlatform. Activating it only records the call;
// sign-in goes through UnityEngine.Social, which always fails here.
using System;

namespace GooglePlayGames {
	public class PlayGamesPlatform {
		static PlayGamesPlatform s_Instance;

		PlayGamesPlatform() {
		}

		public static PlayGamesPlatform Instance {
			get {
				if (s_Instance == null) {
					s_Instance = new PlayGamesPlatform();
				}
				return s_Instance;
			}
		}

		public static PlayGamesPlatform Activate() {
			UnityEngine.Debug.Log("PlayGamesPlatform (stand-in): activated");
			return Instance;
		}

		// Stand-in (not the SDK): forgets the records, for the host's reset between tests.
		public static void ClearRecords() {
			s_Instance = null;
		}
	}
}

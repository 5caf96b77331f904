// Engine stand-in (not Unity): one place to forget what the plain stand-ins and the services have recorded
// (for the host's reset between tests).
using System;
using GooglePlayGames;

namespace UnityEngine {
	public static class StandInRecords {
		public static void Clear() {
			LocalNotification.ClearRecords();
			AndroidJavaObject.ClearRecords();
			Social.ClearRecords();
			PlayGamesPlatform.ClearRecords();
		}
	}
}

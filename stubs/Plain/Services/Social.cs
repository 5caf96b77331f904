// Service stand-in (not the real SDK): Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms).
// There is no game-service account on this machine: sign-in always fails, and score reports answer false.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine.SocialPlatforms {
	public interface IUserProfile {
		string id { get; }
	}

	public interface ILocalUser : IUserProfile {
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}
}

namespace UnityEngine.SocialPlatforms.Impl {
	// The signed-out player of this machine.
	public class LocalUser : ILocalUser {
		public string id {
			get { return ""; }
		}

		public bool authenticated {
			get { return false; }
		}

		// Sign-in fails at once: the callback gets false.
		public void Authenticate(Action<bool> callback) {
			Debug.Log("Social (stand-in): sign-in failed, no game-service account on this machine");
			if (callback != null) {
				callback(false);
			}
		}
	}
}

namespace UnityEngine {
	public static class Social {
		// One ReportScore call, as recorded (stand-in record, not the SDK).
		public struct ScoreReport {
			public long score;
			public string board;

			public override string ToString() {
				return board + ": " + score;
			}
		}

		static LocalUser s_LocalUser = new LocalUser();

		// Stand-in records (not the SDK): every ReportScore call, and how many times the leaderboard was asked for.
		public static readonly List<ScoreReport> reportedScores = new List<ScoreReport>();
		public static int leaderboardShownCount;

		public static ILocalUser localUser {
			get { return s_LocalUser; }
		}

		// The report is refused (not signed in): the callback gets false.
		public static void ReportScore(long score, string board, Action<bool> callback) {
			ScoreReport r = new ScoreReport();
			r.score = score;
			r.board = board;
			reportedScores.Add(r);
			Debug.Log("Social (stand-in): ReportScore " + score + " to " + board + " refused (not signed in)");
			if (callback != null) {
				callback(false);
			}
		}

		public static void ShowLeaderboardUI() {
			leaderboardShownCount++;
			Debug.Log("Social (stand-in): ShowLeaderboardUI (no leaderboard to show)");
		}

		// Stand-in (not the SDK): forgets the records, for the host's reset between tests.
		public static void ClearRecords() {
			s_LocalUser = new LocalUser();
			reportedScores.Clear();
			leaderboardShownCount = 0;
		}
	}
}

// Service stand-in (not the real SDK): the ad network behind the game's AdsSystem. There is no network: an ad is
// ready unless a test says otherwise, Show "plays" a test ad at once and reports it finished, and banners and
// "more games" are only recorded. Every call is recorded in order and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIn.Ads {
	public static class AdNetwork {
		// Whether ads are ready (fill); a test may set false to have none.
		public static bool ready = true;

		// Whether a banner is on screen.
		public static bool bannerVisible;

		// Every call in order: "show <placement>: finished", "banner show", "banner hide", "banner request", "more games".
		public static readonly List<string> Log = new List<string>();

		public static bool IsReady(string placement) {
			return ready;
		}

		// Plays the test ad and reports at once whether it was watched to the end (false when none is ready).
		public static void Show(string placement, Action<bool> finished) {
			Record("show \"" + placement + "\": " + (ready ? "finished" : "failed, no ad ready"));
			finished(ready);
		}

		public static void ShowBanner() {
			bannerVisible = true;
			Record("banner show");
		}

		public static void HideBanner() {
			bannerVisible = false;
			Record("banner hide");
		}

		public static void RequestBanner() {
			Record("banner request");
		}

		public static void ShowMoreGames() {
			Record("more games");
		}

		// Back to a fresh start, for the host's reset between tests.
		public static void ClearRecords() {
			ready = true;
			bannerVisible = false;
			Log.Clear();
		}

		static void Record(string call) {
			Log.Add(call);
			Debug.Log("Ads (stand-in): " + call);
		}
	}
}

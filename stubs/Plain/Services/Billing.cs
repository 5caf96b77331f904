// Service stand-in (not the real SDK): the store's billing behind the game's IAPHandler. There is no store and no
// payment here: every purchase answers unpaid and a restore finds nothing. Only code among the tests may set paid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {
	public static class Billing {
		// Test switch: false (unpaid) unless a test sets it. Nothing outside tests/ sets it.
		public static bool paid;

		// Stand-in records: every product asked for, in order, and how many times a restore was asked for.
		public static readonly List<string> requested = new List<string>();
		public static int restoreCount;

		// Answers at once: true (paid) only when a test has set paid.
		public static bool Purchase(string productId) {
			requested.Add(productId);
			Debug.Log("Billing (stand-in): purchase of " + productId + (paid ? " paid (test)" : " refused, unpaid"));
			return paid;
		}

		// Answers at once: true only when a test has set paid.
		public static bool Restore() {
			restoreCount++;
			Debug.Log("Billing (stand-in): restore " + (paid ? "done (test)" : "refused, nothing bought"));
			return paid;
		}

		// Back to unpaid, and forgets the records (for a reset between tests).
		public static void ClearRecords() {
			paid = false;
			requested.Clear();
			restoreCount = 0;
		}
	}
}

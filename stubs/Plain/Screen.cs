// Engine stand-in (not Unity): Screen, a fixed portrait screen of 1080 x 1920 pixels, and SleepTimeout.
using System;

namespace UnityEngine {
	public sealed class Screen {
		public const int FixedWidth = 1080;
		public const int FixedHeight = 1920;

		static int s_SleepTimeout = SleepTimeout.SystemSetting;

		Screen() {
		}

		public static int width {
			get { return FixedWidth; }
		}

		public static int height {
			get { return FixedHeight; }
		}

		// Kept as data (the host's reset may set it back to SleepTimeout.SystemSetting).
		public static int sleepTimeout {
			get { return s_SleepTimeout; }
			set { s_SleepTimeout = value; }
		}
	}

	public sealed class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}

// Engine stand-in (not Unity): Screen, a fixed portrait screen of 1080 x 1920 pixels, and SleepTimeout.
using System;

namespace UnityEngine {
	public sealed class Screen {
		public const int FixedWidth = 1080;
		public const int FixedHeight = 1920;

		Screen() {
		}

		public static int width {
			get { return FixedWidth; }
		}

		public static int height {
			get { return FixedHeight; }
		}

		// No screen here dims or sleeps, so the setting changes nothing.
		public static int sleepTimeout {
			set { }
		}
	}

	public sealed class SleepTimeout {
		public const int NeverSleep = -1;
	}
}

// Engine stand-in (not Unity): Mathf, float math helpers with Unity's semantics.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Mathf {
		public static readonly float Epsilon = float.Epsilon;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }

		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int value) { return Math.Abs(value); }
		public static float Min(params float[] values) {
			if (values == null || values.Length == 0) return 0f;
			float m = values[0];
			for (int i = 1; i < values.Length; i++) if (values[i] < m) m = values[i];
			return m;
		}
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(params float[] values) {
			if (values == null || values.Length == 0) return 0f;
			float m = values[0];
			for (int i = 1; i < values.Length; i++) if (values[i] > m) m = values[i];
			return m;
		}

		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		// Math.Round rounds half to even, as Unity's Round/RoundToInt do (2.5 -> 2, 3.5 -> 4).
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }

		public static float Clamp(float value, float min, float max) {
			if (value < min) return min;
			if (value > max) return max;
			return value;
		}
		public static float Clamp01(float value) {
			if (value < 0f) return 0f;
			if (value > 1f) return 1f;
			return value;
		}

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		// Wraps t into [0, length); negative t wraps from the top (Repeat(-0.25, 1) = 0.75).
		public static float Repeat(float t, float length) {
			return Clamp(t - Floor(t / length) * length, 0f, length);
		}

		// Formats one component as Unity prints it: a zero rounded to "-0.0" prints as "0.0".
		internal static string Format(float f, string format) {
			string s = f.ToString(format, CultureInfo.InvariantCulture);
			if (s.Length > 1 && s[0] == '-' && s.Trim('-', '0', '.') == "") s = s.Substring(1);
			return s;
		}
	}
}

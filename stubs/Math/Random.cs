// Engine stand-in (not Unity): Random, a deterministic generator (System.Random) behind Unity's static API.
namespace UnityEngine {
	public static class Random {
		const int DefaultSeed = 12345;
		// 2^24: the float results are multiples of 1/2^24 in [0, 1], both ends included.
		const int Steps = 1 << 24;

		static int s_Seed = DefaultSeed;
		static System.Random s_Generator = new System.Random(DefaultSeed);

		// Reading gives the last seed set; setting it restarts the sequence from that seed.
		public static int seed {
			get { return s_Seed; }
			set {
				s_Seed = value;
				s_Generator = new System.Random(value);
			}
		}

		// Called by the host between tests so that runs repeat.
		internal static void Reset() {
			seed = DefaultSeed;
		}

		public static float value {
			get { return s_Generator.Next(0, Steps + 1) / (float)Steps; }
		}

		// Inclusive of both ends.
		public static float Range(float min, float max) {
			return min + (max - min) * value;
		}

		// min included, max excluded; min when max <= min.
		public static int Range(int min, int max) {
			if (max <= min) return min;
			return s_Generator.Next(min, max);
		}
	}
}

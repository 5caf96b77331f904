// Engine stand-in (not Unity): AnimationCurve. Nothing here builds a curve's keys, so every curve is an empty one, which
// evaluates to 0 as Unity's does.
using System;

namespace UnityEngine {
	[Serializable]
	public class AnimationCurve {
		public float Evaluate(float time) {
			return 0f;
		}
	}
}

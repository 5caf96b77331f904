// Engine stand-in (not Unity): AnimationCurve, keys evaluated by cubic Hermite interpolation.
using System;

namespace UnityEngine {
	[Serializable]
	public class AnimationCurve {
		Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys) {
			this.keys = keys;
		}

		public AnimationCurve() {
			m_Keys = new Keyframe[0];
		}

		// A sorted copy goes in and a copy comes out, so callers cannot change the curve behind its back.
		public Keyframe[] keys {
			get { return (Keyframe[])m_Keys.Clone(); }
			set {
				m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				Array.Sort(m_Keys, (k1, k2) => k1.time.CompareTo(k2.time));
			}
		}

		// 0 with no keys; the end values outside the keys' time range; otherwise the Hermite segment
		// between the two neighbouring keys, using the left key's outTangent and the right key's inTangent.
		public float Evaluate(float time) {
			Keyframe[] k = m_Keys;
			if (k == null || k.Length == 0) return 0f;
			if (time <= k[0].time) return k[0].value;
			int last = k.Length - 1;
			if (time >= k[last].time) return k[last].value;
			int i = 0;
			while (i < last - 1 && time >= k[i + 1].time) i++;
			Keyframe a = k[i], b = k[i + 1];
			float dt = b.time - a.time;
			if (dt <= 0f) return b.value;
			// An infinite tangent means a step: hold the left key's value.
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
			float s = (time - a.time) / dt;
			float s2 = s * s, s3 = s2 * s;
			float h00 = 2f * s3 - 3f * s2 + 1f;
			float h10 = s3 - 2f * s2 + s;
			float h01 = -2f * s3 + 3f * s2;
			float h11 = s3 - s2;
			return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
		}
	}
}

// Engine stand-in (not Unity): ParticleSystem. No particle is simulated: it records Play/Stop and its emission settings.
using System;

namespace UnityEngine {
	public class ParticleSystem : Component {
		[SerializeField] float m_EmissionRate = 10f;
		[SerializeField] bool m_EnableEmission = true;

		// Runtime state: a copy made by Instantiate is not playing.
		[NonSerialized] ParticleSystem m_StateOwner;
		[NonSerialized] bool m_Playing;

		void Own() {
			if (!ReferenceEquals(m_StateOwner, this)) {
				m_StateOwner = this;
				m_Playing = false;
			}
		}

		public float emissionRate {
			get { return m_EmissionRate; }
			set { m_EmissionRate = value; }
		}

		public bool enableEmission {
			get { return m_EnableEmission; }
			set { m_EnableEmission = value; }
		}

		// True after Play until Stop.
		public bool isPlaying {
			get {
				Own();
				return m_Playing;
			}
		}

		public bool isStopped {
			get {
				Own();
				return !m_Playing;
			}
		}

		public void Play() {
			Play(true);
		}

		public void Play(bool withChildren) {
			Own();
			m_Playing = true;
			if (withChildren) {
				foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>()) {
					if (!ReferenceEquals(child, this)) {
						child.Play(false);
					}
				}
			}
		}

		public void Stop() {
			Stop(true);
		}

		public void Stop(bool withChildren) {
			Own();
			m_Playing = false;
			if (withChildren) {
				foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>()) {
					if (!ReferenceEquals(child, this)) {
						child.Stop(false);
					}
				}
			}
		}
	}
}

// Engine stand-in (not Unity): AudioClip and AudioSource. No sound is made: the source records what it was asked to play.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object {
		public AudioClip() {
		}

		public AudioClip(string name) {
			this.name = name ?? "";
		}
	}

	public class AudioSource : Behaviour {
		// One PlayOneShot call, as recorded (stand-in record, not Unity).
		public struct OneShot {
			public AudioClip clip;
			public float volumeScale;

			public override string ToString() {
				return (clip ? clip.name : "null") + " x" + volumeScale;
			}
		}

		[SerializeField] AudioClip m_Clip;
		[SerializeField] bool m_Loop;

		// Runtime state: a copy made by Instantiate is not playing, as in Unity.
		[NonSerialized] AudioSource m_StateOwner;
		[NonSerialized] bool m_Playing;
		[NonSerialized] List<OneShot> m_OneShots;

		void Own() {
			if (!ReferenceEquals(m_StateOwner, this)) {
				m_StateOwner = this;
				m_Playing = false;
				m_OneShots = new List<OneShot>();
			}
		}

		public AudioClip clip {
			get { return m_Clip; }
			set { m_Clip = value; }
		}

		public bool loop {
			get { return m_Loop; }
			set { m_Loop = value; }
		}

		// True after Play (or PlayDelayed) until Stop, while the source is enabled on an active object.
		public bool isPlaying {
			get {
				Own();
				return m_Playing && isActiveAndEnabled;
			}
		}

		public void Play() {
			Own();
			if (!isActiveAndEnabled) {
				Debug.Log("Can not play a disabled audio source");
				return;
			}
			m_Playing = true;
		}

		public void PlayDelayed(float delay) {
			Own();
			if (!isActiveAndEnabled) {
				Debug.Log("Can not play a disabled audio source");
				return;
			}
			m_Playing = true;
		}

		public void PlayOneShot(AudioClip clip) {
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			Own();
			OneShot shot = new OneShot();
			shot.clip = clip;
			shot.volumeScale = volumeScale;
			m_OneShots.Add(shot);
		}

		public void Stop() {
			Own();
			m_Playing = false;
		}

		// Stand-in record (not Unity): every PlayOneShot call, in order.
		public List<OneShot> oneShots {
			get {
				Own();
				return m_OneShots;
			}
		}
	}
}

namespace UnityEngine.Audio {
	// Engine stand-in (not Unity): a mixer asset, in the namespace src imports; nothing is mixed.
	public class AudioMixer : Object {
	}
}

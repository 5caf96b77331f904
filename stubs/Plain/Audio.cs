// Engine stand-in (not Unity): AudioClip and AudioSource. No sound is made: the source records what it was asked to play.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object {
		[SerializeField] float m_Length;

		public AudioClip() {
		}

		public AudioClip(string name) {
			this.name = name ?? "";
		}

		public AudioClip(string name, float length) {
			this.name = name ?? "";
			m_Length = length;
		}

		public float length {
			get { return m_Length; }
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
		[SerializeField] float m_Volume = 1f;
		[SerializeField] float m_Pitch = 1f;
		[SerializeField] bool m_Mute;
		[SerializeField] bool m_PlayOnAwake = true;

		// Runtime state: a copy made by Instantiate is not playing, as in Unity.
		[NonSerialized] AudioSource m_StateOwner;
		[NonSerialized] bool m_Playing;
		[NonSerialized] float m_Delay;
		[NonSerialized] int m_PlayCount;
		[NonSerialized] List<OneShot> m_OneShots;

		void Own() {
			if (!ReferenceEquals(m_StateOwner, this)) {
				m_StateOwner = this;
				m_Playing = false;
				m_Delay = 0f;
				m_PlayCount = 0;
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

		public float volume {
			get { return m_Volume; }
			set { m_Volume = value < 0f ? 0f : value > 1f ? 1f : value; }
		}

		public float pitch {
			get { return m_Pitch; }
			set { m_Pitch = value; }
		}

		public bool mute {
			get { return m_Mute; }
			set { m_Mute = value; }
		}

		public bool playOnAwake {
			get { return m_PlayOnAwake; }
			set { m_PlayOnAwake = value; }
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
			m_Delay = 0f;
			m_PlayCount++;
		}

		public void PlayDelayed(float delay) {
			Own();
			if (!isActiveAndEnabled) {
				Debug.Log("Can not play a disabled audio source");
				return;
			}
			m_Playing = true;
			m_Delay = delay;
			m_PlayCount++;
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

		// Stand-in record (not Unity): how many times Play/PlayDelayed started this source.
		public int playCount {
			get {
				Own();
				return m_PlayCount;
			}
		}

		// Stand-in record (not Unity): the delay of the last PlayDelayed (0 after Play).
		public float lastPlayDelay {
			get {
				Own();
				return m_Delay;
			}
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
	// Engine stand-in (not Unity): a mixer asset; nothing is mixed.
	public class AudioMixer : Object {
	}

	public class AudioMixerGroup : Object {
		public AudioMixer audioMixer;
	}
}

// Engine stand-in (not Unity): Animator and its state/parameter types. It records the parameters set and the last state played;
// it plays no clip, but fires the animation events that the host registered on a state once that state has played for the clip's time.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine {
	public class RuntimeAnimatorController : Object {
		public RuntimeAnimatorController() {
			name = "AnimatorController";
		}
	}

	public class AnimatorControllerParameter {
		public string name = "";
	}

	public struct AnimatorStateInfo {
		internal int m_Hash;

		// True when the named state is the one last played.
		public bool IsName(string name) {
			return m_Hash != 0 && name != null && Animator.StringToHash(name) == m_Hash;
		}
	}

	// Stand-in (not Unity): an animation event of the clip that a state plays, kept with the Animator's data (Instantiate copies it).
	// The state is entered by Play(state), by SetTrigger(state), by SetBool(state, true), by SetInteger(name, value) for the state
	// "name=value" (at the next update, as a transition out of the state played), or, for the state "", when the Animator becomes
	// active. A clip may show an object while its state plays (as it animates the object's active flag).
	[Serializable]
	public class ClipEvent {
		public string state = "";
		public float time;
		public string function = "";
		public object argument;
		public GameObject shows;
	}

	public class Animator : Behaviour {
		// What the Animator has been asked, kept per Animator: a copy made by Instantiate starts afresh,
		// as a new Animator starts from its controller's defaults.
		sealed class Record {
			public Animator owner;
			public readonly Dictionary<string, object> values = new Dictionary<string, object>();
			public readonly List<string> order = new List<string>();
			public string stateName;
			public int stateHash;
			public bool playing;
			public string clipState;
			public string next;
			public float clipTime;
			public int entries;
			public readonly List<ClipEvent> fired = new List<ClipEvent>();
		}

		[NonSerialized] Record m_Record;

		// A scene's Animator has a controller; the host may set null to model one without.
		[SerializeField] RuntimeAnimatorController m_Controller = new RuntimeAnimatorController();
		[SerializeField] float m_Speed = 1f;
		[SerializeField] List<ClipEvent> m_ClipEvents = new List<ClipEvent>();

		Record R {
			get {
				if (m_Record == null || !ReferenceEquals(m_Record.owner, this)) {
					m_Record = new Record();
					m_Record.owner = this;
				}
				return m_Record;
			}
		}

		public RuntimeAnimatorController runtimeAnimatorController {
			get { return m_Controller; }
			set { m_Controller = value; }
		}

		public float speed {
			get { return m_Speed; }
			set { m_Speed = value; }
		}

		// One parameter per name set so far.
		public AnimatorControllerParameter[] parameters {
			get {
				Record r = R;
				AnimatorControllerParameter[] result = new AnimatorControllerParameter[r.order.Count];
				for (int i = 0; i < r.order.Count; i++) {
					string n = r.order[i];
					AnimatorControllerParameter p = new AnimatorControllerParameter();
					p.name = n;
					result[i] = p;
				}
				return result;
			}
		}

		void Set(string name, object value) {
			if (name == null) {
				return;
			}
			Record r = R;
			if (!r.values.ContainsKey(name)) {
				r.order.Add(name);
			}
			r.values[name] = value;
		}

		T Get<T>(string name) {
			if (name != null && R.values.TryGetValue(name, out object v) && v is T t) {
				return t;
			}
			return default(T);
		}

		// A bool that turns on enters the state of its name when the controller has one (a state with clip events), as its
		// transition would.
		public void SetBool(string name, bool value) {
			bool enter = value && !GetBool(name) && m_ClipEvents.Exists(e => e.state == name);
			Set(name, value);
			if (enter) {
				Enter(name);
			}
		}

		public void SetInteger(string name, int value) {
			Set(name, value);
			string state = name + "=" + value;
			if (m_ClipEvents.Exists(e => e.state == state)) {
				R.next = state;
			}
		}

		public void SetFloat(string name, float value) {
			Set(name, value);
		}

		public void SetTrigger(string name) {
			Set(name, true);
			Enter(name);
		}

		public void ResetTrigger(string name) {
			Set(name, false);
		}

		public bool GetBool(string name) {
			return Get<bool>(name);
		}

		public int GetInteger(string name) {
			return Get<int>(name);
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) {
			Record r = R;
			r.stateName = stateName;
			r.stateHash = StringToHash(stateName);
			Enter(stateName);
		}

		public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) {
			Record r = R;
			r.stateName = null;
			r.stateHash = stateNameHash;
		}

		public void StopPlayback() {
		}

		public void ForceStateNormalizedTime(float normalizedTime) {
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			Record r = R;
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.m_Hash = r.stateHash;
			return info;
		}

		// Stand-in record (not Unity): the name of the state last played (null if none, or if played by hash).
		public string lastPlayedState {
			get { return R.stateName; }
		}

		internal void AddClipEvent(ClipEvent clipEvent) {
			m_ClipEvents.Add(clipEvent);
		}

		void Enter(string state) {
			Record r = R;
			r.clipState = state ?? "";
			r.clipTime = 0f;
			r.entries++;
			r.fired.Clear();
			foreach (ClipEvent e in m_ClipEvents) {
				if (e.shows != null) {
					e.shows.SetActive(e.state == r.clipState);
				}
			}
		}

		// The object became active (or the Animator enabled): it starts again from its entry state.
		internal void Activated() {
			if (!R.playing) {
				R.playing = true;
				Enter("");
			}
		}

		internal void Deactivated() {
			R.playing = false;
		}

		// After the scripts' Update, as Unity's animation update: the state's clip advances and fires its events.
		internal static void UpdateAll(float deltaTime) {
			foreach (Object found in Engine.FindActive(typeof(Animator))) {
				Animator animator = (Animator)found;
				if (animator.m_ClipEvents.Count > 0 && animator.isActiveAndEnabled) {
					animator.Advance(deltaTime * animator.m_Speed);
				}
			}
		}

		void Advance(float deltaTime) {
			Record r = R;
			if (r.next != null) {
				Enter(r.next);
				r.next = null;
			}
			r.clipTime += deltaTime;
			int entry = r.entries;
			foreach (ClipEvent e in m_ClipEvents.ToArray()) {
				if (e.state == r.clipState && e.time <= r.clipTime && !r.fired.Contains(e)) {
					r.fired.Add(e);
					Engine.SendMessage(gameObject, e.function, e.argument);
					if (r.entries != entry || !isActiveAndEnabled) {
						return;
					}
				}
			}
		}

		// A stable hash of a name (CRC-32 of its UTF-8 bytes); 0 for null or empty.
		public static int StringToHash(string name) {
			if (string.IsNullOrEmpty(name)) {
				return 0;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(name);
			return unchecked((int)Crc32.Compute(bytes, 0, bytes.Length));
		}
	}

	// CRC-32 (IEEE 802.3, as PNG uses it).
	internal static class Crc32 {
		static readonly uint[] table = MakeTable();

		static uint[] MakeTable() {
			uint[] t = new uint[256];
			for (uint n = 0; n < 256; n++) {
				uint c = n;
				for (int k = 0; k < 8; k++) {
					c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				}
				t[n] = c;
			}
			return t;
		}

		public static uint Update(uint crc, byte[] data, int offset, int count) {
			uint c = crc;
			for (int i = offset; i < offset + count; i++) {
				c = table[(c ^ data[i]) & 0xFF] ^ (c >> 8);
			}
			return c;
		}

		public static uint Compute(byte[] data, int offset, int count) {
			return Update(0xFFFFFFFFu, data, offset, count) ^ 0xFFFFFFFFu;
		}
	}
}

// Engine stand-in (not Unity): BaseEventData, the data passed to event-system handlers.
namespace UnityEngine.EventSystems {
	public class BaseEventData {
		readonly EventSystem m_EventSystem;
		bool m_Used;

		public BaseEventData(EventSystem eventSystem) {
			m_EventSystem = eventSystem;
		}

		public bool used {
			get { return m_Used; }
		}

		public void Use() {
			m_Used = true;
		}

		public void Reset() {
			m_Used = false;
		}

		public GameObject selectedObject { get; set; }

		internal EventSystem eventSystem {
			get { return m_EventSystem; }
		}
	}
}

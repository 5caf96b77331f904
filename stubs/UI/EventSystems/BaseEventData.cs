// Engine stand-in (not Unity): BaseEventData, the data passed to event-system handlers.
namespace UnityEngine.EventSystems {
	public class BaseEventData {
		readonly EventSystem m_EventSystem;

		public BaseEventData(EventSystem eventSystem) {
			m_EventSystem = eventSystem;
		}
	}
}

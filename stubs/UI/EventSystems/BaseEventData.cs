// Engine stand-in (not Unity): BaseEventData, the data passed to event-system handlers.
namespace UnityEngine.EventSystems {
	public class BaseEventData {
		public BaseEventData(EventSystem eventSystem) {
		}
	}
}

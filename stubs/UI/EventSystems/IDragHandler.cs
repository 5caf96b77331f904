// Engine stand-in (not Unity): IDragHandler, a handler the host calls (OnDrag) when it delivers that pointer event.
namespace UnityEngine.EventSystems {
	public interface IDragHandler : IEventSystemHandler {
		void OnDrag(PointerEventData eventData);
	}
}

// Engine stand-in (not Unity): IPointerDownHandler, a handler the host calls (OnPointerDown) when it delivers that pointer event.
namespace UnityEngine.EventSystems {
	public interface IPointerDownHandler : IEventSystemHandler {
		void OnPointerDown(PointerEventData eventData);
	}
}

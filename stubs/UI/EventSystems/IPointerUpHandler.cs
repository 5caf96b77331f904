// Engine stand-in (not Unity): IPointerUpHandler, a handler the host calls (OnPointerUp) when it delivers that pointer event.
namespace UnityEngine.EventSystems {
	public interface IPointerUpHandler : IEventSystemHandler {
		void OnPointerUp(PointerEventData eventData);
	}
}

// Engine stand-in (not Unity): IPointerClickHandler, a handler the host calls (OnPointerClick) when it delivers that pointer event.
namespace UnityEngine.EventSystems {
	public interface IPointerClickHandler : IEventSystemHandler {
		void OnPointerClick(PointerEventData eventData);
	}
}

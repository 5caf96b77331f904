// Engine stand-in (not Unity): IBeginDragHandler, a handler the host calls (OnBeginDrag) when it delivers that pointer event.
namespace UnityEngine.EventSystems {
	public interface IBeginDragHandler : IEventSystemHandler {
		void OnBeginDrag(PointerEventData eventData);
	}
}

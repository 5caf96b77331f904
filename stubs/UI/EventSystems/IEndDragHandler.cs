// Engine stand-in (not Unity): IEndDragHandler, a handler the host calls (OnEndDrag) when it delivers that pointer event.
namespace UnityEngine.EventSystems {
	public interface IEndDragHandler : IEventSystemHandler {
		void OnEndDrag(PointerEventData eventData);
	}
}

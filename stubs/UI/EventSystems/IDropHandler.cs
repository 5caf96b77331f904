// Engine stand-in (not Unity): IDropHandler, a handler the host calls (OnDrop) on the object a dragged one is dropped on.
namespace UnityEngine.EventSystems {
	public interface IDropHandler : IEventSystemHandler {
		void OnDrop(PointerEventData eventData);
	}
}

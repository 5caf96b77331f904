// Engine stand-in (not Unity): IPointerExitHandler, a handler the host calls (OnPointerExit) when it delivers that pointer event.
namespace UnityEngine.EventSystems {
	public interface IPointerExitHandler : IEventSystemHandler {
		void OnPointerExit(PointerEventData eventData);
	}
}

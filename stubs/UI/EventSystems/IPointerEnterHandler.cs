// Engine stand-in (not Unity): IPointerEnterHandler, a handler the host calls (OnPointerEnter) when it delivers that pointer event.
namespace UnityEngine.EventSystems {
	public interface IPointerEnterHandler : IEventSystemHandler {
		void OnPointerEnter(PointerEventData eventData);
	}
}

// Engine stand-in (not Unity): IEventSystemHandler, the base of the event-system handler interfaces.
namespace UnityEngine.EventSystems {
	public interface IEventSystemHandler {
	}
}

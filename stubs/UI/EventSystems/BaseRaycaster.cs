// Engine stand-in (not Unity): BaseRaycaster, the base of GraphicRaycaster (nothing is ray-cast here).
namespace UnityEngine.EventSystems {
	public abstract class BaseRaycaster : UIBehaviour {
		protected BaseRaycaster() {
		}
	}
}

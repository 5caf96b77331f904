// Engine stand-in (not Unity): GraphicRaycaster, the component that lets a canvas take pointer events
// (the host decides what is clicked; src only turns it on and off).
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : BaseRaycaster {
		protected GraphicRaycaster() {
		}
	}
}

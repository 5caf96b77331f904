// Engine stand-in (not Unity): ToggleGroup. No toggle here is put in a group, so it holds nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class ToggleGroup : UIBehaviour {
		protected ToggleGroup() {
		}
	}
}

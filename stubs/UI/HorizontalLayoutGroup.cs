// Engine stand-in (not Unity): HorizontalLayoutGroup, its children side by side from the left edge.
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup {
		protected HorizontalLayoutGroup() {
		}

		protected override void SetLayout(List<RectTransform> children) {
			SetChildrenAlongAxis(children, 0);
		}
	}
}

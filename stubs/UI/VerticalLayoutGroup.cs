// Engine stand-in (not Unity): VerticalLayoutGroup, its children one under another from the top edge.
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup {
		protected VerticalLayoutGroup() {
		}

		protected override void SetLayout(List<RectTransform> children) {
			SetChildrenAlongAxis(children, 1);
		}
	}
}

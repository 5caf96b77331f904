// Engine stand-in (not Unity): ContentSizeFitter, whose fit modes a layout group on the same object honours
// (it sizes the object to hold its children); alone it changes nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	[RequireComponent(typeof(RectTransform))]
	public class ContentSizeFitter : UIBehaviour {
		public enum FitMode {
			Unconstrained = 0
		}

		[SerializeField] protected FitMode m_HorizontalFit = FitMode.Unconstrained;
		[SerializeField] protected FitMode m_VerticalFit = FitMode.Unconstrained;

		protected ContentSizeFitter() {
		}

		public FitMode horizontalFit {
			get { return m_HorizontalFit; }
			set { m_HorizontalFit = value; }
		}

		public FitMode verticalFit {
			get { return m_VerticalFit; }
			set { m_VerticalFit = value; }
		}
	}
}

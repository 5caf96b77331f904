// Engine stand-in (not Unity): LayoutElement, the sizes a layout group gives a child (-1 = not set).
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	[RequireComponent(typeof(RectTransform))]
	public class LayoutElement : UIBehaviour {
		/// <summary>
		/// Unlike Unity's, these setters mark nothing dirty, and no flexible sizes or layout
		/// priority exist here.
		/// </summary>
		[SerializeField] bool m_IgnoreLayout;
		[SerializeField] float m_MinWidth = -1f;
		[SerializeField] float m_MinHeight = -1f;
		[SerializeField] float m_PreferredWidth = -1f;
		[SerializeField] float m_PreferredHeight = -1f;

		protected LayoutElement() {
		}

		public virtual bool ignoreLayout {
			get { return m_IgnoreLayout; }
			set { m_IgnoreLayout = value; }
		}

		public virtual float minWidth {
			get { return m_MinWidth; }
			set { m_MinWidth = value; }
		}

		public virtual float minHeight {
			get { return m_MinHeight; }
			set { m_MinHeight = value; }
		}

		public virtual float preferredWidth {
			get { return m_PreferredWidth; }
			set { m_PreferredWidth = value; }
		}

		public virtual float preferredHeight {
			get { return m_PreferredHeight; }
			set { m_PreferredHeight = value; }
		}
	}
}

// Engine stand-in (not Unity): Canvas, the root of a UI tree (its camera kept as data; nothing is drawn).
namespace UnityEngine {
	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour {
		[SerializeField] Camera m_Camera;

		Canvas() {
		}

		// The camera of a screen-space-camera or world-space canvas; null for an overlay canvas.
		public Camera worldCamera {
			get { return m_Camera; }
			set { m_Camera = value; }
		}
	}
}

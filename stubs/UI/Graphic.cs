// Engine stand-in (not Unity): Graphic, the base of the drawn UI parts (colour and material kept as data).
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour {
		[SerializeField] protected Material m_Material;
		[SerializeField] Color m_Color = Color.white;

		protected Graphic() {
		}

		public virtual Color color {
			get { return m_Color; }
			set { m_Color = value; }
		}

		// The material set on this graphic, or null when it draws with the default UI material.
		public virtual Material material {
			get { return m_Material; }
			set { m_Material = value; }
		}
	}
}

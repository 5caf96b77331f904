// Engine stand-in (not Unity): Selectable, the base of the clickable UI parts (interactable and colours as data).
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	[RequireComponent(typeof(RectTransform))]
	public class Selectable : UIBehaviour {
		[SerializeField] ColorBlock m_Colors = ColorBlock.defaultColorBlock;
		[SerializeField] bool m_Interactable = true;

		protected Selectable() {
		}

		public ColorBlock colors {
			get { return m_Colors; }
			set { m_Colors = value; }
		}

		public bool interactable {
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		// As in Unity: interactable, and no enabled CanvasGroup on this object or above it forbids interaction.
		public virtual bool IsInteractable() {
			return m_Interactable && CanvasGroup.AllowsInteraction(gameObject);
		}
	}
}

// Engine stand-in (not Unity): CanvasGroup, the alpha and the interaction and raycast switches of a UI subtree.
namespace UnityEngine {
	public sealed class CanvasGroup : Behaviour {
		[SerializeField] float m_Alpha = 1f;
		[SerializeField] bool m_Interactable = true;
		[SerializeField] bool m_BlocksRaycasts = true;

		CanvasGroup() {
		}

		// Kept within 0..1.
		public float alpha {
			get { return m_Alpha; }
			set { m_Alpha = Mathf.Clamp01(value); }
		}

		public bool interactable {
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public bool blocksRaycasts {
			get { return m_BlocksRaycasts; }
			set { m_BlocksRaycasts = value; }
		}

		// Whether the enabled CanvasGroups on go and above it let its Selectables be used (all interactable).
		internal static bool AllowsInteraction(GameObject go) {
			for (Transform t = go != null ? go.transform : null; t != null; t = t.parent) {
				foreach (CanvasGroup g in t.GetComponents<CanvasGroup>()) {
					if (g.enabled && !g.m_Interactable) {
						return false;
					}
				}
			}
			return true;
		}
	}
}

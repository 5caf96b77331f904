// Engine stand-in (not Unity): Image, a UI sprite with its colour and fill amount kept as data.
namespace UnityEngine.UI {
	public class Image : MaskableGraphic {
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;

		protected Image() {
		}

		public Sprite sprite {
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		// Clamped to 0..1, as in Unity.
		public float fillAmount {
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}
}

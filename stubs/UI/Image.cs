// Engine stand-in (not Unity): Image, a UI sprite with its colour and fill amount kept as data.
namespace UnityEngine.UI {
	public class Image : MaskableGraphic {
		[SerializeField] Sprite m_Sprite;

		protected Image() {
		}

		public Sprite sprite {
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}
	}
}

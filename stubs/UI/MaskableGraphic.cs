// Engine stand-in (not Unity): MaskableGraphic, the base of Image and Text (no masking is drawn).
namespace UnityEngine.UI {
	public abstract class MaskableGraphic : Graphic {
		[SerializeField] bool m_Maskable = true;

		protected MaskableGraphic() {
		}

		public bool maskable {
			get { return m_Maskable; }
			set { m_Maskable = value; }
		}
	}
}

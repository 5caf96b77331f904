// Engine stand-in (not Unity): MaskableGraphic, the base of Image and Text (no masking is drawn).
namespace UnityEngine.UI {
	public abstract class MaskableGraphic : Graphic {
		protected MaskableGraphic() {
		}
	}
}

// Engine stand-in (not Unity): Text, a UI label whose string and colour are kept as data (nothing is drawn).
namespace UnityEngine.UI {
	public class Text : MaskableGraphic {
		[TextArea(3, 10)] [SerializeField] protected string m_Text = "";

		protected Text() {
		}

		// Never null: setting null or "" stores "".
		public virtual string text {
			get { return m_Text; }
			set { m_Text = string.IsNullOrEmpty(value) ? "" : value; }
		}
	}
}

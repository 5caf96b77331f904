// Engine stand-in (not Unity): ColorBlock, the tint colours of a Selectable's states (data only).
using System;

namespace UnityEngine.UI {
	[Serializable]
	public struct ColorBlock {
		[SerializeField] Color m_NormalColor;
		[SerializeField] Color m_HighlightedColor;
		[SerializeField] Color m_PressedColor;
		[SerializeField] Color m_DisabledColor;
		[SerializeField] float m_ColorMultiplier;
		[SerializeField] float m_FadeDuration;

		public Color normalColor {
			get { return m_NormalColor; }
			set { m_NormalColor = value; }
		}

		public Color highlightedColor {
			get { return m_HighlightedColor; }
			set { m_HighlightedColor = value; }
		}

		// The colours of a freshly added Selectable.
		public static ColorBlock defaultColorBlock {
			get {
				ColorBlock c = new ColorBlock();
				c.m_NormalColor = new Color(1f, 1f, 1f, 1f);
				c.m_HighlightedColor = new Color(245f / 255f, 245f / 255f, 245f / 255f, 1f);
				c.m_PressedColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 1f);
				c.m_DisabledColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 128f / 255f);
				c.m_ColorMultiplier = 1f;
				c.m_FadeDuration = 0.1f;
				return c;
			}
		}
	}
}

// Engine stand-in (not Unity): ColorBlock, the tint colours of a Selectable's states (data only).
using System;

namespace UnityEngine.UI {
	[Serializable]
	public struct ColorBlock {
		[SerializeField] Color m_NormalColor;
		[SerializeField] Color m_HighlightedColor;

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
				return c;
			}
		}
	}
}

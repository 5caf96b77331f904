// Engine stand-in (not Unity): HorizontalOrVerticalLayoutGroup, which lines its children up along one axis,
// from the top left corner, with spacing between them; a child takes its LayoutElement's size, else keeps its own.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup {
		[SerializeField] protected float m_Spacing = 0f;

		protected HorizontalOrVerticalLayoutGroup() {
		}

		public float spacing {
			get { return m_Spacing; }
			set { m_Spacing = value; }
		}

		protected override void AddToSignature(ref HashCode hash) {
			hash.Add(m_Spacing);
			ContentSizeFitter fitter = GetComponent<ContentSizeFitter>();
			if (fitter != null && fitter.enabled) {
				hash.Add((int)fitter.horizontalFit);
				hash.Add((int)fitter.verticalFit);
			}
		}

		// axis 0 lays out left to right, axis 1 top to bottom.
		protected void SetChildrenAlongAxis(List<RectTransform> children, int axis) {
			RectTransform rt = rectTransform;
			float along = 0f;
			float across = 0f;
			for (int i = 0; i < children.Count; i++) {
				along += ChildSize(children[i], axis) + (i > 0 ? m_Spacing : 0f);
				across = Math.Max(across, ChildSize(children[i], 1 - axis));
			}

			// A ContentSizeFitter on the same object sizes it to hold the children.
			ContentSizeFitter fitter = GetComponent<ContentSizeFitter>();
			if (fitter != null && fitter.enabled) {
				Vector2 size = rt.sizeDelta;
				float width = axis == 0 ? along : across;
				float height = axis == 0 ? across : along;
				if (fitter.horizontalFit != ContentSizeFitter.FitMode.Unconstrained) {
					size.x = width;
				}
				if (fitter.verticalFit != ContentSizeFitter.FitMode.Unconstrained) {
					size.y = height;
				}
				rt.sizeDelta = size;
			}

			Rect r = rt.rect;
			float pos = 0f;
			foreach (RectTransform child in children) {
				float w = ChildSize(child, 0);
				float h = ChildSize(child, 1);
				float x;
				float y;
				if (axis == 0) {
					x = r.xMin + pos + w * child.pivot.x;
					y = r.yMax - h * (1f - child.pivot.y);
					pos += w + m_Spacing;
				} else {
					x = r.xMin + w * child.pivot.x;
					y = r.yMax - pos - h * (1f - child.pivot.y);
					pos += h + m_Spacing;
				}
				child.sizeDelta = new Vector2(w, h);
				child.anchoredPosition = new Vector2(x, y);
			}
		}
	}
}

// Engine stand-in (not Unity): LayoutGroup, which places its active children once per frame after LateUpdate
// scripts would in Unity, and only when something it depends on changed (a child added, shown, hidden or resized).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour {
		// What the last layout was computed from; a different value means the layout is dirty.
		int m_LastSignature;
		bool m_HasLayout;

		protected LayoutGroup() {
		}

		public RectTransform rectTransform {
			get { return transform as RectTransform; }
		}

		// The children that take part: active, with a RectTransform, not marked ignoreLayout.
		protected List<RectTransform> rectChildren {
			get {
				List<RectTransform> list = new List<RectTransform>();
				Transform t = transform;
				for (int i = 0; i < t.childCount; i++) {
					RectTransform child = t.GetChild(i) as RectTransform;
					if (child == null || !child.gameObject.activeInHierarchy) {
						continue;
					}
					LayoutElement le = child.GetComponent<LayoutElement>();
					if (le != null && le.enabled && le.ignoreLayout) {
						continue;
					}
					list.Add(child);
				}
				return list;
			}
		}

		// The size a child takes on an axis (0 = x, 1 = y): its LayoutElement's min or preferred size, else its own.
		protected static float ChildSize(RectTransform child, int axis) {
			LayoutElement le = child.GetComponent<LayoutElement>();
			if (le != null && le.enabled) {
				float min = axis == 0 ? le.minWidth : le.minHeight;
				float preferred = axis == 0 ? le.preferredWidth : le.preferredHeight;
				if (min >= 0f || preferred >= 0f) {
					return Math.Max(min, preferred);
				}
			}
			return axis == 0 ? child.sizeDelta.x : child.sizeDelta.y;
		}

		protected abstract void SetLayout(List<RectTransform> children);

		// Everything the layout is computed from; subclasses add their own settings.
		protected virtual void AddToSignature(ref HashCode hash) {
		}

		int Signature(List<RectTransform> children) {
			HashCode hash = new HashCode();
			RectTransform rt = rectTransform;
			hash.Add(rt.sizeDelta.x);
			hash.Add(rt.sizeDelta.y);
			hash.Add(rt.pivot.x);
			hash.Add(rt.pivot.y);
			AddToSignature(ref hash);
			foreach (RectTransform child in children) {
				hash.Add(child.GetInstanceID());
				hash.Add(ChildSize(child, 0));
				hash.Add(ChildSize(child, 1));
				hash.Add(child.pivot.x);
				hash.Add(child.pivot.y);
			}
			return hash.ToHashCode();
		}

		// Lays out now if anything changed since the last layout.
		internal void UpdateLayout() {
			if (rectTransform == null) {
				return;
			}
			List<RectTransform> children = rectChildren;
			int signature = Signature(children);
			if (m_HasLayout && signature == m_LastSignature) {
				return;
			}
			SetLayout(children);
			m_LastSignature = Signature(children);
			m_HasLayout = true;
		}

		void OnEnable() {
			m_HasLayout = false;
		}

		// Unity lays out just before drawing, after every LateUpdate; this is the nearest frame step.
		void LateUpdate() {
			UpdateLayout();
		}
	}
}

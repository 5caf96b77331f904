// Engine stand-in (not Unity): a UI transform kept as plain data (no layout pass).
namespace UnityEngine {
	public sealed class RectTransform : Transform {
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100f, 100f);

		RectTransform() {
		}

		public Vector2 anchoredPosition {
			get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
			set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
		}

		public Vector3 anchoredPosition3D {
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		/// <summary>
		/// Only sizeDelta and pivot; Unity's rect also depends on anchors unless they meet at one
		/// point.
		/// </summary>
		public Rect rect {
			get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
		}

		public void GetWorldCorners(Vector3[] fourCornersArray) {
			Rect r = rect;
			fourCornersArray[0] = TransformPoint(new Vector3(r.x, r.y, 0f));
			fourCornersArray[1] = TransformPoint(new Vector3(r.x, r.y + r.height, 0f));
			fourCornersArray[2] = TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0f));
			fourCornersArray[3] = TransformPoint(new Vector3(r.x + r.width, r.y, 0f));
		}
	}
}

// Engine stand-in (not Unity): EventTrigger, the calls wired in the inspector for the press and drag events its object receives.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems {
	/// <summary>
	/// Unity defines more trigger types; this stub keeps only these four, with Unity's numeric
	/// values, and its EventTrigger handles no other events.
	/// </summary>
	public enum EventTriggerType {
		PointerDown = 2,
		PointerUp = 3,
		BeginDrag = 13,
		EndDrag = 14
	}

	public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IEndDragHandler {
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData> {
		}

		[Serializable]
		public class Entry {
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent();
		}

		[SerializeField] List<Entry> m_Delegates = new List<Entry>();

		public List<Entry> triggers {
			get { return m_Delegates; }
			set { m_Delegates = value; }
		}

		void Execute(EventTriggerType id, BaseEventData eventData) {
			foreach (Entry entry in m_Delegates.ToArray()) {
				if (entry.eventID == id) {
					entry.callback.Invoke(eventData);
				}
			}
		}

		public virtual void OnPointerDown(PointerEventData eventData) {
			Execute(EventTriggerType.PointerDown, eventData);
		}

		public virtual void OnPointerUp(PointerEventData eventData) {
			Execute(EventTriggerType.PointerUp, eventData);
		}

		public virtual void OnBeginDrag(PointerEventData eventData) {
			Execute(EventTriggerType.BeginDrag, eventData);
		}

		public virtual void OnEndDrag(PointerEventData eventData) {
			Execute(EventTriggerType.EndDrag, eventData);
		}
	}
}

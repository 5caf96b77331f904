 
/*
 * Unity UI component that requires a vertical layout group, content size fitter and toggle group
 * on its object. It stores a transition mode, instant or tween, and a duration defaulting to 0.3
 * seconds, both exposed through properties.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
 
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions
{
    [RequireComponent(typeof(VerticalLayoutGroup), typeof(ContentSizeFitter), typeof(ToggleGroup))]
    [AddComponentMenu("UI/Extensions/Accordion/Accordion Group")]

        public class Accordion : MonoBehaviour
        {
            [SerializeField] private Transition m_Transition;
            [SerializeField] private float m_TransitionDuration = 0.3f;
            public Transition transition { get { return m_Transition; } set { m_Transition = value; } }
            public float transitionDuration { get { return m_TransitionDuration; } set { m_TransitionDuration = value; } }

            public enum Transition
            {
                Instant,
                Tween
            }
        }
}

// Engine stand-in (not Unity): UIBehaviour, the base of the UI components.
namespace UnityEngine.EventSystems {
	public abstract class UIBehaviour : MonoBehaviour {
		protected UIBehaviour() {
		}

		public virtual bool IsActive() {
			return isActiveAndEnabled;
		}
	}
}

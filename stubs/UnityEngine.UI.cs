// Stand-ins for Unity's UI (UnityEngine.UI), its event system (UnityEngine.EventSystems) and the
// namespace UnityEngine.SceneManagement, which two scripts name but whose members none calls.
namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text = "";
	}

	public class Button : MonoBehaviour {
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
		public static EventSystem current;

		void Awake() {
			current = this;
		}
		/// <summary>No UI raycasts here: UI buttons are reached by the example's click, so no touch lands on one.</summary>
		public bool IsPointerOverGameObject(int pointerId) {
			return false;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
	}
}

// Stand-in for the Unity engine's UI and event system (not on these machines): the text, toggle and
// pointer query that the scripts in src/ use.
namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text;
	}

	public class Toggle : MonoBehaviour {
		public bool isOn;
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
		public static EventSystem current { get; set; }
		void Awake() => current = this;
		public bool IsPointerOverGameObject() => Host.pointerOverUI;
	}
}

// Engine stand-in: UnityEngine.EventSystems (UIBehaviour, EventSystem).
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }

	public class EventSystem : UIBehaviour
	{
		static EventSystem s_Current;

		// Scenes normally hold one; if none is enabled, one is created so callers never see null.
		public static EventSystem current
		{
			get
			{
				if (s_Current == null) s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
				return s_Current;
			}
			set { s_Current = value; }
		}

		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

		void OnEnable() { s_Current = this; }
		void OnDisable() { if (ReferenceEquals(s_Current, this)) s_Current = null; }
	}
}

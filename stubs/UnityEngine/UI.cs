// Stand-in for the Unity engine's UI, events, analytics and social platform namespaces: the
// button's click event, the text component, and the analytics event (logged, as there is no
// analytics service here).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		UnityAction listeners;

		public void AddListener(UnityAction call) { listeners += call; }
		public void Invoke() { if (listeners != null) listeners(); }
	}
}

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}

	public class Text : MonoBehaviour
	{
		public string text;
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, object> pair in eventData) parts.Add(pair.Key + "=" + pair.Value);
			Debug.Log("[analytics] " + customEventName + " " + string.Join(", ", parts));
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	// The namespace is imported by a script and nothing of it is used.
	public interface ISocialPlatform { }
}

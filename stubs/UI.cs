// Stand-in for Unity's UnityEngine.UI, UnityEngine.EventSystems and UnityEngine.SceneManagement:
// only the members the game's scripts call.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();

		/// <summary>The button last pressed; the host sets it before it calls the button's method.</summary>
		public GameObject currentSelectedGameObject;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.RequestScene(sceneName);
		}
	}
}

// Stand-in for the Unity engine (not served by any registry): time, input held by the host, the
// screen, log lines, quitting, scene loading, analytics log lines and the UI components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }

		public static float fixedDeltaTime { get { return 0.02f; } }

		public static float time { get; internal set; }

		public static float timeSinceLevelLoad { get { return time - Engine.LevelLoadTime; } }
	}

	public enum KeyCode
	{
		LeftArrow, RightArrow, Escape
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		static bool mouseHeld;
		static int mousePressFrame;

		public static Vector3 mousePosition { get; private set; }

		/// <summary>Host call: keep the key down until Release.</summary>
		public static void Hold (KeyCode key)
		{
			keys.Add (key);
		}

		/// <summary>Host call: keep the mouse button down at a screen point until Release.</summary>
		public static void HoldMouse (float x, float y)
		{
			if (!mouseHeld) {
				mousePressFrame = Engine.FrameCount + 1;
			}
			mouseHeld = true;
			mousePosition = new Vector3 (x, y);
		}

		/// <summary>Host call: let every key and the mouse button go.</summary>
		public static void Release ()
		{
			keys.Clear ();
			mouseHeld = false;
		}

		public static bool GetKey (KeyCode key)
		{
			return keys.Contains (key);
		}

		public static bool GetMouseButton (int button)
		{
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonDown (int button)
		{
			return GetMouseButton (button) && mousePressFrame == Engine.FrameCount;
		}
	}

	public static class Screen
	{
		public static int width { get { return 800; } }

		public static int height { get { return 600; } }

		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine ("Log: " + message);
		}

		public static void LogWarning (object message)
		{
			Console.WriteLine ("Warning: " + message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("Error: " + message);
		}
	}

	public static class Application
	{
		/// <summary>Host setting: set by Quit, the host then stops.</summary>
		public static bool QuitRequested { get; set; }

		public static void Quit ()
		{
			Debug.Log ("Application.Quit");
			QuitRequested = true;
		}
	}

	public class AsyncOperation
	{
		internal string scene;

		public float progress { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>Switches at the start of the next frame, instead of a load that is still under way.</summary>
		public static void LoadScene (string sceneName)
		{
			Engine.Loading = null;
			Engine.PendingScene = sceneName;
		}

		/// <summary>Progress rises over a few frames to 0.9, then the scene switches.</summary>
		public static AsyncOperation LoadSceneAsync (string sceneName)
		{
			return Engine.Loading = new AsyncOperation { scene = sceneName };
		}

		public static Scene GetActiveScene ()
		{
			return new Scene { name = Engine.ActiveScene };
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		/// <summary>The events sent, for the host to show.</summary>
		public static readonly List<string> Sent = new List<string> ();

		public static void CustomEvent (string customEventName, IDictionary<string, object> eventData)
		{
			string line = customEventName + " " + string.Join (", ", eventData.Select (p => p.Key + "=" + p.Value));
			Sent.Add (line);
			Console.WriteLine ("Analytics: " + line);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;

		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp (value, 0, 1); } }
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class GridLayoutGroup : Behaviour
	{
		public int constraintCount;
	}
}

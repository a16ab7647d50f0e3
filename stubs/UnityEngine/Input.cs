// Stand-in for the Unity engine: keys, mouse and touches. Nobody presses anything unless the host sets it.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		// the frame each held key went down in: the frame after the host pressed it
		static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>();
		static readonly bool[] buttons = new bool[3];

		public static Vector3 mousePosition { get; set; }

		public static int touchCount
		{
			get { return 0; }
		}

		public static bool anyKey
		{
			get { return held.Count > 0; }
		}

		/// <summary>Lets a host or test hold a key down.</summary>
		public static void SetKey(KeyCode key, bool down)
		{
			if (down && held.Add(key))
				downFrame[key] = Time.frameCount + 1;
			else if (down == false)
				held.Remove(key);
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			int frame;
			return held.Contains(key) && downFrame.TryGetValue(key, out frame) && frame == Time.frameCount;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return false;
		}

		public static bool GetMouseButton(int button)
		{
			return button >= 0 && button < buttons.Length && buttons[button];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return false;
		}

		public static float GetAxis(string axisName)
		{
			return 0f;
		}
	}
}

// Stand-in for Unity's engine API: Input (mouse and keys, set by the host, edges per frame).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static float hostX, hostY;
		static bool hostHeld, held, down, up;
		static Vector3 position;
		static Vector2 delta;
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();

		// Host side: the mouse in screen pixels (origin bottom-left) and whether the button is held.
		public static void SetMouse(float x, float y, bool held) { hostX = x; hostY = y; hostHeld = held; }
		// Host side: the key is down and held for the next frame only.
		public static void PressKey(KeyCode key) { pressed.Add(key); }

		internal static void BeginFrame()
		{
			delta = new Vector2(hostX - position.x, hostY - position.y);
			position = new Vector3(hostX, hostY, 0f);
			down = hostHeld && !held;
			up = !hostHeld && held;
			held = hostHeld;
			keys.Clear();
			keys.UnionWith(pressed);
			pressed.Clear();
		}

		public static Vector3 mousePosition { get { return position; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse Y") return delta.y * 0.1f;
			return 0f;
		}
	}
}

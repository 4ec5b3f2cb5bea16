// Stand-in for Unity's input (UnityEngine), not Unity itself: one pointer and one key that the host
// feeds between frames. On a phone the pointer is a touch, and the mouse follows it as in Unity.
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Vector3 pointer;
		static bool held, down, up, moved;
		static KeyCode? key;

		public static Vector3 mousePosition { get { return pointer; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }

		public static bool GetMouseButton (int button)
		{
			return held;
		}

		public static bool GetMouseButtonDown (int button)
		{
			return down;
		}

		public static bool GetMouseButtonUp (int button)
		{
			return up;
		}

		public static bool GetKeyDown (KeyCode code)
		{
			return key == code;
		}

		public static int touchCount {
			get { return Application.platform == RuntimePlatform.Android && (held || up) ? 1 : 0; }
		}

		public static Touch GetTouch (int index)
		{
			return new Touch { position = pointer, phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : moved ? TouchPhase.Moved : TouchPhase.Stationary };
		}

		// What the host feeds; it holds for the next frame, and a press until it is released.
		public static void Press (Vector3 at)
		{
			pointer = at;
			held = down = true;
		}

		public static void Move (Vector3 to)
		{
			pointer = to;
			moved = true;
		}

		public static void Release ()
		{
			held = false;
			up = true;
		}

		public static void PressKey (KeyCode code)
		{
			key = code;
		}

		internal static void NextFrame ()
		{
			down = up = moved = false;
			key = null;
		}
	}
}

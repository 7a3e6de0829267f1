// Stand-in for the game engine's Input: the host queues what a player does (keys, taps, swipes) and
// each frame takes the next queued state, as the device's touch screen and keys would give it.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Ended = 3 }

	public struct Touch
	{
		public int fingerId { get; set; }

		public Vector2 position { get; set; }

		public int tapCount { get; set; }

		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		// One frame of input.
		public class Frame
		{
			public readonly List<KeyCode> Keys = new List<KeyCode>();
			public readonly List<Touch> Touches = new List<Touch>();
			public bool MouseDown;
			public bool MouseUp;
			public Vector3 Mouse;
		}

		static readonly Queue<Frame> s_Queue = new Queue<Frame>();

		static Frame s_Current = new Frame();

		static Vector3 s_Mouse;

		public static void Enqueue(Frame frame)
		{
			s_Queue.Enqueue(frame);
		}

		// A key pressed and released in the next frame.
		public static void QueueKey(KeyCode key)
		{
			Frame f = new Frame { Mouse = s_Mouse };
			f.Keys.Add(key);
			Enqueue(f);
		}

		// A finger put down at from, moved to to over the given frames, and lifted there.
		public static void QueueDrag(Vector2 from, Vector2 to, int frames)
		{
			for (int i = 0; i <= frames; i++)
			{
				Vector2 p = Vector2.Lerp(from, to, (float)i / frames);
				TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames ? TouchPhase.Ended : TouchPhase.Moved;
				Frame f = new Frame { Mouse = p, MouseDown = i == 0, MouseUp = i == frames };
				f.Touches.Add(new Touch { fingerId = 0, position = p, tapCount = 1, phase = phase });
				Enqueue(f);
			}
		}

		// A tap at a point of the screen: down in one frame, up in the next.
		public static void QueueTap(Vector2 at)
		{
			QueueDrag(at, at, 1);
		}

		internal static void BeginFrame()
		{
			s_Current = s_Queue.Count > 0 ? s_Queue.Dequeue() : new Frame { Mouse = s_Mouse };
			s_Mouse = s_Current.Mouse;
		}

		internal static void Reset()
		{
			s_Queue.Clear();
			s_Current = new Frame();
		}

		public static Vector3 mousePosition { get { return s_Mouse; } }

		public static int touchCount { get { return s_Current.Touches.Count; } }

		public static Touch GetTouch(int index) { return s_Current.Touches[index]; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Current.MouseDown; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Current.MouseUp; }

		public static bool GetKeyDown(KeyCode key) { return s_Current.Keys.Contains(key); }

		public static bool GetKeyUp(KeyCode key) { return s_Current.Keys.Contains(key); }

		public static bool GetKey(KeyCode key) { return s_Current.Keys.Contains(key); }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}
}

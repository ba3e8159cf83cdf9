// Stand-in of the Unity engine: keys, mouse, touches, screen size and frame time, all set by the
// host before each frame (PlayerLoop.RunFrame).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		A, B, C, D, F, L, M, R, S, U, X, Y, Z,
		Alpha1, Alpha2, Alpha3, Alpha4, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6,
		UpArrow, DownArrow, RightArrow, LeftArrow, Minus, Equals, Escape
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static bool mouseHeld;
		internal static bool mouseDown;
		static Touch[] touches = new Touch[0];

		/// <summary>Pixels, origin bottom-left.</summary>
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>Host: holds or releases a key from the next frame on.</summary>
		public static void SetKey(KeyCode key, bool isHeld)
		{
			if (isHeld && held.Add(key)) down.Add(key);
			if (!isHeld) held.Remove(key);
		}

		/// <summary>Host: the left button's state and the pointer for the next frame.</summary>
		public static void SetMouse(Vector3 position, bool isHeld)
		{
			mousePosition = position;
			mouseDown |= isHeld && !mouseHeld;
			mouseHeld = isHeld;
		}

		/// <summary>Host: the fingers on the screen for the next frame.</summary>
		public static void SetTouches(params Vector2[] positions)
		{
			touches = System.Array.ConvertAll(positions, p => new Touch { position = p });
		}

		internal static void EndFrame()
		{
			down.Clear();
			mouseDown = false;
		}

		internal static void Clear()
		{
			held.Clear();
			down.Clear();
			mouseHeld = mouseDown = false;
			touches = new Touch[0];
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
	}

	public static class Time
	{
		public static float deltaTime = 1f / 60f;
	}
}

// Stand-in of the Unity engine: immediate-mode GUI buttons. Rects are pixels with origin top-left.
// The controls drawn in a frame are kept for the host to print.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		internal bool Contains(float px, float py) { return px >= x && px < x + width && py >= y && py < y + height; }
	}

	/// <summary>A control drawn in the last frame: its text or texture name, rect and enabled flag.</summary>
	public struct GUIControl
	{
		public string text;
		public Rect rect;
		public bool enabled;
	}

	public static class GUI
	{
		public static bool enabled = true;
		public static GUISkin skin = new GUISkin("default");

		/// <summary>Host: the controls drawn in the last frame.</summary>
		public static List<GUIControl> controls = new List<GUIControl>();

		static bool Draw(Rect rect, string text, bool pressed)
		{
			controls.Add(new GUIControl { text = text, rect = rect, enabled = enabled });
			Vector3 m = Input.mousePosition;
			return enabled && pressed && rect.Contains(m.x, Screen.height - m.y);
		}

		/// <summary>True on the frame the left button goes down inside it.</summary>
		public static bool Button(Rect rect, string text) { return Draw(rect, text, Input.mouseDown); }
		public static bool Button(Rect rect, Texture image) { return Draw(rect, image.name, Input.mouseDown); }

		/// <summary>True on each frame the left button is held inside it.</summary>
		public static bool RepeatButton(Rect rect, Texture image) { return Draw(rect, image.name, Input.GetMouseButton(0)); }
	}
}

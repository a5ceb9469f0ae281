// Stand-in for Unity's Input, GUI, Gizmos and Handheld: Input returns what the host set; GUI and
// Gizmos draw nothing; Handheld counts vibrations.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27, Space = 32, Return = 13, Menu = 319, A = 97, D = 100, S = 115, W = 119, LeftArrow = 276, RightArrow = 275, UpArrow = 273, DownArrow = 274 }

	public static class Input
	{
		/// <summary>Keys the host holds down this frame, and those it pressed on this frame.</summary>
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly bool[] mouseButtons = new bool[3];
		public static readonly bool[] mouseButtonsDown = new bool[3];
		public static readonly bool[] mouseButtonsUp = new bool[3];
		public static Vector3 acceleration;
		public static Vector3 mousePosition;
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return mouseButtons[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseButtonsDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseButtonsUp[button]; }

		internal static void EndFrame()
		{
			keysDown.Clear();
			for (int i = 0; i < 3; i++) mouseButtonsDown[i] = mouseButtonsUp[i] = false;
		}

		internal static void Reset()
		{
			keysDown.Clear();
			axes.Clear();
			acceleration = Vector3.zero;
			mousePosition = Vector3.zero;
			for (int i = 0; i < 3; i++) mouseButtons[i] = mouseButtonsDown[i] = mouseButtonsUp[i] = false;
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawRay(Ray r) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class Handheld
	{
		public static int vibrations;
		public static void Vibrate() { vibrations++; }
	}
}

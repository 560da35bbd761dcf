// A plain stand-in for the Unity engine's input, fed by the host: held axes and buttons, the mouse,
// gamepads, touches for the next frame, and a left click for the next frame's GUI.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
		static readonly List<Touch> touches = new List<Touch>();
		static string[] joystickNames = new string[0];
		internal static Vector2? click;

		// Pixels from the bottom left of the screen.
		public static Vector3 mousePosition { get; set; }

		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
		public static bool GetButton(string name) { return buttons.TryGetValue(name, out bool v) && v; }
		public static string[] GetJoystickNames() { return joystickNames; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetButton(string name, bool held) { buttons[name] = held; }
		public static void SetJoystickNames(params string[] names) { joystickNames = names; }
		public static void AddTouch(Vector2 position, TouchPhase phase) { touches.Add(new Touch { position = position, phase = phase }); }
		// A left click in pixels from the top left, as the GUI counts them.
		public static void Click(Vector2 position) { click = position; }

		internal static void EndFrame()
		{
			touches.Clear();
			click = null;
		}

		internal static void Reset()
		{
			EndFrame();
			axes.Clear();
			buttons.Clear();
			joystickNames = new string[0];
			mousePosition = Vector3.zero;
		}
	}
}

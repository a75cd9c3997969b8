// Stand-in for UnityEngine (Unity 4), written for this project: Input, Touch, TouchPhase, KeyCode,
// Screen. The host sets input for one frame; it is cleared after the next Frame().
using System.Collections.Generic;

namespace UnityEngine {

public enum TouchPhase { Began, Moved, Ended }
public enum KeyCode { Escape = 27, Home = 278, Menu = 319 }

public struct Touch {
	public Touch(TouchPhase phase, Vector2 position, Vector2 deltaPosition) { this.phase = phase; this.position = position; this.deltaPosition = deltaPosition; }
	public TouchPhase phase { get; }
	public Vector2 position { get; }
	public Vector2 deltaPosition { get; }
}

public sealed class Input {
	static readonly List<Touch> touches = new List<Touch>();
	static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
	static bool mouseDown;
	static Vector3 mousePos;
	static Vector3? accel;

	public static int touchCount { get { return touches.Count; } }
	public static Vector3 acceleration { get { return accel ?? new Vector3(0, 0, -1); } }
	public static Vector3 mousePosition { get { return mousePos; } }
	public static Touch GetTouch(int index) { return touches[index]; }
	public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	/// <summary>
	/// Only button 0 can read as pressed here; Unity also reports other buttons.
	/// </summary>
	public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

	// host side
	public static void SetMouseDown(Vector3 screenPos) { mouseDown = true; mousePos = screenPos; }
	public static void SetTouches(params Touch[] touches) { Input.touches.Clear(); Input.touches.AddRange(touches); }
	public static void SetKeyDown(KeyCode key) { keys.Add(key); }
	public static void SetAcceleration(Vector3 a) { accel = a; }
	internal static void Clear(bool all = true) {
		touches.Clear(); keys.Clear(); mouseDown = false; accel = null;
		if (all) mousePos = Vector3.zero;
	}
}

public sealed class Screen {
	/// <summary>
	/// Fixed at 480 by 800 here; Unity gives the real screen width and height.
	/// </summary>
	public static int width { get { return 480; } }
	public static int height { get { return 800; } }
}
}

// Engine stand-in (not Unity): input as set by the host for the next frame(s).
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		/// <summary>
		/// Only three buttons are stored, so an index outside 0 to 2 throws
		/// IndexOutOfRangeException here, where Unity also accepts the extra mouse buttons.
		/// </summary>
		static readonly bool[] mouseHeld = new bool[3];
		static readonly bool[] mouseDown = new bool[3];
		static readonly bool[] mouseUp = new bool[3];
		internal static List<Touch> touchList = new List<Touch>();

		public static Vector3 mousePosition { get; internal set; }
		public static bool multiTouchEnabled { get; set; } = true;

		public static Touch[] touches {
			get { return touchList.ToArray(); }
		}

		public static int touchCount {
			get { return touchList.Count; }
		}

		public static Touch GetTouch(int index) {
			return touchList[index];
		}

		public static bool GetKey(KeyCode key) {
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key) {
			return up.Contains(key);
		}

		public static bool GetMouseButton(int button) {
			return mouseHeld[button];
		}

		public static bool GetMouseButtonDown(int button) {
			return mouseDown[button];
		}

		public static bool GetMouseButtonUp(int button) {
			return mouseUp[button];
		}

		public static float GetAxis(string axisName) {
			// The host has no axis device (no joystick, no scroll wheel): every axis rests at 0.
			return 0f;
		}

		internal static void SetKey(KeyCode key, bool pressed) {
			if (pressed && held.Add(key)) {
				down.Add(key);
			} else if (!pressed && held.Remove(key)) {
				up.Add(key);
			}
		}

		internal static void SetMouse(int button, bool pressed, Vector3 position) {
			mousePosition = position;
			if (pressed && !mouseHeld[button]) {
				mouseDown[button] = true;
			} else if (!pressed && mouseHeld[button]) {
				mouseUp[button] = true;
			}
			mouseHeld[button] = pressed;
		}

		internal static void EndFrame() {
			down.Clear();
			up.Clear();
			for (int i = 0; i < 3; i++) {
				mouseDown[i] = mouseUp[i] = false;
			}
		}

		internal static void Reset() {
			EndFrame();
			held.Clear();
			touchList.Clear();
			for (int i = 0; i < 3; i++) {
				mouseHeld[i] = false;
			}
			mousePosition = Vector3.zero;
		}
	}
}

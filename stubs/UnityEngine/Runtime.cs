// Stand-in for the Unity 4 engine (UnityEngine): time, screen, application, saved settings, the log and
// the input devices. The device state is set through the members marked stand-in only.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static ScreenOrientation orientation;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		// The scene that LoadLevel asked for; the host ends the scene after the frame and builds this one.
		public static string loadedLevelName;
		// Stand-in only: set once the game asks to quit.
		public static bool quitRequested;

		public static void LoadLevel(string name) {
			loadedLevelName = name;
		}

		public static void Quit() {
			quitRequested = true;
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) {
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static string GetString(string key, string defaultValue = "") {
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}

		public static void DeleteAll() {
			values.Clear();
		}
	}

	// The log goes to standard error, so that standard output shows what the screens show.
	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}

		public static void DrawRay(Vector3 start, Vector3 direction) {
		}
	}

	public enum KeyCode { None, Return, Space, LeftShift }

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	// Down and up are true in the first frame after the held state changed.
	public static class Input {
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static List<KeyCode> held = new List<KeyCode>(), wasHeld = new List<KeyCode>();
		static bool[] buttons = new bool[3], wasButtons = new bool[3];
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];

		public static int touchCount {
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		public static float GetAxis(string axisName) {
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		public static bool GetKey(KeyCode key) {
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key) {
			return held.Contains(key) && !wasHeld.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key) {
			return !held.Contains(key) && wasHeld.Contains(key);
		}

		public static bool GetMouseButton(int button) {
			return buttons[button];
		}

		public static bool GetMouseButtonDown(int button) {
			return buttons[button] && !wasButtons[button];
		}

		// Stand-in only: the device, set by the host or a test.
		public static void SetAxis(string axisName, float value) {
			axes[axisName] = value;
		}

		public static void SetKey(KeyCode key, bool down) {
			held.Remove(key);
			if (down) {
				held.Add(key);
			}
		}

		public static void SetMouseButton(int button, bool down) {
			buttons[button] = down;
		}

		internal static void NextFrame() {
			wasHeld = new List<KeyCode>(held);
			wasButtons = (bool[])buttons.Clone();
		}
	}
}

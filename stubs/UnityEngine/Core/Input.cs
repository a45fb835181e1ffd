// Stand-in for UnityEngine.Input (Unity engine). Whoever plays the device's part (a test, the start) presses keys and
// mouse buttons and moves the pointer through the stand-in's own calls SetKey, SetMouseButton and SetMousePosition;
// a press reads as "down" in the first frame that follows it and a release as "up".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Tab, Return, Space, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Semicolon, LeftBracket, RightBracket,
		B, C, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, T, U, V, W, X, Z,
		Keypad1, Keypad2, Keypad3, Keypad4, Keypad5
	}

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>();
		static HashSet<string> heldLastFrame = new HashSet<string>();
		static HashSet<string> heldThisFrame = new HashSet<string>();
		static Vector3 pointer;

		public static void SetKey(KeyCode key, bool pressed)
		{
			Set(key.ToString(), pressed);
		}

		public static void SetMouseButton(int button, bool pressed)
		{
			Set("Mouse" + button, pressed);
		}

		public static void SetMousePosition(Vector3 position)
		{
			pointer = position;
		}

		static void Set(string name, bool pressed)
		{
			lock (held) {
				if (pressed)
					held.Add(name);
				else
					held.Remove(name);
			}
		}

		internal static void BeginFrame()
		{
			heldLastFrame = heldThisFrame;
			lock (held)
				heldThisFrame = new HashSet<string>(held);
		}

		internal static void ResetState()
		{
			lock (held)
				held.Clear();
			heldLastFrame = new HashSet<string>();
			heldThisFrame = new HashSet<string>();
			pointer = Vector3.zero;
		}

		public static Vector3 mousePosition
		{
			get { return pointer; }
		}

		public static bool GetKey(KeyCode key)
		{
			return heldThisFrame.Contains(key.ToString());
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Down(key.ToString());
		}

		public static bool GetKeyDown(string name)
		{
			KeyCode key;
			return Enum.TryParse(name, true, out key) && Down(key.ToString());
		}

		public static bool GetKeyUp(KeyCode key)
		{
			string name = key.ToString();
			return heldLastFrame.Contains(name) && !heldThisFrame.Contains(name);
		}

		public static bool GetMouseButton(int button)
		{
			return heldThisFrame.Contains("Mouse" + button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return Down("Mouse" + button);
		}

		public static float GetAxisRaw(string axisName)
		{
			return 0f;
		}

		static bool Down(string name)
		{
			return heldThisFrame.Contains(name) && !heldLastFrame.Contains(name);
		}
	}
}

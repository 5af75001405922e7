// Stand-in for the Unity engine (UnityEngine.Input, KeyCode, Touch, TouchPhase): input state the host sets between frames, with edges worked out at each frame's start. Not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
		public float pressure { get; set; }
		public float maximumPossiblePressure { get; set; }
	}

	public static class Input
	{
		// what the host set
		static bool s_HostPressed;
		static Vector2 s_HostPointer;
		static readonly HashSet<KeyCode> s_HostKeys = new HashSet<KeyCode>();
		static Vector3 s_Acceleration = new Vector3(0f, 0f, -1f);

		// this frame's state
		static bool s_Pressed, s_PrevPressed;
		static Vector2 s_Pointer, s_PrevPointer;
		static HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

		// ---- host API ----
		// Mouse button 0 and touch 0.
		public static void SetPointer(bool pressed, Vector2 screenPos)
		{
			s_HostPressed = pressed;
			s_HostPointer = screenPos;
		}

		public static void SetKey(KeyCode key, bool held)
		{
			if (held) s_HostKeys.Add(key);
			else s_HostKeys.Remove(key);
		}

		public static void SetAcceleration(Vector3 a)
		{
			s_Acceleration = a;
		}

		internal static void BeginFrame()
		{
			s_PrevPressed = s_Pressed;
			s_PrevPointer = s_Pointer;
			s_Pressed = s_HostPressed;
			s_Pointer = s_HostPointer;
			HashSet<KeyCode> held = new HashSet<KeyCode>(s_HostKeys);
			s_Down = new HashSet<KeyCode>();
			foreach (KeyCode k in held) if (!s_Held.Contains(k)) s_Down.Add(k);
			s_Held = held;
		}

		internal static void ResetState()
		{
			s_HostPressed = false;
			s_HostPointer = Vector2.zero;
			s_HostKeys.Clear();
			s_Acceleration = new Vector3(0f, 0f, -1f);
			s_Pressed = s_PrevPressed = false;
			s_Pointer = s_PrevPointer = Vector2.zero;
			s_Held = new HashSet<KeyCode>();
			s_Down = new HashSet<KeyCode>();
		}

		// ---- Unity API ----
		public static Vector3 mousePosition { get { return new Vector3(s_Pointer.x, s_Pointer.y, 0f); } }
		public static Vector3 acceleration { get { return s_Acceleration; } }

		/// <summary>
		/// The host pointer doubles as touch 0. It counts while pressed and on the one frame after
		/// release, when its phase is Ended. Unity counts only touch-screen contacts and reports no
		/// touches for mouse presses.
		/// </summary>
		public static int touchCount { get { return s_Pressed || s_PrevPressed ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touchCount) throw new ArgumentException("Index out of bounds.");
			return MakeTouch();
		}

		static Touch MakeTouch()
		{
			Touch t = new Touch();
			t.fingerId = 0;
			t.position = s_Pointer;
			t.rawPosition = s_Pointer;
			t.deltaPosition = s_Pressed && s_PrevPressed ? s_Pointer - s_PrevPointer : Vector2.zero;
			t.deltaTime = Time.unscaledDeltaTime;
			// tapCount is fixed at 1 and pressure at 1 out of 1. Unity reports the device's own
			// tap count and pressure.
			t.tapCount = 1;
			t.pressure = 1f;
			t.maximumPossiblePressure = 1f;
			if (s_Pressed && !s_PrevPressed) t.phase = TouchPhase.Began;
			else if (!s_Pressed) t.phase = TouchPhase.Ended;
			else if (s_Pointer != s_PrevPointer) t.phase = TouchPhase.Moved;
			else t.phase = TouchPhase.Stationary;
			return t;
		}

		/// <summary>
		/// Only button 0 can ever be pressed here, so buttons 1 and 2 always read false. Unity
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_Pressed; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Pressed && !s_PrevPressed; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !s_Pressed && s_PrevPressed; }

		public static bool GetKeyDown(KeyCode key)
		{
			if (key == KeyCode.Mouse0) return GetMouseButtonDown(0);
			return s_Down.Contains(key);
		}
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Clear = 12,
		Return = 13,
		Pause = 19,
		Escape = 27,
		Space = 32,
		Exclaim = 33,
		DoubleQuote = 34,
		Hash = 35,
		Dollar = 36,
		Percent = 37,
		Ampersand = 38,
		Quote = 39,
		LeftParen = 40,
		RightParen = 41,
		Asterisk = 42,
		Plus = 43,
		Comma = 44,
		Minus = 45,
		Period = 46,
		Slash = 47,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		Colon = 58,
		Semicolon = 59,
		Less = 60,
		Equals = 61,
		Greater = 62,
		Question = 63,
		At = 64,
		LeftBracket = 91,
		Backslash = 92,
		RightBracket = 93,
		Caret = 94,
		Underscore = 95,
		BackQuote = 96,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		K = 107,
		L = 108,
		M = 109,
		N = 110,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		X = 120,
		Y = 121,
		Z = 122,
		Delete = 127,
		Keypad0 = 256,
		Keypad1 = 257,
		Keypad2 = 258,
		Keypad3 = 259,
		Keypad4 = 260,
		Keypad5 = 261,
		Keypad6 = 262,
		Keypad7 = 263,
		Keypad8 = 264,
		Keypad9 = 265,
		KeypadPeriod = 266,
		KeypadDivide = 267,
		KeypadMultiply = 268,
		KeypadMinus = 269,
		KeypadPlus = 270,
		KeypadEnter = 271,
		KeypadEquals = 272,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Insert = 277,
		Home = 278,
		End = 279,
		PageUp = 280,
		PageDown = 281,
		F1 = 282,
		F2 = 283,
		F3 = 284,
		F4 = 285,
		F5 = 286,
		F6 = 287,
		F7 = 288,
		F8 = 289,
		F9 = 290,
		F10 = 291,
		F11 = 292,
		F12 = 293,
		F13 = 294,
		F14 = 295,
		F15 = 296,
		Numlock = 300,
		CapsLock = 301,
		ScrollLock = 302,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		RightCommand = 309,
		RightApple = 309,
		LeftCommand = 310,
		LeftApple = 310,
		LeftWindows = 311,
		RightWindows = 312,
		AltGr = 313,
		Help = 315,
		Print = 316,
		SysReq = 317,
		Break = 318,
		Menu = 319,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325,
		Mouse3 = 326,
		Mouse4 = 327,
		Mouse5 = 328,
		Mouse6 = 329,
		JoystickButton0 = 330,
		JoystickButton1 = 331,
		JoystickButton2 = 332,
		JoystickButton3 = 333,
		JoystickButton4 = 334,
		JoystickButton5 = 335,
		JoystickButton6 = 336,
		JoystickButton7 = 337,
		JoystickButton8 = 338,
		JoystickButton9 = 339
	}
}

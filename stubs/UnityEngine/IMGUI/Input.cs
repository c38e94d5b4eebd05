// Part of the stand-in for Unity's immediate-mode GUI and input: mouse, keys and touches as the host's queue sets them each frame.
using System;

namespace UnityEngine
{
	// Unity's numbering.
	public enum KeyCode { None = 0, Return = 13, Escape = 27, L = 108, T = 116 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		// This frame's state, set by Host: the mouse in GUI space (top-left origin).
		internal static Vector2 mouse;
		internal static bool mouseHeld, mouseDown, mouseUp;
		internal static KeyCode keyDown, keyUp;
		internal static Touch[] touches = new Touch[0];

		// Unity's: bottom-left origin, y up.
		public static Vector3 mousePosition { get { return new Vector3(mouse.x, Screen.height - mouse.y, 0f); } }

		// One finger at most: a tap the host queued (Host.Touch).
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touches.Length) throw new ArgumentException("Index out of bounds.");
			return touches[index];
		}

		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyDown; }
		public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && key == keyUp; }

		// Unity's default "Fire1" is the left mouse button (or left ctrl).
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && mouseDown; }

		// The host's mouse jumps to click points; it never moves in between, so every axis rests at 0.
		public static float GetAxis(string axisName) { return 0f; }
	}

	public enum TouchScreenKeyboardType { Default = 0 }

	// The phone's on-screen keyboard; Host.Type fills the open one and marks it done.
	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard open;

		public string text { get; set; }
		public bool done { get; private set; }
		bool isActive;

		public bool active
		{
			get { return isActive; }
			set
			{
				isActive = value;
				if (value) { open = this; done = false; }
				else if (open == this) open = null;
			}
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			TouchScreenKeyboard k = new TouchScreenKeyboard();
			k.text = text;
			k.active = true;
			return k;
		}

		internal static bool Type(string typed)
		{
			if (open == null) return false;
			open.text = typed;
			open.done = true;
			open.isActive = false;
			open = null;
			return true;
		}
	}
}

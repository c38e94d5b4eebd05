// Part of the stand-in for Unity's immediate-mode GUI and input: the host that runs frames, feeds queued input and records what is drawn.
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine
{
	public static class Host
	{
		public class Drawn
		{
			public string Kind;
			public string Text;
			public Rect Rect;
		}

		// One queued input event per frame, in order.
		class Input1 { public EventType Type; public Vector2 Point; public KeyCode Key; public bool Touch; }

		static readonly Queue<Input1> queue = new Queue<Input1>();
		static readonly Dictionary<int, string> typing = new Dictionary<int, string>(), typingNow = new Dictionary<int, string>();
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static long lastFrameTicks;

		// What the last Repaint pass drew; drawing is the list the current Repaint pass fills.
		public static List<Drawn> LastFrame = new List<Drawn>();
		internal static List<Drawn> drawing = new List<Drawn>();

		// A mouse-down at a screen point (top-left origin), then the next frame the mouse-up.
		public static void Click(float x, float y)
		{
			queue.Enqueue(new Input1 { Type = EventType.MouseDown, Point = new Vector2(x, y) });
			queue.Enqueue(new Input1 { Type = EventType.MouseUp, Point = new Vector2(x, y) });
		}

		// A tap on the touch screen at a screen point (top-left origin): a touch that begins, then
		// the next frame ends, there; as on a phone, the mouse follows the finger.
		public static void Touch(float x, float y)
		{
			queue.Enqueue(new Input1 { Type = EventType.MouseDown, Point = new Vector2(x, y), Touch = true });
			queue.Enqueue(new Input1 { Type = EventType.MouseUp, Point = new Vector2(x, y), Touch = true });
		}

		// Clicks the centre of the last frame's drawn control with that text (the topmost, drawn last).
		public static bool Click(string text)
		{
			for (int i = LastFrame.Count - 1; i >= 0; i--)
			{
				if (LastFrame[i].Text != text) continue;
				Vector2 c = LastFrame[i].Rect.center;
				Click(c.x, c.y);
				return true;
			}
			return false;
		}

		// A mouse-down at (x1,y1), then one frame each of `steps` held-button moves evenly to (x2,y2), then the mouse-up there.
		public static void Drag(float x1, float y1, float x2, float y2, int steps)
		{
			queue.Enqueue(new Input1 { Type = EventType.MouseDown, Point = new Vector2(x1, y1) });
			for (int i = 1; i <= steps; i++)
				queue.Enqueue(new Input1 { Type = EventType.MouseDrag, Point = new Vector2(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps) });
			queue.Enqueue(new Input1 { Type = EventType.MouseUp, Point = new Vector2(x2, y2) });
		}

		// Forgets queued input and what was drawn (a new run).
		internal static void Clear()
		{
			queue.Clear();
			typing.Clear();
			LastFrame = new List<Drawn>();
		}

		// The n-th text field drawn in the next frame (counted from 1) returns text; an open
		// on-screen keyboard takes it instead and reports done.
		public static void Type(int n, string text) { typing[n] = text; }

		// A key down, then the next frame the key up.
		public static void Key(KeyCode k)
		{
			queue.Enqueue(new Input1 { Type = EventType.KeyDown, Key = k });
			queue.Enqueue(new Input1 { Type = EventType.KeyUp, Key = k });
		}

		internal static string Typed(int n)
		{
			string text;
			if (!typingNow.TryGetValue(n, out text)) return null;
			typingNow.Remove(n);
			return text;
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++) Frame();
		}

		static void Frame()
		{
			// At most 60 frames a second.
			long wait = lastFrameTicks + Stopwatch.Frequency / 60 - clock.ElapsedTicks;
			if (wait > 0) Thread.Sleep((int)(wait * 1000 / Stopwatch.Frequency) + 1);
			lastFrameTicks = clock.ElapsedTicks;

			Input1 ev = queue.Count > 0 ? queue.Dequeue() : null;
			typingNow.Clear();
			foreach (KeyValuePair<int, string> t in typing)
				if (!TouchScreenKeyboard.Type(t.Value)) typingNow[t.Key] = t.Value;
			typing.Clear();

			Input.mouseDown = Input.mouseUp = false;
			Input.keyDown = Input.keyUp = KeyCode.None;
			Input.touches = ev != null && ev.Touch
				? new[] { new Touch { position = new Vector2(ev.Point.x, Screen.height - ev.Point.y), phase = ev.Type == EventType.MouseDown ? TouchPhase.Began : TouchPhase.Ended } }
				: new Touch[0];
			if (ev != null)
			{
				switch (ev.Type)
				{
					case EventType.MouseDown: Input.mouse = ev.Point; Input.mouseDown = Input.mouseHeld = true; break;
					case EventType.MouseDrag: Input.mouse = ev.Point; break;
					case EventType.MouseUp: Input.mouse = ev.Point; Input.mouseUp = true; Input.mouseHeld = false; break;
					case EventType.KeyDown: Input.keyDown = ev.Key; break;
					case EventType.KeyUp: Input.keyUp = ev.Key; break;
				}
			}

			PlayerLoop.Update();

			Pass(EventType.Layout, ev);
			if (ev != null) Pass(ev.Type, ev);
			drawing = new List<Drawn>();
			Pass(EventType.Repaint, ev);
			LastFrame = drawing;
		}

		static void Pass(EventType type, Input1 ev)
		{
			GUI.BeginPass();
			Event.current = new Event { type = type, screenPosition = Input.mouse, keyCode = ev != null && type == ev.Type ? ev.Key : KeyCode.None };
			PlayerLoop.OnGUI();
		}
	}
}

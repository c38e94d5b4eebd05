// Part of the stand-in for Unity's immediate-mode GUI and input: the controls; nothing is drawn, texts and rects are recorded for Host.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static bool enabled = true;
		public static Color color = new Color(1f, 1f, 1f, 1f);
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		static GUISkin s_Skin;
		public static GUISkin skin
		{
			get { return s_Skin ?? (s_Skin = new GUISkin()); }
			set { s_Skin = value; }
		}

		// Groups: offset of the current group and the clip area, both in GUI space before GUI.matrix.
		static float ox, oy, cx0, cy0, cx1, cy1;
		static readonly Stack<float[]> groups = new Stack<float[]>();
		static int fieldCount;

		// Called by Host before each OnGUI pass.
		internal static void BeginPass()
		{
			enabled = true;
			color = new Color(1f, 1f, 1f, 1f);
			matrix = Matrix4x4.identity;
			groups.Clear();
			ox = oy = 0f;
			cx0 = cy0 = float.NegativeInfinity;
			cx1 = cy1 = float.PositiveInfinity;
			fieldCount = 0;
		}

		internal static Vector2 ToLocal(Vector2 screen)
		{
			Vector3 p = matrix.inverse.MultiplyPoint3x4(new Vector3(screen.x, screen.y, 0f));
			return new Vector2(p.x - ox, p.y - oy);
		}

		internal static Vector3 ToAbsolute(Vector2 local) { return new Vector3(local.x + ox, local.y + oy, 0f); }

		// Whether this pass's mouse point falls inside r (current group space) and inside the clip area.
		static bool Hit(Rect r)
		{
			Vector2 p = ToLocal(Event.current.screenPosition);
			float ax = p.x + ox, ay = p.y + oy;
			return ax >= cx0 && ax < cx1 && ay >= cy0 && ay < cy1
				&& r.Contains(p);
		}

		static bool IsMouse(Event e) { return e != null && (e.type == EventType.MouseDown || e.type == EventType.MouseUp); }

		static void Record(string kind, string text, Rect r)
		{
			if (Event.current == null || Event.current.type != EventType.Repaint || string.IsNullOrEmpty(text)) return;
			text = GUIStyle.StripTags(text);
			float x0 = Mathf.Max(r.x + ox, cx0), y0 = Mathf.Max(r.y + oy, cy0);
			float x1 = Mathf.Min(r.x + r.width + ox, cx1), y1 = Mathf.Min(r.y + r.height + oy, cy1);
			if (text.Length == 0 || x1 <= x0 || y1 <= y0) return;
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(x0, y0, 0f)), b = matrix.MultiplyPoint3x4(new Vector3(x1, y0, 0f));
			Vector3 c = matrix.MultiplyPoint3x4(new Vector3(x0, y1, 0f)), d = matrix.MultiplyPoint3x4(new Vector3(x1, y1, 0f));
			float sx = Mathf.Min(Mathf.Min(a.x, b.x), Mathf.Min(c.x, d.x)), sy = Mathf.Min(Mathf.Min(a.y, b.y), Mathf.Min(c.y, d.y));
			float ex = Mathf.Max(Mathf.Max(a.x, b.x), Mathf.Max(c.x, d.x)), ey = Mathf.Max(Mathf.Max(a.y, b.y), Mathf.Max(c.y, d.y));
			Host.drawing.Add(new Host.Drawn { Kind = kind, Text = text, Rect = new Rect(sx, sy, ex - sx, ey - sy) });
		}

		// A press: the mouse-down and mouse-up inside are taken (used); true on the mouse-up.
		static bool Press(Rect r)
		{
			Event e = Event.current;
			if (!enabled || !IsMouse(e) || !Hit(r)) return false;
			bool up = e.type == EventType.MouseUp;
			e.Use();
			return up;
		}

		public static void Label(Rect position, string text) { Record("Label", text, position); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", text, position); }

		public static void Box(Rect position, string text) { Record("Box", text, position); }

		public static bool Button(Rect position, string text, GUIStyle style) { Record("Button", text, position); return Press(position); }

		// True while the mouse is held down inside it (on Repaint, as in Unity).
		public static bool RepeatButton(Rect position, string text, GUIStyle style)
		{
			Record("RepeatButton", text, position);
			Event e = Event.current;
			if (!enabled || e == null) return false;
			if (IsMouse(e) && Hit(position)) e.Use();
			return e.type == EventType.Repaint && Input.mouseHeld && Hit(position);
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			Record("Toggle", text, position);
			return Press(position) ? !value : value;
		}

		public static int Toolbar(Rect position, int selected, string[] texts, GUIStyle style)
		{
			return SelectionGrid(position, selected, texts, texts.Length, style);
		}

		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style)
		{
			if (texts.Length == 0) return selected;
			int rows = (texts.Length + xCount - 1) / xCount;
			float w = position.width / xCount, h = position.height / rows;
			for (int i = 0; i < texts.Length; i++)
			{
				Rect cell = new Rect(position.x + i % xCount * w, position.y + i / xCount * h, w, h);
				Record("Button", texts[i], cell);
				if (Press(cell)) selected = i;
			}
			return selected;
		}

		// The n-th field drawn in a frame takes the text Host.Type queued for it, if enabled; as in
		// Unity, typing arrives in an input pass, not in Repaint.
		static string Field(string kind, Rect position, string text, int maxLength, char mask)
		{
			int n = ++fieldCount;
			Event e = Event.current;
			string typed = enabled && e != null && e.type != EventType.Repaint ? Host.Typed(n) : null;
			if (typed != null)
				text = maxLength >= 0 && typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			if (text == null) text = string.Empty;
			Record(kind, mask == '\0' ? text : new string(mask, text.Length), position);
			if (enabled && IsMouse(e) && Hit(position)) e.Use();
			return text;
		}

		public static string TextArea(Rect position, string text, GUIStyle style) { return Field("TextArea", position, text, -1, '\0'); }
		public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) { return Field("TextArea", position, text, maxLength, '\0'); }
		public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style) { return Field("PasswordField", position, password, maxLength, maskChar); }

		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { }

		public static void BeginGroup(Rect position) { BeginGroup(position, string.Empty); }

		public static void BeginGroup(Rect position, string text)
		{
			Record("Box", text, position);
			groups.Push(new float[] { ox, oy, cx0, cy0, cx1, cy1 });
			ox += position.x;
			oy += position.y;
			cx0 = Mathf.Max(cx0, ox);
			cy0 = Mathf.Max(cy0, oy);
			cx1 = Mathf.Min(cx1, ox + position.width);
			cy1 = Mathf.Min(cy1, oy + position.height);
		}

		public static void EndGroup()
		{
			float[] g = groups.Pop();
			ox = g[0]; oy = g[1]; cx0 = g[2]; cy0 = g[3]; cx1 = g[4]; cy1 = g[5];
		}

		// The window function runs at once, inside a group at the window's rect; a click inside the
		// window that none of its controls took goes no further.
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			Record("Window", text, clientRect);
			BeginGroup(clientRect);
			func(id);
			EndGroup();
			Event e = Event.current;
			if (IsMouse(e) && Hit(clientRect)) e.Use();
			return clientRect;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return Window(id, clientRect, func, text, GUIStyle.none); }

		// Windows are drawn where they are called, so there is no window order to change.
		public static void BringWindowToFront(int windowID) { }
	}
}

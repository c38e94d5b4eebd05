// Part of the stand-in for Unity's immediate-mode GUI and input: styles, contents and skins (sizes estimated from fontSize, monospace).
using System;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	// Unity's numbering.
	public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerRight = 8 }

	public enum TextClipping { Overflow = 0, Clip = 1 }

	public enum ScaleMode { StretchToFill = 0 }

	public class RectOffset
	{
		public int left, right, top, bottom;

		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom)
		{
			this.left = left; this.right = right; this.top = top; this.bottom = bottom;
		}

		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = new Color(0f, 0f, 0f, 1f);
	}

	public class GUIContent
	{
		public string text, tooltip;
		public Texture image;

		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, Texture image, string tooltip) { this.text = text; this.image = image; this.tooltip = tooltip; }
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState(), onNormal = new GUIStyleState();
		public RectOffset border = new RectOffset(), padding = new RectOffset(), margin = new RectOffset();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		// A runtime style starts with rich text on: tags in its text format it and take no room
		// (the chat measures and clips its colour-tagged blocks with a new GUIStyle()).
		public bool richText = true;
		public TextClipping clipping;
		public float fixedHeight;

		static GUIStyle s_None;
		public static GUIStyle none { get { return s_None ?? (s_None = new GUIStyle()); } }

		public GUIStyle() { }

		// Unity looks the name up in the current skin.
		public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }

		public GUIStyle(GUIStyle other)
		{
			normal = Copy(other.normal); active = Copy(other.active); onNormal = Copy(other.onNormal);
			border = Copy(other.border); padding = Copy(other.padding); margin = Copy(other.margin);
			font = other.font; fontSize = other.fontSize; alignment = other.alignment;
			wordWrap = other.wordWrap; richText = other.richText; clipping = other.clipping; fixedHeight = other.fixedHeight;
		}

		static GUIStyleState Copy(GUIStyleState s) { return new GUIStyleState { background = s.background, textColor = s.textColor }; }
		static RectOffset Copy(RectOffset o) { return new RectOffset(o.left, o.right, o.top, o.bottom); }

		// Monospace estimate: a wide (CJK) character is fontSize wide, any other half that; a line is 1.2 x fontSize high.
		int Size { get { return fontSize > 0 ? fontSize : 14; } }
		float LineHeight { get { return Mathf.Round(Size * 1.2f); } }
		float CharWidth(char c) { return c >= '\u2E80' ? Size : Size * 0.5f; }

		string Visible(string text) { return text == null ? string.Empty : richText ? StripTags(text) : text; }

		internal static string StripTags(string text)
		{
			return Regex.Replace(text, @"</?(b|i|size|color|material|quad)(=[^>]*)?>", string.Empty);
		}

		float LineWidth(string line)
		{
			float w = 0f;
			foreach (char c in line) w += CharWidth(c);
			return w;
		}

		public Vector2 CalcSize(GUIContent content)
		{
			float w = 0f;
			string[] lines = Visible(content.text).Split('\n');
			foreach (string line in lines) w = Math.Max(w, LineWidth(line));
			float h = fixedHeight > 0f ? fixedHeight : lines.Length * LineHeight + padding.vertical;
			return new Vector2(w + padding.horizontal, h);
		}

		public float CalcHeight(GUIContent content, float width)
		{
			if (fixedHeight > 0f) return fixedHeight;
			float room = width - padding.horizontal;
			int count = 0;
			foreach (string line in Visible(content.text).Split('\n'))
			{
				count++;
				if (!wordWrap) continue;
				float w = 0f;
				foreach (char c in line)
				{
					float cw = CharWidth(c);
					if (w > 0f && w + cw > room) { count++; w = 0f; }
					w += cw;
				}
			}
			return count * LineHeight + padding.vertical;
		}
	}

	public class GUISkin : ScriptableObject
	{
		public GUIStyle textArea = new GUIStyle { wordWrap = true, padding = new RectOffset(3, 3, 3, 3) };

		// Unity logs a missing name and hands back its error style; here that is GUIStyle.none.
		public GUIStyle GetStyle(string styleName)
		{
			return string.Equals(styleName, "textarea", StringComparison.OrdinalIgnoreCase) ? textArea : GUIStyle.none;
		}
	}
}

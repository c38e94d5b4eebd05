using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// A block of text wrapped to a width, with marked runs: &lt;Attr eIDCRRGGBB&gt;text&lt;/Attr&gt;
/// colours the text (CW is white) and, with eID, makes it a link whose id Draw returns when
/// clicked. lineSpace (pixels, not scaled) goes between lines, and -1 for either size means the
/// default (no spacing, font size 20).
/// </summary>
public class MyTextView
{
	class Piece
	{
		public Rect rect;
		public string text;
		public int id;
	}

	static readonly Regex attrRegex = new Regex("<Attr (?:e(\\d+))?C(\\w+)>(.*?)</Attr>");

	List<Piece> pieces = new List<Piece>();
	GUIStyle style;
	float x;
	float y;
	float width;
	float height;

	public MyTextView(string text, Color color, float width, int lineSpace, int fontSize)
	{
		this.width = width;
		style = new GUIStyle();
		style.font = CommonFont.commonFont;
		style.fontSize = fontSize > 0 ? fontSize : CommonFont.Size20;
		style.richText = true;
		style.alignment = TextAnchor.UpperLeft;
		GUIContent gc = new GUIContent("yY歪");
		float lineHeight = style.CalcSize(gc).y + Mathf.Max(lineSpace, 0);
		string defaultColor = Utils.ColorToHex(color).Substring(1);
		Vector2 cur = Vector2.zero;
		int start = 0;
		foreach (Match m in attrRegex.Matches(text))
		{
			AddRun(text.Substring(start, m.Index - start), defaultColor, -1, gc, lineHeight, ref cur);
			string hex = m.Groups[2].Value == "W" ? "FFFFFF" : m.Groups[2].Value;
			AddRun(m.Groups[3].Value, hex, m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : -1, gc, lineHeight, ref cur);
			start = m.Index + m.Length;
		}
		AddRun(text.Substring(start), defaultColor, -1, gc, lineHeight, ref cur);
		foreach (Piece p in pieces)
		{
			p.text += ViewBlock.end_tag;
		}
		height = cur.y + lineHeight;
	}

	/// <summary>
	/// Lays a run out character by character, starting a new line where the next character would
	/// pass the width; each line of the run becomes one piece.
	/// </summary>
	void AddRun(string run, string hex, int id, GUIContent gc, float lineHeight, ref Vector2 cur)
	{
		Piece piece = null;
		foreach (char c in run)
		{
			gc.text = c.ToString();
			float w = style.CalcSize(gc).x;
			if (c == '\n' || (cur.x + w > width && cur.x > 0f))
			{
				cur.x = 0f;
				cur.y += lineHeight;
				piece = null;
				if (c == '\n')
				{
					continue;
				}
			}
			if (piece == null)
			{
				piece = new Piece();
				piece.rect = new Rect(cur.x, cur.y, 0f, lineHeight);
				piece.text = "<color=#" + hex + ">";
				piece.id = id;
				pieces.Add(piece);
			}
			piece.text += c;
			piece.rect.width += w;
			cur.x += w;
		}
	}

	/// <summary>
	/// Where the text starts and how much room it takes, in the caller's group.
	/// </summary>
	public Rect RealRect
	{
		get { return new Rect(x, y, width, height); }
	}

	public void SetStartPos(float x, float y)
	{
		this.x = x;
		this.y = y;
	}

	/// <summary>
	/// Draws the text; returns the id of the link clicked this frame, or -1.
	/// </summary>
	public int Draw()
	{
		int clicked = -1;
		foreach (Piece p in pieces)
		{
			Rect r = new Rect(x + p.rect.x, y + p.rect.y, p.rect.width, p.rect.height);
			if (p.id >= 0 && GUI.Button(r, string.Empty, GUIStyle.none))
			{
				clicked = p.id;
			}
			GUI.Label(r, p.text, style);
		}
		return clicked;
	}
}

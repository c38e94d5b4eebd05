using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// GUI controls with the game's look: a held button sinks a little, a label can carry a black
/// edge. Each returns what the GUI control returns.
/// </summary>
public class MyGUI
{
	static GUIStyle edgeStyle = new GUIStyle();

	/// <summary>
	/// While the mouse is held on the button it is drawn 2 units lower (the press effect).
	/// </summary>
	public static bool Button(Rect rect, string text, GUIStyle style)
	{
		return GUI.Button(Pressed(rect), text, style);
	}

	public static int SelectionGrid(Rect rect, int selected, string[] texts, int xCount, GUIStyle style)
	{
		return GUI.SelectionGrid(Pressed(rect), selected, texts, xCount, style);
	}

	static Rect Pressed(Rect rect)
	{
		if (Input.GetMouseButton(0) && GUI.enabled && rect.Contains(Event.current.mousePosition))
		{
			rect.y += 2 * Utils.scaleY;
		}
		return rect;
	}

	public static void Label(Rect rect, string text, GUIStyle style)
	{
		GUI.Label(rect, text, style);
	}

	/// <summary>
	/// The label over two black copies offset by edge units up-left and down-right, as the tips
	/// draw their black edge; colour tags are left out of the copies so they stay black.
	/// </summary>
	public static void Label(Rect rect, string text, GUIStyle style, float edge)
	{
		if (!string.IsNullOrEmpty(text))
		{
			string plain = text.IndexOf('<') < 0 ? text : Regex.Replace(text, "<[^>]+>", string.Empty);
			edgeStyle.font = style.font;
			edgeStyle.fontSize = style.fontSize;
			edgeStyle.alignment = style.alignment;
			edgeStyle.wordWrap = style.wordWrap;
			edgeStyle.normal.textColor = new Color(0f, 0f, 0f, style.normal.textColor.a);
			GUI.Label(new Rect(rect.x - edge, rect.y - edge, rect.width, rect.height), plain, edgeStyle);
			GUI.Label(new Rect(rect.x + edge, rect.y + edge, rect.width, rect.height), plain, edgeStyle);
		}
		GUI.Label(rect, text, style);
	}
}

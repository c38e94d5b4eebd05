using UnityEngine;

/// <summary>
/// One piece of a chat line as ChatSystemGUI lays it out: rich text (or a face name when isImage)
/// and its rect within the message. The helpers build the colour tags the pieces are made of.
/// </summary>
public class ViewBlock
{
	public static readonly string end_tag = "</color>";

	public Rect rect;
	public string content = string.Empty;
	public bool isImage;

	public ViewBlock(float x, float y, float height)
	{
		rect = new Rect(x, y, 0f, height);
	}

	/// <summary>
	/// "#RRGGBB" for a colour tag.
	/// </summary>
	public static string ColorCode(Color color)
	{
		return Utils.ColorToHex(color);
	}

	/// <summary>
	/// Opens a colour tag; the text that follows stays in it until end_tag.
	/// </summary>
	public static string ColorTextS(string text, string colorCode)
	{
		return "<color=" + colorCode + ">" + text;
	}

	public static string ColorTextSE(string text, string colorCode)
	{
		return ColorTextS(text, colorCode) + end_tag;
	}

	public static string ColorText(string text, Color color)
	{
		return ColorTextSE(text, ColorCode(color));
	}
}

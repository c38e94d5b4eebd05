using UnityEngine;

/// <summary>
/// 公共文字样式. Style i of every strNN...Styles array has font size NN, the array's alignment and
/// colour textColors[i]; all arrays share the palette, so a colour index (also an item quality)
/// picks the same colour in each.
/// </summary>
public class CommonText
{
	/// <summary>
	/// Indices into textColors by name.
	/// </summary>
	public enum NormalColor
	{
		WHITE = 0,
		GREEN = 1,
		BLUE = 2,
		DEEP_YELLOW = 4,
		YELLOW = 5,
		RED = 7,
		LIGHT_YELLOW = 12,
		LIGHT_GREEN = 13,
	}

	//白绿蓝紫橙金粉红黑(品质色), 灰, 浅褐(描述), 深褐(投影), 浅黄, 浅绿, 浅蓝, 浅灰, 褐(浅底上的字), 青
	public static Color[] textColors = new Color[]
	{
		new Color(1f, 1f, 1f), new Color(0.2f, 1f, 0.2f), new Color(0f, 0.64f, 1f), new Color(0.8f, 0.3f, 1f),
		new Color(1f, 0.55f, 0f), new Color(1f, 0.85f, 0f), new Color(1f, 0.4f, 0.8f), new Color(1f, 0.1f, 0.1f),
		new Color(0f, 0f, 0f), new Color(0.6f, 0.6f, 0.6f), new Color(0.94f, 0.86f, 0.67f), new Color(0.24f, 0.16f, 0.08f),
		new Color(1f, 0.96f, 0.7f), new Color(0.63f, 1f, 0.47f), new Color(0.51f, 0.82f, 1f), new Color(0.8f, 0.8f, 0.8f),
		new Color(0.3f, 0.18f, 0.06f), new Color(0f, 1f, 1f),
	};

	/// <summary>
	/// textColors as "#RRGGBB" for rich text &lt;color=...&gt; tags.
	/// </summary>
	public static string[] strTextColors = MakeStrColors();

	public static GUIStyle[] str14leftStyles = Make(14, TextAnchor.MiddleLeft);
	public static GUIStyle[] str14middleStyles = Make(14, TextAnchor.MiddleCenter);
	public static GUIStyle[] str14rightStyles = Make(14, TextAnchor.MiddleRight);
	public static GUIStyle[] str16leftStyles = Make(16, TextAnchor.MiddleLeft);
	public static GUIStyle[] str16middleStyles = Make(16, TextAnchor.MiddleCenter);
	public static GUIStyle[] str16rightStyles = Make(16, TextAnchor.MiddleRight);
	public static GUIStyle[] str16upperleftStyles = Make(16, TextAnchor.UpperLeft);
	public static GUIStyle[] str16lowerrightStyles = Make(16, TextAnchor.LowerRight);
	public static GUIStyle[] str18leftStyles = Make(18, TextAnchor.MiddleLeft);
	public static GUIStyle[] str18middleStyles = Make(18, TextAnchor.MiddleCenter);
	public static GUIStyle[] str18rightStyles = Make(18, TextAnchor.MiddleRight);
	public static GUIStyle[] str18upperleftStyles = Make(18, TextAnchor.UpperLeft);
	public static GUIStyle[] str20leftStyles = Make(20, TextAnchor.MiddleLeft);
	public static GUIStyle[] str20middleStyles = Make(20, TextAnchor.MiddleCenter);
	public static GUIStyle[] str20rightStyles = Make(20, TextAnchor.MiddleRight);
	public static GUIStyle[] str20upperleftStyles = Make(20, TextAnchor.UpperLeft);
	public static GUIStyle[] str20uppercenterStyles = Make(20, TextAnchor.UpperCenter);
	public static GUIStyle[] str20lowerrightStyles = Make(20, TextAnchor.LowerRight);
	public static GUIStyle[] str22leftStyles = Make(22, TextAnchor.MiddleLeft);
	public static GUIStyle[] str22middleStyles = Make(22, TextAnchor.MiddleCenter);
	public static GUIStyle[] str22rightStyles = Make(22, TextAnchor.MiddleRight);
	public static GUIStyle[] str22upperleftStyles = Make(22, TextAnchor.UpperLeft);
	public static GUIStyle[] str24leftStyles = Make(24, TextAnchor.MiddleLeft);
	public static GUIStyle[] str24middleStyles = Make(24, TextAnchor.MiddleCenter);
	public static GUIStyle[] str24rightStyles = Make(24, TextAnchor.MiddleRight);
	public static GUIStyle[] str24upperleftStyles = Make(24, TextAnchor.UpperLeft);
	public static GUIStyle[] str24uppercenterStyles = Make(24, TextAnchor.UpperCenter);
	public static GUIStyle[] str26leftStyles = Make(26, TextAnchor.MiddleLeft);
	public static GUIStyle[] str26middleStyles = Make(26, TextAnchor.MiddleCenter);
	public static GUIStyle[] str28leftStyles = Make(28, TextAnchor.MiddleLeft);
	public static GUIStyle[] str28middleStyles = Make(28, TextAnchor.MiddleCenter);
	public static GUIStyle[] str30leftStyles = Make(30, TextAnchor.MiddleLeft);
	public static GUIStyle[] str30middleStyles = Make(30, TextAnchor.MiddleCenter);

	static string[] MakeStrColors()
	{
		string[] strs = new string[textColors.Length];
		for (int i = 0; i < strs.Length; i++)
		{
			strs[i] = Utils.ColorToHex(textColors[i]);
		}
		return strs;
	}

	/// <summary>
	/// One style per palette colour. The size follows the screen scale in force when the class is
	/// first used (Utils.InitScreenScale runs first in Control.LoadStart).
	/// </summary>
	static GUIStyle[] Make(int size, TextAnchor alignment)
	{
		GUIStyle[] styles = new GUIStyle[textColors.Length];
		for (int i = 0; i < styles.Length; i++)
		{
			styles[i] = new GUIStyle();
			styles[i].font = CommonFont.commonFont;
			styles[i].fontSize = (int)(size * Utils.scaleX);
			styles[i].alignment = alignment;
			styles[i].normal.textColor = textColors[i];
			styles[i].richText = true;
			styles[i].wordWrap = true;
		}
		return styles;
	}
}

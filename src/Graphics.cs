using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 绘制工具: texture effects, digit-texture numbers, bars, item cells, the flying icons and texts
/// of the shops and the task notices. Rects are in the caller's GUI space unless a method says
/// otherwise; material draws happen on Repaint only, as Unity's Graphics.DrawTexture wants.
/// </summary>
public class Graphics
{
	public static Material addtiveTextureMaterial = new Material(Shader.Find("TalraLia/UI Effect/Additive"));
	static Material grayMaterial = new Material(Shader.Find("TalraLia/UI Effect/Gray"));
	static Texture2D whiteTexture;
	static Texture2D barBgTexture, barTexture, barIconTexture;

	public static void DrawTexture(Rect rect, Texture tex, Material mat)
	{
		if (tex != null && Event.current.type == EventType.Repaint)
		{
			UnityEngine.Graphics.DrawTexture(rect, tex, mat);
		}
	}

	/// <summary>
	/// Nine-slice draw: corners of border texture pixels keep their size, edges and centre stretch.
	/// </summary>
	public static void DrawTextureWithPixBorder(Rect rect, Texture tex, int border = 10)
	{
		if (tex == null)
		{
			return;
		}
		float bx = Mathf.Min(border, rect.width / 2), by = Mathf.Min(border, rect.height / 2);
		float u = Mathf.Min((float)border / tex.width, 0.5f), v = Mathf.Min((float)border / tex.height, 0.5f);
		float[] xs = { rect.x, rect.x + bx, rect.xMax - bx, rect.xMax };
		float[] ys = { rect.y, rect.y + by, rect.yMax - by, rect.yMax };
		float[] us = { 0f, u, 1f - u, 1f };
		float[] vs = { 1f, 1f - v, v, 0f };
		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				GUI.DrawTextureWithTexCoords(new Rect(xs[i], ys[j], xs[i + 1] - xs[i], ys[j + 1] - ys[j]), tex,
					new Rect(us[i], vs[j + 1], us[i + 1] - us[i], vs[j] - vs[j + 1]));
			}
		}
	}

	public static void DrawGrayTexture(Rect rect, Texture tex)
	{
		DrawTexture(rect, tex, grayMaterial);
	}

	// 高亮: the texture, then an additive copy over it
	public static void DrawHighLightTexture(Rect rect, Texture tex)
	{
		if (tex == null)
		{
			return;
		}
		GUI.DrawTexture(rect, tex);
		DrawTexture(rect, tex, addtiveTextureMaterial);
	}

	// 闪烁: alpha goes 0-1-0 once a second
	public static void DrawFlashTexture(Rect rect, Texture tex)
	{
		DrawAlphaTexture(rect, tex, Mathf.Abs(Mathf.Sin(Time.time * Mathf.PI)));
	}

	/// <summary>
	/// The texture with a copy over it that pulses up to alpha once a second.
	/// </summary>
	public static void DrawEffectImage(Rect rect, Texture tex, float alpha)
	{
		if (tex == null)
		{
			return;
		}
		GUI.DrawTexture(rect, tex);
		DrawAlphaTexture(rect, tex, alpha * Mathf.Abs(Mathf.Sin(Time.time * Mathf.PI)));
	}

	static void DrawAlphaTexture(Rect rect, Texture tex, float alpha)
	{
		if (tex == null)
		{
			return;
		}
		Color c = GUI.color;
		GUI.color = new Color(c.r, c.g, c.b, c.a * alpha);
		GUI.DrawTexture(rect, tex);
		GUI.color = c;
	}

	/// <summary>
	/// 抖动: every interval seconds the texture shakes for 0.3 s, up to angle degrees each way.
	/// </summary>
	public static void DrawShockTexture(Rect rect, Texture tex, float interval, float angle)
	{
		float t = Time.time % interval;
		DrawRotateTexture(rect, t < 0.3f ? angle * Mathf.Sin(t * 40f) : 0f, tex);
	}

	public static void DrawRotateTexture(Rect rect, float angle, Texture tex)
	{
		if (tex == null)
		{
			return;
		}
		Matrix4x4 m = GUI.matrix;
		GUIUtility.RotateAroundPivot(angle, rect.center);
		GUI.DrawTexture(rect, tex);
		GUI.matrix = m;
	}

	public static void DrawScaleTexture(Rect rect, Vector2 scale, Texture tex)
	{
		if (tex == null)
		{
			return;
		}
		Matrix4x4 m = GUI.matrix;
		GUIUtility.ScaleAroundPivot(scale, rect.center);
		GUI.DrawTexture(rect, tex);
		GUI.matrix = m;
	}

	/// <summary>
	/// 等待动画: the texture turning once a second, centred on the screen where x or y is -1.
	/// </summary>
	public static void DrawRotateAni(float x, float y, Texture tex)
	{
		if (tex == null)
		{
			return;
		}
		float w = tex.width * Utils.scaleX, h = tex.height * Utils.scaleY;
		Rect rect = new Rect(x == -1 ? (Screen.width - w) / 2 : x, y == -1 ? (Screen.height - h) / 2 : y, w, h);
		DrawRotateTexture(rect, Time.time * 360f % 360f, tex);
	}

	/// <summary>
	/// One frame of a sheet of cols x rows frames, read left to right from the top row.
	/// </summary>
	public static void DrawFrameTexture(Rect rect, Texture tex, int cols, int rows, int frame, Material mat)
	{
		if (tex == null || Event.current.type != EventType.Repaint)
		{
			return;
		}
		frame %= cols * rows;
		Rect source = new Rect((float)(frame % cols) / cols, 1f - (float)(frame / cols + 1) / rows, 1f / cols, 1f / rows);
		UnityEngine.Graphics.DrawTexture(rect, tex, source, 0, 0, 0, 0, mat);
	}

	public static void DrawSinglePixelRect(Rect rect, Color color)
	{
		if (whiteTexture == null)
		{
			whiteTexture = new Texture2D(1, 1);
			whiteTexture.SetPixel(0, 0, Color.white);
			whiteTexture.Apply();
		}
		Color c = GUI.color;
		GUI.color = color;
		GUI.DrawTexture(rect, whiteTexture);
		GUI.color = c;
	}

	/// <summary>
	/// The loading / download bar, rects in 1280 x 720 units: the frame, the part filled by
	/// value of max, and the picture beside it.
	/// </summary>
	public static void DrawProcessingBar(Rect displayRect, Rect scaleRect, Rect iconRect, float value, int max = 100)
	{
		if (barBgTexture == null)
		{
			barBgTexture = (Texture2D)Resources.Load("UI/ui_jindutiao_di", typeof(Texture2D));
			barTexture = (Texture2D)Resources.Load("UI/ui_jindutiao", typeof(Texture2D));
			barIconTexture = (Texture2D)Resources.Load("UI/ui_jindutiao_tu", typeof(Texture2D));
		}
		float rate = Mathf.Clamp01(value / max);
		Rect fill = Scale(scaleRect);
		GUI.DrawTexture(Scale(displayRect), barBgTexture);
		GUI.BeginGroup(new Rect(fill.x, fill.y, fill.width * rate, fill.height));
		GUI.DrawTexture(new Rect(0, 0, fill.width, fill.height), barTexture);
		GUI.EndGroup();
		GUI.DrawTexture(Scale(iconRect), barIconTexture);
	}

	static Rect Scale(Rect r)
	{
		return new Rect(r.x * Utils.scaleX, r.y * Utils.scaleY, r.width * Utils.scaleX, r.height * Utils.scaleY);
	}

	/// <summary>
	/// 登录画面: Resource's login background over the screen and its logo at the top, each while
	/// loaded.
	/// </summary>
	public static void DrawLogoImage()
	{
		if (Resource.userLoginTexture != null)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Resource.userLoginTexture);
		}
		if (Resource.logoTexture != null)
		{
			Rect rect = new Rect((Screen.width - 512 * Utils.scaleX) / 2, 40 * Utils.scaleY, 512 * Utils.scaleX, 256 * Utils.scaleY);
			if (Resource.logoEffectMat != null)
			{
				DrawTexture(rect, Resource.logoTexture, Resource.logoEffectMat);
			}
			else
			{
				GUI.DrawTexture(rect, Resource.logoTexture);
			}
		}
	}

	/// <summary>
	/// A black-edged line of text, left and top margins x and y (1280 x 720 units), centred
	/// between equal margins.
	/// </summary>
	public static void DrawBlackSideString(float x, float y, string str)
	{
		MyGUI.Label(new Rect(x * Utils.scaleX, y * Utils.scaleY, Screen.width - 2 * x * Utils.scaleX, 40 * Utils.scaleY), str, CommonText.str24middleStyles[0], 1f);
	}

	/// <summary>
	/// 引导箭头: the arrow frame turned by dir quarter turns, bouncing 10 units along that axis
	/// every 250 ms.
	/// </summary>
	public static void DrawGuidArrow(Rect rect, int dir)
	{
		float shift = Utils.GetSystemMillisecond() % 500 < 250 ? 10f * Utils.fightGUIScale : 0f;
		if (dir % 2 == 0)
		{
			rect.x += shift;
		}
		else
		{
			rect.y += shift;
		}
		DrawRotateTexture(rect, dir * 90f, CommonTexture2.GuidArrowFrame);
	}

	/// <summary>
	/// A number in digit textures (textures[0..9]) of w x h times scale, ending at x.
	/// </summary>
	public static void DrawBattleNumber(int number, float scale, float x, float y, float w, float h, Texture2D[] textures)
	{
		if (textures == null)
		{
			return;
		}
		string str = Mathf.Abs(number).ToString();
		for (int i = 0; i < str.Length; i++)
		{
			GUI.DrawTexture(new Rect(x - (str.Length - i) * w * scale, y, w * scale, h * scale), textures[str[i] - '0']);
		}
	}

	#region 物品格子
	public static void DrawPropsInfo(Rect rect, Props props, bool isShowName = false)
	{
		if (props == null)
		{
			return;
		}
		if (props.texPicture == null && !string.IsNullOrEmpty(props.strPictureName))
		{
			props.texPicture = Resource.GetIcon(props.strPictureName);
		}
		DrawItem(rect, props.texPicture, props.iQuality, props.iCurStack, isShowName ? props.strName : null);
	}

	public static void DrawRewardInfo(Rect rect, Reward reward, bool isShowName = false)
	{
		if (reward == null)
		{
			return;
		}
		if (reward.texIcon == null && !string.IsNullOrEmpty(reward.strIcon))
		{
			reward.texIcon = Resource.GetIcon(reward.strIcon);
		}
		DrawItem(rect, reward.texIcon, reward.iQuality, reward.iNum, isShowName ? reward.strName : null);
	}

	// 品质底框, 图标, 右下角数量, 下方名字
	static void DrawItem(Rect rect, Texture icon, int quality, int num, string name)
	{
		quality = Mathf.Clamp(quality, 0, CommonText.textColors.Length - 1);
		if (CommonTexture2.PropsColorBGSquare != null && quality < CommonTexture2.PropsColorBGSquare.Length)
		{
			GUI.DrawTexture(rect, CommonTexture2.PropsColorBGSquare[quality]);
		}
		if (icon != null)
		{
			GUI.DrawTexture(rect, icon);
		}
		if (num > 1)
		{
			GUI.Label(rect, num.ToString(), CommonText.str16lowerrightStyles[0]);
		}
		if (name != null)
		{
			GUI.Label(new Rect(rect.x - rect.width / 2, rect.yMax, rect.width * 2, 24 * Utils.scaleY), name, CommonText.str18middleStyles[quality]);
		}
	}
	#endregion

	#region 飞行图标与文字
	class FlyIcon
	{
		public Rect from, to;
		public string name;
		public Texture tex;
		public float start, wait, fly, arrive, scale;
	}

	class FlyString
	{
		public string str;
		public Rect rect;
		public float start, time;
		public int dir;
		public GUIStyle style;
	}

	static List<FlyIcon> flyIcons = new List<FlyIcon>();
	static List<FlyString> flyStrings = new List<FlyString>();

	/// <summary>
	/// An icon (tex, or the icon named name) that shows at from for wait seconds, flies to to in
	/// fly seconds, then grows to scale times its size over arrive seconds and is gone. The
	/// caller draws them with DrawFlyIcon in the same GUI space as the rects.
	/// </summary>
	public static void AddIconReadyToFly(Rect from, Rect to, string name, Texture2D tex, float wait, float fly, float arrive, float scale)
	{
		FlyIcon icon = new FlyIcon();
		icon.from = from;
		icon.to = to;
		icon.tex = tex;
		if (tex == null && !string.IsNullOrEmpty(name))
		{
			icon.name = name;
			icon.tex = Resource.GetIcon(name);
		}
		icon.start = Time.time;
		icon.wait = wait;
		icon.fly = fly;
		icon.arrive = arrive;
		icon.scale = scale;
		flyIcons.Add(icon);
	}

	public static void DrawFlyIcon()
	{
		for (int i = flyIcons.Count - 1; i >= 0; i--)
		{
			FlyIcon icon = flyIcons[i];
			float t = Time.time - icon.start;
			if (t > icon.wait + icon.fly + icon.arrive)
			{
				FreeFlyIcon(icon);
				flyIcons.RemoveAt(i);
				continue;
			}
			Rect rect = icon.from;
			if (t > icon.wait + icon.fly)
			{
				float s = Mathf.Lerp(1f, icon.scale, (t - icon.wait - icon.fly) / icon.arrive);
				rect = new Rect(icon.to.center.x - icon.to.width * s / 2, icon.to.center.y - icon.to.height * s / 2, icon.to.width * s, icon.to.height * s);
			}
			else if (t > icon.wait)
			{
				float k = (t - icon.wait) / icon.fly;
				rect = new Rect(Mathf.Lerp(icon.from.x, icon.to.x, k), Mathf.Lerp(icon.from.y, icon.to.y, k),
					Mathf.Lerp(icon.from.width, icon.to.width, k), Mathf.Lerp(icon.from.height, icon.to.height, k));
			}
			if (icon.tex != null)
			{
				GUI.DrawTexture(rect, icon.tex);
			}
		}
	}

	static void FreeFlyIcon(FlyIcon icon)
	{
		if (icon.name != null)
		{
			Resource.FreeIcon(icon.name);
		}
	}

	/// <summary>
	/// A text shown for time seconds in rect (the middle of the window gdata when rect is empty),
	/// fading out and, for dir -1 / 1, rising / sinking 50 units meanwhile.
	/// </summary>
	public static void AddStringReadyToFly(string str, GuiData gdata, Rect rect, float time, int dir, GUIStyle style)
	{
		FlyString fs = new FlyString();
		fs.str = str;
		fs.rect = rect.width > 0 ? rect : new Rect(0, (gdata.height - 40 * Utils.scaleY) / 2, gdata.width, 40 * Utils.scaleY);
		fs.start = Time.time;
		fs.time = time;
		fs.dir = dir;
		fs.style = style ?? CommonText.str26middleStyles[5];
		flyStrings.Add(fs);
	}

	public static void DrawFlyString()
	{
		for (int i = flyStrings.Count - 1; i >= 0; i--)
		{
			FlyString fs = flyStrings[i];
			float k = (Time.time - fs.start) / fs.time;
			if (k > 1f)
			{
				flyStrings.RemoveAt(i);
				continue;
			}
			Color c = GUI.color;
			GUI.color = new Color(c.r, c.g, c.b, c.a * (1f - k));
			MyGUI.Label(new Rect(fs.rect.x, fs.rect.y + fs.dir * 50f * Utils.scaleY * k, fs.rect.width, fs.rect.height), fs.str, fs.style, 1f);
			GUI.color = c;
		}
	}

	public static void FreeFlyIconAndString()
	{
		foreach (FlyIcon icon in flyIcons)
		{
			FreeFlyIcon(icon);
		}
		flyIcons.Clear();
		flyStrings.Clear();
	}
	#endregion

	#region 任务提示
	static string missionProgress;
	static float missionProgressTime = -10f, missionCompleteTime = -10f;
	const float MISSION_SHOW_TIME = 2f;

	public static void SetMissonProgress(string desc)
	{
		missionProgress = desc;
		missionProgressTime = Time.time;
	}

	public static void SetMissionComplete()
	{
		missionCompleteTime = Time.time;
	}

	/// <summary>
	/// GUIManager draws the task notices over everything: the progress text for 2 s at the upper
	/// middle of the screen, and the "task complete" stamp growing in for 2 s.
	/// </summary>
	public static void DrawMission()
	{
		if (Time.time - missionProgressTime < MISSION_SHOW_TIME)
		{
			MyGUI.Label(new Rect(0, 200 * Utils.scaleY, Screen.width, 40 * Utils.scaleY), missionProgress, CommonText.str24middleStyles[5], 1f);
		}
		float t = Time.time - missionCompleteTime;
		if (t < MISSION_SHOW_TIME && CommonTexture2.MissionComplete != null)
		{
			Rect rect = new Rect((Screen.width - 300 * Utils.scaleX) / 2, 120 * Utils.scaleY, 300 * Utils.scaleX, 150 * Utils.scaleY);
			DrawScaleTexture(rect, Vector2.one * Mathf.Lerp(2f, 1f, Mathf.Clamp01(t * 5f)), CommonTexture2.MissionComplete[0]);
		}
	}
	#endregion
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using ComponentEngine;

/// <summary>
/// 工具类: screen and image scale against the 1280 x 720 base, input checks, time formatting and
/// small model/scene helpers.
/// </summary>
public class Utils
{
	public static float scaleX = 1f;
	public static float scaleY = 1f;
	public static float imageScaleX = 1f;
	public static float imageScaleY = 1f;
	/// <summary>
	/// One factor for both axes, so the fight HUD keeps its proportions on any screen.
	/// </summary>
	public static float fightGUIScale = 1f;

	#region 缩放
	public static void InitScreenScale(int width, int height)
	{
		scaleX = Screen.width / (float)width;
		scaleY = Screen.height / (float)height;
	}

	public static void InitImageScale(int width, int height)
	{
		imageScaleX = Screen.width / (float)width;
		imageScaleY = Screen.height / (float)height;
	}

	public static void InitFightGUIScale(int width, int height)
	{
		fightGUIScale = Mathf.Min(Screen.width / (float)width, Screen.height / (float)height);
	}

	public static Rect OffsetRect(Rect rect, float x, float y)
	{
		return new Rect(rect.x + x, rect.y + y, rect.width, rect.height);
	}

	public static float TweenExpoEaseOut(float t)
	{
		return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
	}
	#endregion

	#region 输入检测
	// 账号和密码: 6-12位英文和数字
	public static bool CheckUserName(string name)
	{
		return name != null && Regex.IsMatch(name, "^[A-Za-z0-9]{6,12}$");
	}

	public static bool CheckPassword(string password)
	{
		return password != null && Regex.IsMatch(password, "^[A-Za-z0-9]{6,12}$");
	}

	public static bool CheckSecondPassword(string password, string secondPassword)
	{
		return CheckPassword(secondPassword) && secondPassword == password;
	}

	// 邮箱格式 ***@***.***
	public static bool CheckEamil(string email)
	{
		return email != null && Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
	}

	/// <summary>
	/// Names: Chinese, letters and digits only, 1 to 12 wide where a Chinese character counts 2.
	/// </summary>
	public static bool CheckRoleName(string name)
	{
		return name != null && Regex.IsMatch(name, "^[\u4e00-\u9fa5A-Za-z0-9]+$") && ChatSystemGUI.StringLengthEN(name) <= 12;
	}

	public static bool CheckAthleticsName(string name)
	{
		return CheckRoleName(name);
	}

	/// <summary>
	/// Empty for an accepted name, otherwise the reason shown to the player.
	/// </summary>
	public static string CheckPetName(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return "请输入宠物名字!";
		}
		return CheckRoleName(name) ? string.Empty : "宠物名字长度不符或存在非法字符!";
	}

	// 激活码与CD-KEY: 最多12位英文和数字
	public static bool CheckCDKey(string key)
	{
		return key != null && Regex.IsMatch(key, "^[A-Za-z0-9]{1,12}$");
	}

	public static bool CheckActiveKey(string key)
	{
		return CheckCDKey(key);
	}

	/// <summary>
	/// The password the login and register requests carry: each UTF-8 byte XORed with a repeating
	/// key, then Base64. Doing the same XOR on the decoded bytes gives the password back.
	/// </summary>
	public static string SimpleEncrypt(string str)
	{
		byte[] key = Encoding.UTF8.GetBytes("quabevel");
		byte[] data = Encoding.UTF8.GetBytes(str);
		for (int i = 0; i < data.Length; i++)
		{
			data[i] ^= key[i % key.Length];
		}
		return Convert.ToBase64String(data);
	}

	public static string GUIPasswordField(Rect rect, string password, char maskChar, int maxLength, GUIStyle style)
	{
		return GUI.PasswordField(rect, password, maskChar, maxLength, style);
	}
	#endregion

	#region 时间
	static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static long GetSystemMillisecond()
	{
		return (long)(DateTime.UtcNow - epoch).TotalMilliseconds;
	}

	public static long GetSystemSecond()
	{
		return (long)(DateTime.UtcNow - epoch).TotalSeconds;
	}

	/// <summary>
	/// Milliseconds on the same clock as GetSystemMillisecond; mounts count their time left by it.
	/// </summary>
	public static long GetMatchTime()
	{
		return GetSystemMillisecond();
	}

	// 00:00:00
	public static string GetTime(float seconds)
	{
		int t = Mathf.Max(0, (int)seconds);
		return string.Format("{0:D2}:{1:D2}:{2:D2}", t / 3600, t % 3600 / 60, t % 60);
	}

	// x小时x分x秒, leading zero units left out
	public static string GetTime2(float seconds)
	{
		int t = Mathf.Max(0, (int)seconds);
		if (t >= 3600)
		{
			return string.Format("{0}小时{1}分{2}秒", t / 3600, t % 3600 / 60, t % 60);
		}
		return t >= 60 ? string.Format("{0}分{1}秒", t / 60, t % 60) : t + "秒";
	}

	/// <summary>
	/// count 3 gives hh:mm:ss, 2 gives mm:ss (minutes not capped), 1 gives the seconds.
	/// </summary>
	public static string GetTimeFormat(float seconds, int count)
	{
		int t = Mathf.Max(0, (int)seconds);
		if (count >= 3)
		{
			return GetTime(t);
		}
		return count == 2 ? string.Format("{0:D2}:{1:D2}", t / 60, t % 60) : t.ToString();
	}

	// x天x小时x分x秒
	public static string TimeFormate(int seconds, bool isShowSecond = true)
	{
		int t = Mathf.Max(0, seconds);
		StringBuilder sb = new StringBuilder();
		if (t >= 86400)
		{
			sb.Append(t / 86400).Append("天");
		}
		if (t >= 3600)
		{
			sb.Append(t % 86400 / 3600).Append("小时");
		}
		if (t >= 60 || !isShowSecond)
		{
			sb.Append(t % 3600 / 60).Append("分");
		}
		if (isShowSecond)
		{
			sb.Append(t % 60).Append("秒");
		}
		return sb.ToString();
	}

	/// <summary>
	/// Only the largest unit: 2天, 5小时, 3分钟, 20秒.
	/// </summary>
	public static string TimeFormateToSMHDSimple(int seconds)
	{
		int t = Mathf.Max(0, seconds);
		if (t >= 86400)
		{
			return t / 86400 + "天";
		}
		if (t >= 3600)
		{
			return t / 3600 + "小时";
		}
		return t >= 60 ? t / 60 + "分钟" : t + "秒";
	}

	public static string TimeFormateToSMHch(int seconds)
	{
		int t = Mathf.Max(0, seconds);
		return string.Format("{0}小时{1}分{2}秒", t / 3600, t % 3600 / 60, t % 60);
	}

	/// <summary>
	/// A server time in seconds since 1970 as local time.
	/// </summary>
	public static string TimeFormatToDate(long seconds, string format = "HH:mm:ss")
	{
		return epoch.AddSeconds(seconds).ToLocalTime().ToString(format);
	}
	#endregion

	#region 数值与颜色
	/// <summary>
	/// The decimal digit at place index (1 = units).
	/// </summary>
	public static int GetDecimal(int value, int index)
	{
		for (int i = 1; i < index; i++)
		{
			value /= 10;
		}
		return Mathf.Abs(value % 10);
	}

	/// <summary>
	/// A million and more is shown in 万.
	/// </summary>
	public static string ValueFormatToMillion(long value)
	{
		return value >= 1000000 ? value / 10000 + "万" : value.ToString();
	}

	// #RRGGBB
	public static string ColorToHex(Color color)
	{
		return string.Format("#{0:X2}{1:X2}{2:X2}", (int)(Mathf.Clamp01(color.r) * 255), (int)(Mathf.Clamp01(color.g) * 255), (int)(Mathf.Clamp01(color.b) * 255));
	}

	/// <summary>
	/// A grey copy of a readable texture, alpha kept.
	/// </summary>
	public static Texture2D Color2Gray(Texture2D tex)
	{
		if (tex == null)
		{
			return null;
		}
		Color[] pixels = tex.GetPixels();
		for (int i = 0; i < pixels.Length; i++)
		{
			float g = pixels[i].r * 0.299f + pixels[i].g * 0.587f + pixels[i].b * 0.114f;
			pixels[i] = new Color(g, g, g, pixels[i].a);
		}
		Texture2D gray = new Texture2D(tex.width, tex.height);
		gray.SetPixels(pixels);
		gray.Apply();
		return gray;
	}

	// 名字颜色: 自己绿, 同阵营白, 敌对红; 怪物按品级; NPC黄
	public static Color GetNameColor(bool isSelf, EUnitType type, EMonsterType monsterType, bool isSameCamp, short camp = 0)
	{
		if (isSelf)
		{
			return CommonText.textColors[1];
		}
		if (type == EUnitType.EPlayer || type == EUnitType.EVirtualPlayer)
		{
			return isSameCamp || camp == 0 ? CommonText.textColors[0] : CommonText.textColors[7];
		}
		if (type == EUnitType.EMonster)
		{
			if (monsterType == EMonsterType.EElite)
			{
				return CommonText.textColors[3];
			}
			return monsterType == EMonsterType.ENormal ? CommonText.textColors[0] : CommonText.textColors[4];
		}
		return type == EUnitType.ENpc ? CommonText.textColors[5] : Color.cyan;
	}

	public static Color GetGuildColor()
	{
		return CommonText.textColors[13];
	}

	public static Color GetCampColor()
	{
		return CommonText.textColors[14];
	}

	public static Color GetTitleColor()
	{
		return CommonText.textColors[5];
	}

	/// <summary>
	/// null when the file is not there; otherwise the lower-case hex MD5 of its bytes.
	/// </summary>
	public static string GetFileMD5(string path)
	{
		if (!File.Exists(path))
		{
			return null;
		}
		using (MD5 md5 = MD5.Create())
		{
			return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(path))).Replace("-", string.Empty).ToLower();
		}
	}
	#endregion

	#region 场景与坐标
	/// <summary>
	/// World x/z to the map coordinates shown to players: the map picture's pixels, y counted from
	/// the top as on MiniMap.
	/// </summary>
	public static void CoordinateConversion(float x, float z, out float mapX, out float mapY)
	{
		Control.sceneManager.miniMap.GetImageXY(x, z, out mapX, out mapY);
	}

	public static void CoordinateConversionReversion(float mapX, float mapY, out float x, out float z)
	{
		MiniMap map = Control.sceneManager.miniMap;
		x = mapX * map.sceneWidth / map.mapPicWidth;
		z = map.sceneHeight - mapY * map.sceneHeight / map.mapPicHeight;
	}

	/// <summary>
	/// Puts pos on the ground below it (layer 1), cast from the scene's top height.
	/// </summary>
	public static void GetTerrainPos(ref Vector3 pos)
	{
		RaycastHit hit;
		if (Physics.Raycast(new Vector3(pos.x, SceneManager.sceneCore.fAbsoluteHeight, pos.z), -Vector3.up, out hit, Mathf.Infinity, 1))
		{
			pos.y = hit.point.y;
		}
	}

	/// <summary>
	/// Degrees between the facing of trans and the direction to target, on the ground plane.
	/// </summary>
	public static float AngleWithTarget(Transform trans, Vector3 target)
	{
		Vector3 dir = target - trans.position;
		Vector3 forward = trans.forward;
		dir.y = 0;
		forward.y = 0;
		return Vector3.Angle(forward, dir);
	}

	/// <summary>
	/// Whether a circle (centre pos on x/z, radius) lies wholly inside the circle zone.
	/// </summary>
	public static bool IsCircularContainCollider2D(Vector3 pos, float radius, Vector2 center, float zoneRadius)
	{
		return Vector2.Distance(new Vector2(pos.x, pos.z), center) + radius <= zoneRadius;
	}

	/// <summary>
	/// Whether the circle lies wholly inside the zone of size (width x, length y) turned by angle
	/// degrees about the vertical.
	/// </summary>
	public static bool IsSquareContainCollider2D(Vector3 pos, float radius, Vector2 center, Vector2 size, float angle)
	{
		float dx = pos.x - center.x, dz = pos.z - center.y;
		float rad = angle * Mathf.Deg2Rad;
		float lx = dx * Mathf.Cos(rad) - dz * Mathf.Sin(rad);
		float lz = dx * Mathf.Sin(rad) + dz * Mathf.Cos(rad);
		return Mathf.Abs(lx) + radius <= size.x / 2 && Mathf.Abs(lz) + radius <= size.y / 2;
	}
	#endregion

	#region 模型
	public static GameObject FindGameObjectInChilds(GameObject root, string name)
	{
		Transform t = FindChild(root.transform, name);
		return t != null ? t.gameObject : null;
	}

	static Transform FindChild(Transform parent, string name)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.name == name)
			{
				return child;
			}
			Transform found = FindChild(child, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// The bone (or any node) named boneName below root.
	/// </summary>
	public static GameObject GetBodyBone(GameObject root, string boneName)
	{
		return root == null ? null : FindGameObjectInChilds(root, boneName);
	}

	/// <summary>
	/// Adds every node below parent by name; the first node of a name is kept.
	/// </summary>
	public static void EnumNode(Transform parent, ref Dictionary<string, Transform> nodes)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (!nodes.ContainsKey(child.name))
			{
				nodes.Add(child.name, child);
			}
			EnumNode(child, ref nodes);
		}
	}

	public static void SetLayer(GameObject obj, int layer)
	{
		if (obj == null)
		{
			return;
		}
		obj.layer = layer;
		for (int i = 0; i < obj.transform.childCount; i++)
		{
			SetLayer(obj.transform.GetChild(i).gameObject, layer);
		}
	}

	public static void ZoomGameObject(Transform trans, float size)
	{
		trans.localScale = new Vector3(size, size, size);
	}

	public static void PlayAniamtion(GameObject obj, string name, WrapMode mode)
	{
		Animation anim = obj.GetComponentInChildren<Animation>();
		if (anim == null || anim[name] == null)
		{
			return;
		}
		anim.wrapMode = mode;
		anim.Play(name);
	}

	/// <summary>
	/// Models shown in UI panels use the opaque rim-light shader instead of the scene's
	/// transparent one.
	/// </summary>
	public static void ChangeCharacterSkinShader(GameObject obj)
	{
		Shader shader = Shader.Find("TalraLia/RimLight");
		foreach (SkinnedMeshRenderer skinned in obj.GetComponentsInChildren<SkinnedMeshRenderer>())
		{
			foreach (Material material in skinned.materials)
			{
				material.shader = shader;
			}
		}
	}

	public static void ChangeSkinColor(GameObject obj, Color color)
	{
		foreach (Renderer renderer in obj.GetComponentsInChildren<Renderer>())
		{
			foreach (Material material in renderer.materials)
			{
				if (material.HasProperty("_Color"))
				{
					material.SetColor("_Color", color);
				}
			}
		}
	}

	public static void ChangeSkinTexture(GameObject obj, string texName)
	{
		if (string.IsNullOrEmpty(texName))
		{
			return;
		}
		Texture2D tex = (Texture2D)Resources.Load(texName, typeof(Texture2D));
		if (tex == null)
		{
			return;
		}
		foreach (SkinnedMeshRenderer skinned in obj.GetComponentsInChildren<SkinnedMeshRenderer>())
		{
			foreach (Material material in skinned.materials)
			{
				material.mainTexture = tex;
			}
		}
	}
	#endregion

	/// <summary>
	/// 截屏: waits for the frame to finish (with the HUD and joystick hidden if asked), then saves
	/// the area as a PNG under Resource.I_DIR.
	/// </summary>
	public static IEnumerator PrintScreen(int width, int height, int x, int y, bool hideUIAndJoystick, bool isShareToOther)
	{
		// The screenshot panel hides while the picture is taken (as its hint tells), and the HUD
		// goes back to how the player left it.
		PrintScreenGUI panel = Control.guiManager.FindGUI(GUIDef.GUI_PrintScreenGUI) as PrintScreenGUI;
		bool uiHidden = Control.fightGUI.HideAllUI;
		if (panel != null)
		{
			panel.SetActive(false);
		}
		if (hideUIAndJoystick)
		{
			Control.fightGUI.HideAllUI = true;
			Control.inputManager.HideJoystickTex(true);
		}
		yield return new WaitForEndOfFrame();
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGBA32, false);
		tex.ReadPixels(new Rect(x, y, width, height), 0, 0);
		tex.Apply();
		if (!Directory.Exists(Resource.I_DIR))
		{
			Directory.CreateDirectory(Resource.I_DIR);
		}
		File.WriteAllBytes(Resource.I_DIR + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png", tex.EncodeToPNG());
		UnityEngine.Object.Destroy(tex);
		if (hideUIAndJoystick)
		{
			Control.fightGUI.HideAllUI = uiHidden;
			Control.inputManager.HideJoystickTex(false);
		}
		if (panel != null && panel.GetGUIData() != null)
		{
			panel.SetActive(true);
		}
	}
}

using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's folders, settings file, shared textures, icon cache, loading tips and resource names.
/// </summary>
public class Resource
{
	/// <summary>
	/// Installed and downloaded resources (the asset folder Control.InitAssetDir names).
	/// </summary>
	public static string S_DIR { get { return DeviceInterface.GetSDDir() + "/quabevel/moling/"; } }
	/// <summary>
	/// S_DIR as a URL, for WWW.
	/// </summary>
	public static string R_DIR { get { return "file://" + S_DIR; } }
	/// <summary>
	/// Screenshots.
	/// </summary>
	public static string I_DIR { get { return DeviceInterface.GetSDDir() + "/quabevel/PrintScreen/"; } }

	public static void CheckDir()
	{
		Directory.CreateDirectory(S_DIR);
		Directory.CreateDirectory(I_DIR);
	}

	/// <summary>
	/// Reads Resources/Config.txt, lines key=value and # comments: login_host, login_port and
	/// update_url set the login server and update server addresses, any other key the public static
	/// Config field of that name.
	/// </summary>
	public static void ReadConfig()
	{
		TextAsset asset = (TextAsset)Resources.Load("Config", typeof(TextAsset));
		foreach (string raw in asset.text.Split('\n'))
		{
			string line = raw.Trim();
			int eq = line.IndexOf('=');
			if (line.StartsWith("#") || eq < 0)
			{
				continue;
			}
			string key = line.Substring(0, eq).Trim();
			string value = line.Substring(eq + 1).Trim();
			if (key == "login_host")
			{
				MessageHandler.loginHost = value;
			}
			else if (key == "login_port")
			{
				MessageHandler.loginPort = int.Parse(value);
			}
			else if (key == "update_url")
			{
				UpdateManager.REMOTE_URL = value;
			}
			else
			{
				FieldInfo field = typeof(Config).GetField(key, BindingFlags.Public | BindingFlags.Static);
				field.SetValue(null, System.Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
			}
		}
		Debuger.EnableLog = Config.isDebugLog;
	}

	#region 贴图
	/// <summary>
	/// UI textures that every window shares; GUIResource takes these instead of loading its own.
	/// </summary>
	public static Dictionary<string, Texture2D> uibaseTextureDict = new Dictionary<string, Texture2D>();
	static string[] uibaseNames = { "ui_null", "ui_anniu11_up", "ui_anniu11_down", "ui_anniu23_up", "ui_anniu23_down", "sys1_shurukuang", "sys1_shurukuang_down" };

	public static Texture2D logoTexture;
	public static Material logoEffectMat;
	public static Texture2D userLoginTexture;
	/// <summary>
	/// NPC task marks: task to accept, task under way, task to hand in.
	/// </summary>
	public static Texture2D[] taskFlagTexture = new Texture2D[3];
	static string[] taskFlagNames = { "ui_renwu_tanhao", "ui_renwu_wenhao_hui", "ui_renwu_wenhao" };
	public static Texture2D delayAniTexture;
	public static Texture2D gameLevelTexture;

	/// <summary>
	/// Each Load...(true) loads its textures from Resources/UI/ and each Load...(false) unloads them.
	/// </summary>
	static Texture2D LoadTexture(string name, bool load, Texture2D old)
	{
		if (old != null)
		{
			Resources.UnloadAsset(old);
		}
		return load ? (Texture2D)Resources.Load("UI/" + name, typeof(Texture2D)) : null;
	}

	public static void LoadUIBaseTexture(bool load)
	{
		foreach (string name in uibaseNames)
		{
			Texture2D tex;
			uibaseTextureDict.TryGetValue(name, out tex);
			uibaseTextureDict[name] = LoadTexture(name, load, tex);
		}
		if (!load)
		{
			uibaseTextureDict.Clear();
		}
		//公共字体、按钮式样和贴图随基础界面贴图一起加载和释放
		CommonFont.Load(load);
		CommonStyle.Load(load);
		CommonTexture2.Load(load);
	}

	public static void LoadLogoTexture(bool load)
	{
		logoTexture = LoadTexture("logo", load, logoTexture);
		if (load)
		{
			logoEffectMat = new Material(Shader.Find("Unlit/Transparent"));
		}
	}

	public static void LoadUserLoginTexture(bool load)
	{
		userLoginTexture = LoadTexture("denglu_beijing", load, userLoginTexture);
	}

	public static void LoadTaskFlagTexture(bool load)
	{
		for (int i = 0; i < taskFlagNames.Length; i++)
		{
			taskFlagTexture[i] = LoadTexture(taskFlagNames[i], load, taskFlagTexture[i]);
		}
	}

	public static void LoadDelayAniTexturn(bool load)
	{
		delayAniTexture = LoadTexture("ui_jiazai", load, delayAniTexture);
	}

	public static void LoadGameLevelTexture(bool load)
	{
		gameLevelTexture = LoadTexture("game_level", load, gameLevelTexture);
	}
	#endregion

	#region 图标
	static Dictionary<string, GameResource> iconDict = new Dictionary<string, GameResource>();

	/// <summary>
	/// An icon image from S_DIR + "i/" + name + ".i", shared and counted: each GetIcon needs one
	/// FreeIcon. Without the file the icon is a blank w x h texture.
	/// </summary>
	public static Texture2D GetIcon(string name, int w = 1, int h = 1, bool mipmap = false, bool linear = false)
	{
		if (name == null)
		{
			return null;
		}
		GameResource res;
		if (iconDict.TryGetValue(name, out res))
		{
			res.Process(true);
			return res.tex;
		}
		Texture2D tex = new Texture2D(w, h, TextureFormat.ARGB32, mipmap, linear);
		string file = S_DIR + "i/" + name + ".i";
		if (File.Exists(file))
		{
			tex.LoadImage(File.ReadAllBytes(file));
		}
		iconDict[name] = new GameResource(tex, GameResource.RES_TEXTURE);
		return tex;
	}

	public static void FreeIcon(string name)
	{
		GameResource res;
		if (name != null && iconDict.TryGetValue(name, out res) && res.Process(false))
		{
			iconDict.Remove(name);
		}
	}
	#endregion

	#region 加载提示
	/// <summary>
	/// The tip the loading screen shows, and the tips for the player's level it is picked from.
	/// </summary>
	public static string curLoadingTips;
	public static List<string> aLoadingTips;

	/// <summary>
	/// A random tip, or null when there is none.
	/// </summary>
	public static string GetLoadingTips()
	{
		if (aLoadingTips == null || aLoadingTips.Count == 0)
		{
			return null;
		}
		return aLoadingTips[Random.Range(0, aLoadingTips.Count)];
	}
	#endregion

	#region 资源名
	static Dictionary<int, string> resourceNameDict = new Dictionary<int, string>();

	/// <summary>
	/// Reads the resource name table ti_ziyuan.dat: a short count, then an int id and a string name each.
	/// </summary>
	public static void LoadAllResourcesNameFromDat()
	{
		resourceNameDict.Clear();
		FileIO io = new FileIO("ti_ziyuan.dat", true);
		if (io.CheckFile())
		{
			int len = io.GetShort();
			for (int i = 0; i < len; i++)
			{
				int id = io.GetInt();
				resourceNameDict[id] = io.GetString();
			}
		}
		io.Close();
	}

	/// <summary>
	/// The name of a model, icon or other resource by its id; empty when the table has no such id.
	/// </summary>
	public static string GetResourceName(int id)
	{
		string name;
		return resourceNameDict.TryGetValue(id, out name) ? name : string.Empty;
	}
	#endregion
}

using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The way into the world for in-world tests, with the replies of stubs/GameServer/replies/world.txt:
/// the local player is unit 1001 (role 1001 测试角色, level 10, profession 1 战士, camp 1; 100
/// diamonds, 1000 gold, 5000 silver) at (10,0,10) in the town scene 1 新手村. Other units come by
/// the town frame update 12101 (WorldTests.PasserbyReply: answering the move request 2100), their
/// models by ti_ziyuan.dat ids (1 = nan_zhanshi). The models, scene and skill files the client reads
/// from its data folder come with the first-run install (Resources/AllRes).
/// </summary>
public sealed partial class GameRun
{
	/// <summary>
	/// An asset file the client reads from its data folder (Resource.S_DIR), as install or update
	/// would have put it there: "a/NAME" a model, "sc/NAME" a scene. The engine stand-in reads any
	/// file as a bundle whose main asset is a blank model prefab, so the file is empty. A unit whose model
	/// file is missing never finishes loading and holds up every unit born after it.
	/// </summary>
	public void Asset(string path)
	{
		string file = Resource.S_DIR + path;
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllBytes(file, new byte[0]);
	}

	/// <summary>
	/// Logo → login → announcement closed → 进入游戏 (game server, role list) until the role screen
	/// takes clicks (the shown role's model has loaded).
	/// </summary>
	public void ToRoleList()
	{
		// An awaited reply the last run left (input stays off while it lasts) counts as come.
		typeof(MessageHandler).GetField("reqState", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
		// The client tells the login server from the game server ({PORT}) by address, so the login
		// server gets a port of its own.
		MessageHandler.loginPort = Server.Listen(0);
		Login();
		Click("确定");
		Click("进入游戏");
		Assert.True(Until(() => PlayerManager.curShowRoleGameObj != null && !NetworkReqGUI.isShow), "no role screen | " + Log);
	}

	/// <summary>
	/// ToRoleList, then 开始 with role 1001 → scene load, until the game loop runs with the local
	/// player in the scene and the HUD drawn (about 45 frames in all).
	/// </summary>
	public void EnterWorld()
	{
		ToRoleList();
		Click("开始");
		Assert.True(Until(() => Control.gameStatus == Control.STATUS_GAMELOOP && PlayerManager.playerGameObject != null), "not in the world | " + Log);
		Frames(2);
	}

	/// <summary>
	/// Clicks a HUD icon button (FightGUI; the icons carry no text), first opening or closing the
	/// 更多 menu when the button sits in a list that only shows with the menu open or closed.
	/// </summary>
	public void ClickHud(BtnFunc func)
	{
		object fight = Control.fightGUI;
		object btn = Field<System.Collections.IDictionary>(fight, "allBtns")[func];
		Assert.True(btn != null, "no HUD button " + func);
		string area = Field<object>(btn, "showArea").ToString();
		bool inMenu = area == "bottom_1" || area == "bottom_2" || area == "bottomRight_1";
		bool underMenu = area == "bottom_3" || area == "bottomRight_2";
		if ((inMenu || underMenu) && inMenu != Field<bool>(fight, "isMenuShow_1"))
		{
			Rect more = Field<Rect[]>(fight, "playerRectsScene")[26];
			Host.Click(more.center.x, more.center.y);
			Frames(30);
		}
		Rect r = Field<Rect>(btn, "rect");
		Assert.True(r.x >= 0 && r.y >= 0 && r.xMax <= Screen.width && r.yMax <= Screen.height, func + " not whole on the screen: " + r);
		Host.Click(r.center.x, r.center.y);
		Frames(3);
	}

	/// <summary>What the engine wrote to stderr (where it logs a script's exceptions) while act ran.</summary>
	public static string StdErr(System.Action act)
	{
		TextWriter stderr = System.Console.Error;
		StringWriter errors = new StringWriter();
		System.Console.SetError(errors);
		try
		{
			act();
		}
		finally
		{
			System.Console.SetError(stderr);
		}
		return errors.ToString();
	}

	/// <summary>An instance field of o, private ones too.</summary>
	public static T Field<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
	}

	/// <summary>The HUD's button for a module (the icon buttons carry no text; ButtonList hands its function to FightGUI).</summary>
	public static void Menu(BtnFunc func) { Control.fightGUI.GUIEvent((int)func); }

	/// <summary>The HUD's 福利 button, with the activity buttons the server pushed on entering (14902).</summary>
	public void OpenWelfare()
	{
		Assert.True(Until(() => Control.rechargeAwardsManager.actBtnList.Count > 0), Log);
		Menu(BtnFunc.fuli);
	}

	/// <summary>A tip holds the focus until it goes.</summary>
	public void TipGone(string tip)
	{
		Assert.True(Sees(tip), tip + "\n" + Drawn());
		Assert.True(Until(() => !Texts.Contains(tip)));
	}
}

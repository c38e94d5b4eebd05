using System.IO;
using UnityEngine;
using Xunit;

/// <summary>J63 leaderboards, J64 helper, J65 GM commands, J66 feedback and screenshot, J67 menus,
/// guides and newly opened systems: in the world, with world.txt and misc.txt.</summary>
public class MiscTests
{
	static GameRun InWorld()
	{
		GameRun game = new GameRun(GameRun.Replies("world.txt") + GameRun.Replies("misc.txt"));
		game.EnterWorld();
		return game;
	}

	[Fact]
	public void RankButtonShowsTheBoardAndARowsMenuAddsAFriend()
	{
		using (GameRun game = InWorld())
		{
			game.ClickHud(BtnFunc.paihang);
			Assert.True(game.Received("2600 RANK_INIT"), game.Log);
			Assert.True(game.Received("2601 RANK_GET_DATA int:1"), game.Log);
			Assert.True(game.Sees("路人甲"), GameRun.Drawn());
			Assert.Contains("龙枪卫", game.Texts);
			Assert.Contains("您的排名:2", game.Texts);
			Assert.Contains("您的等级:10", game.Texts);
			// A row's menu: 添加好友 asks the server to add 路人甲 as a friend. The menu closes in its
			// own draw and draws on, and nothing throws (the engine logs an exception to stderr).
			game.Click("路人甲");
			Assert.DoesNotContain("Exception", GameRun.StdErr(() => game.Click("添加好友")));
			Assert.True(game.Received("3201 SOCIAL_ADD string:\"路人甲\" int:2001 byte:1"), game.Log);
			// The second sub-board has no rows yet: its request goes out and the player is not on it.
			game.Click("等级榜");
			game.Click("战力排行");
			Assert.True(game.Received("2601 RANK_GET_DATA int:2"), game.Log);
			Assert.True(game.Sees("您尚未上榜,请多加努力!"), GameRun.Drawn());
		}
	}

	[Fact]
	public void HelperShowsGrowthScheduleWeekAndAnnouncements()
	{
		using (GameRun game = InWorld())
		{
			// The announcements are the update log the server pushed on entering (10605).
			game.ClickHud(BtnFunc.zhuchengxiaozhushou);
			Assert.True(game.Sees("我要变强"), GameRun.Drawn());
			Assert.Contains("看看谁是最强的侠客", game.Texts);
			// Today's activities leave out the one above the player's level (跨服争霸, level 20).
			game.Click("日程");
			Assert.True(game.Sees("20:00-21:00"), GameRun.Drawn());
			Assert.Contains("世界BOSS", game.Texts);
			Assert.DoesNotContain("跨服争霸", game.Texts);
			// The week lists both by start time; a cell opens the activity's details.
			game.Click("周历");
			Assert.True(game.Sees("跨服争霸"), GameRun.Drawn());
			Assert.True(game.Texts.IndexOf("10:00") < game.Texts.IndexOf("20:00"));
			game.Click("世界BOSS");
			Assert.True(game.Sees("20:00:00-21:00:00"), GameRun.Drawn());
			Assert.Contains("团队", game.Texts);
			Host.Click(5, 700);
			game.Frames(3);
			Assert.Null(Control.guiManager.FindGUI(GUIDef.GUI_HelperWeekDetailGUI));
			game.Click("公告");
			Assert.True(game.Sees("周末双倍经验，不要错过"), GameRun.Drawn());
			// 前往 on a growth entry opens its system in place of the helper.
			game.Click("成长");
			game.Click("前往");
			Assert.True(game.Received("2600 RANK_INIT"), game.Log);
			Assert.Null(Control.guiManager.FindGUI(GUIDef.GUI_HelperMainGUI));
			Assert.NotNull(Control.guiManager.FindGUI(GUIDef.GUI_RankBoardGUI));
		}
	}

	/// <summary>The HUD's chat: a line typed into the world channel and sent.</summary>
	static void Chat(GameRun game, string line)
	{
		if (Control.guiManager.FindGUI(GUIDef.GUI_ChatMainGUI) == null)
		{
			Control.fightGUI.GUIEvent(202);
		}
		game.Click("发送消息到世界频道");
		game.Type(1, line);
		game.Click("发送");
	}

	/// <summary>Taps the chat window's close button.</summary>
	static void CloseChat()
	{
		GuiData chat = Control.guiManager.FindGUI(GUIDef.GUI_ChatMainGUI).GetGUIData();
		Host.Click(chat.x + 565, chat.y + 35);
	}

	[Fact]
	public void GmHelpListsTheCommandsAndSendsOneWithCheckedParameters()
	{
		using (GameRun game = InWorld())
		{
			// The first $ line fetches the command list, then $help opens the command window.
			Chat(game, "$help");
			Assert.True(game.Received("4000 GM_INIT_CMD_LIST"), game.Log);
			Assert.True(game.Sees("指令分类列表"), GameRun.Drawn());
			game.Click("角色");
			game.Click("添加物品");
			Assert.True(game.Sees("<数量>："), GameRun.Drawn());
			// A parameter of the wrong type shows the command's format and sends nothing.
			game.Type(2, "1001");
			game.Type(3, "x");
			game.Click("发送指令");
			Assert.True(game.Sees("命令提示：\n<道具id> <数量>"), GameRun.Drawn());
			game.Click("确定");
			game.Type(3, "5");
			game.Click("发送指令");
			Assert.True(game.Received("4001 GM_EXEC_CMD int:101 string:\"$additem\u001F1001\u001F5\""), game.Log);
			Assert.True(game.Sees("返回的json：\n{\"result\":\"ok\"}"), GameRun.Drawn());
		}
	}

	[Fact]
	public void FeedbackIsCheckedAndSentAndTheScreenshotPanelSavesAPicture()
	{
		using (GameRun game = InWorld())
		{
			// Settings → 联系客服: an empty message is refused before any request.
			game.ClickHud(BtnFunc.shezhi);
			game.Click("联系客服");
			Assert.True(game.Sees("提交BUG"), GameRun.Drawn());
			game.Click("发送");
			Assert.True(game.Sees("请输入内容！"));
			Assert.True(game.Until(() => !game.Texts.Contains("请输入内容！")));
			game.Click("游戏建议");
			game.Type(1, "希望增加更多副本");
			game.Click("发送");
			Assert.True(game.Received("4002 FEEDBACK short:3 string:\"希望增加更多副本\""), game.Log);
			Assert.True(game.Sees("您的问题已提交成功，感谢您对游戏的支持与热爱，客服人员将第一时间通过系统邮件给予回复处理，敬请留意！"), GameRun.Drawn());
			game.Click("确定");
			// The helper's 拍照截图 opens the screenshot panel; 隐藏UI hides the HUD, which stays
			// hidden after the picture is saved.
			Control.fightGUI.GUIEvent(212);
			game.Click("拍照截图");
			game.Click("隐藏UI");
			Assert.True(Control.fightGUI.HideAllUI);
			game.Click("截屏");
			Assert.True(game.Until(() => Directory.Exists(Resource.I_DIR) && Directory.GetFiles(Resource.I_DIR, "*.png").Length == 1), Resource.I_DIR);
			Assert.True(game.Sees("隐藏UI"));
			Assert.True(Control.fightGUI.HideAllUI);
		}
	}

	[Fact]
	public void RegisterWindowShowsTheTermsOfService()
	{
		using (GameRun game = new GameRun(GameRun.Replies("login.txt")))
		{
			game.OpenLogin();
			game.Click("注册");
			game.Click("《游戏服务条款》");
			Assert.True(game.Sees("游戏服务条款"), GameRun.Drawn());
			Assert.Contains(game.Texts, t => t.Contains("注册即表示同意本条款的全部内容"));
			game.Click("确定");
			Assert.True(game.Until(() => Control.guiManager.FindGUI(GUIDef.GUI_QuabeVelServiceGUI) == null));
			Assert.Contains("确定注册", game.Texts);
		}
	}

	[Fact]
	public void ALevelUpAnnouncesTheNewSystemAndItsGuideHoldsTheHudUntilFollowed()
	{
		// The GM command's answer here is the level-up to 11, where 图鉴 opens (ti_kaifang) and
		// guide 1 (ti_yindao) starts.
		string levelUp = "4001 -> 11002 short:0 int:1001 short:10 short:11 int:0 int:1200 short:1 int:0 int:100 short:0 #";
		using (GameRun game = new GameRun(GameRun.Replies("world.txt") + GameRun.Replies("misc.txt").Replace("4001 -> 14001", levelUp)))
		{
			game.EnterWorld();
			game.ClickHud(BtnFunc.tujian);
			Assert.True(game.Sees("11级开放！"), GameRun.Drawn());
			Assert.True(game.Until(() => !Control.guiManager.IsHaveOpenGUI()));
			Chat(game, "$addexp 100");
			Assert.True(game.Received("4001 GM_EXEC_CMD int:102 string:\"$addexp 100\""), game.Log);
			Assert.True(game.Until(() => PlayerManager.player.iLevel == 11), game.Log);
			Assert.True(game.Sees("点击这里展开更多功能"), GameRun.Drawn());
			// The banner waits for the chat window to close.
			CloseChat();
			Assert.True(game.Sees("开启新系统 [图鉴]"), GameRun.Drawn());
			// While the guide runs, a HUD button outside its mark does nothing.
			game.ClickHud(BtnFunc.shangcheng);
			Assert.Null(Control.guiManager.FindGUI(GUIDef.GUI_StoreBusinessGUI));
			Assert.True(Control.myGuideManager.IsGuiding);
			// The marked button (更多) ends the guide; the banner then closes on its own.
			Host.Click(1159 + 56, 591 + 56);
			game.Frames(3);
			Assert.False(Control.myGuideManager.IsGuiding);
			Assert.True(game.Until(() => !game.Texts.Contains("开启新系统 [图鉴]")));
			Assert.True(game.Until(() => !game.Texts.Contains("点击这里展开更多功能")));
		}
	}

	[Fact]
	public void ANewItemInTheGuideTableOpensTheUsePromptWhoseButtonUsesIt()
	{
		// An empty bag comes on entering; the GM command's answer puts a new copper box (in
		// ti_yindao_wupin) into bag slot 1.
		string bag = "604 -> 11300 short:0 byte:1 short:40 short:16 short:0\n"
			+ "4001 -> 11305 short:0 byte:1 short:1 short:1 long:1011 int:50100001 string:\"铜宝箱\" byte:1 string:icon_tongbaoxiang string:\"\" string:\"打开可获得银币\""
			+ " short:5 short:1 short:0 short:0 short:1 int:0 int:0 short:1 short:0 int:0 byte:3 short:1 short:99 int:10 int:0 short:0 int:-1\n";
		using (GameRun game = new GameRun(GameRun.Replies("world.txt") + GameRun.Replies("misc.txt") + bag))
		{
			game.EnterWorld();
			Chat(game, "$additem 50100001 1");
			game.Click("确定");
			Assert.True(game.Until(() => Control.guiManager.FindGUI(GUIDef.GUI_GetPropsTipsGUI) == null));
			CloseChat();
			// The prompt waits for the windows to close, then its button (立即使用) opens the box.
			Assert.True(game.Sees("立即使用"), GameRun.Drawn());
			game.Click("立即使用");
			Assert.True(game.Received("1205 USE_TREASURE_BOX long:1011 short:1"), game.Log);
		}
	}
}

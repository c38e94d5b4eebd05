using UnityEngine;
using Xunit;

/// <summary>J63 leaderboards, J64 helper, J65 GM commands, J66 feedback and screenshot, J67 menus,
/// guides and newly opened systems: in the world, with world.txt and misc.txt.</summary>
public class MiscTests
{
	static GameRun InWorld(string extra = "")
	{
		GameRun game = new GameRun(GameRun.Replies("world.txt") + GameRun.Replies("misc.txt") + extra);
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
			Assert.True(game.Sees("路人甲"), string.Join(" | ", game.Texts));
			Assert.Contains("龙枪卫", game.Texts);
			Assert.Contains("您的排名:2", game.Texts);
			Assert.Contains("您的等级:10", game.Texts);
			// A row's menu: 添加好友 asks the server to add 路人甲 as a friend.
			game.Click("路人甲");
			game.Click("添加好友");
			Assert.True(game.Received("3201 SOCIAL_ADD string:\"路人甲\" int:2001 byte:1"), game.Log);
			// The second sub-board has no rows yet: its request goes out and the player is not on it.
			game.Click("等级榜");
			game.Click("战力排行");
			Assert.True(game.Received("2601 RANK_GET_DATA int:2"), game.Log);
			Assert.True(game.Sees("您尚未上榜,请多加努力!"), string.Join(" | ", game.Texts));
		}
	}

	[Fact]
	public void HelperShowsGrowthScheduleWeekAndAnnouncements()
	{
		using (GameRun game = InWorld())
		{
			// The announcements come with the update log the server sends after entering.
			Control.dailyLoginManager.InitPostData(true, null);
			Assert.True(game.Received("605 INIT_UPDATE_LOG"), game.Log);
			game.ClickHud(BtnFunc.zhuchengxiaozhushou);
			Assert.True(game.Sees("我要变强"), string.Join(" | ", game.Texts));
			Assert.Contains("看看谁是最强的侠客", game.Texts);
			// Today's activities leave out the one above the player's level (跨服争霸, level 20).
			game.Click("日程");
			Assert.True(game.Sees("20:00-21:00"), string.Join(" | ", game.Texts));
			Assert.Contains("世界BOSS", game.Texts);
			Assert.DoesNotContain("跨服争霸", game.Texts);
			// The week lists both by start time; a cell opens the activity's details.
			game.Click("周历");
			Assert.True(game.Sees("跨服争霸"), string.Join(" | ", game.Texts));
			Assert.True(game.Texts.IndexOf("10:00") < game.Texts.IndexOf("20:00"));
			game.Click("世界BOSS");
			Assert.True(game.Sees("20:00:00-21:00:00"), string.Join(" | ", game.Texts));
			Assert.Contains("团队", game.Texts);
			Host.Click(5, 700);
			game.Frames(3);
			Assert.Null(Control.guiManager.FindGUI(GUIDef.GUI_HelperWeekDetailGUI));
			game.Click("公告");
			Assert.True(game.Sees("周末双倍经验，不要错过"), string.Join(" | ", game.Texts));
			// 前往 on a growth entry opens its system in place of the helper.
			game.Click("成长");
			game.Click("前往");
			Assert.True(game.Received("2600 RANK_INIT"), game.Log);
			Assert.Null(Control.guiManager.FindGUI(GUIDef.GUI_HelperMainGUI));
			Assert.NotNull(Control.guiManager.FindGUI(GUIDef.GUI_RankBoardGUI));
		}
	}

	[Fact]
	public void Explore()
	{
		using (GameRun game = InWorld())
		{
			Control.fightGUI.GUIEvent(202);
			game.Click("发送消息到世界频道");
			game.Type(1, "$help");
			game.Click("发送");
			Assert.True(game.Received("4000 GM_INIT_CMD_LIST"), game.Log);
			Assert.True(game.Sees("指令分类列表"), string.Join(" | ", game.Texts));
			System.Console.WriteLine("GM " + string.Join(" | ", Host.LastFrame.ConvertAll(d => d.Kind + ":" + d.Text + d.Rect)));
			game.Click("角色");
			System.Console.WriteLine("GM2 " + string.Join(" | ", game.Texts));
			game.Click("添加物品");
			System.Console.WriteLine("GM3 " + string.Join(" | ", Host.LastFrame.ConvertAll(d => d.Kind + ":" + d.Text + d.Rect)));
			game.Type(2, "1001");
			game.Type(3, "x");
			game.Click("发送指令");
			System.Console.WriteLine("GM4 " + string.Join(" | ", game.Texts));
			game.Frames(5);
			System.Console.WriteLine("GM5 " + string.Join(" | ", game.Texts));
			System.Console.WriteLine(game.Log);
		}
	}
}

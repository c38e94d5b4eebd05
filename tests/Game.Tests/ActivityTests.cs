using UnityEngine;
using Xunit;

/// <summary>J52 team athletics, J53 play and cross-server entrances, J54 factions, J55 wulin party,
/// J56 dig treasure, J57 collection, kill-monster and camp-reward activities: in the world, with
/// world.txt and activities.txt.</summary>
public class ActivityTests
{
	static GameRun InWorld(string from = null, string to = null)
	{
		string replies = GameRun.Replies("world.txt") + GameRun.Replies("activities.txt");
		if (from != null)
		{
			Assert.Contains(from, replies);
			replies = replies.Replace(from, to);
		}
		GameRun game = new GameRun(replies);
		// What a fresh client has of these jobs' data (static, and tests share one process).
		AthleticsTeamManager.isHadGetInfo = false;
		Control.athleticsTeamManager.Clear();
		AthleticsGUI.staticInfo = null;
		AthleticsGUI.teamState = 0;
		game.EnterWorld();
		return game;
	}

	/// <summary>The HUD's button for a module (the icon buttons carry no text).</summary>
	static void Menu(BtnFunc func) { Control.fightGUI.GUIEvent((int)func); }

	static string Drawn(GameRun game) { return string.Join(" | ", game.Texts); }

	/// <summary>A tip holds the focus until it goes.</summary>
	static void TipGone(GameRun game, string tip)
	{
		Assert.True(game.Sees(tip), tip + " | " + Drawn(game));
		Assert.True(game.Until(() => !game.Texts.Contains(tip)));
	}

	[Fact]
	public void ActivityEntranceShowsTheFirstModesRewardsAndEntersIt()
	{
		using (GameRun game = InWorld())
		{
			Menu(BtnFunc.huodong);
			Assert.True(game.Received("2410 GET_REWARD_SHOW_INFO int:0 int:1"), game.Log);
			Assert.True(game.Sees("可能获得奖励"), Drawn(game));
			Assert.Contains("组队副本", game.Texts);
			Assert.Contains("组队副本开放", game.Texts);
			game.Click("进入");
			Assert.True(game.Until(() => Control.guiManager.FindGUI(GUIDef.GUI_TeamFubenGUI) != null), Drawn(game));
		}
	}

	[Fact]
	public void CrossServerEntranceTellsTheLevelAndTheComingSoonMode()
	{
		using (GameRun game = InWorld())
		{
			Menu(BtnFunc.kuafu);
			Assert.True(game.Sees("群龙盛宴"), Drawn(game));
			// 群龙盛宴 (level 15) is the fourth icon of the first row: a first tap selects it, a second enters.
			Host.Click(1015, 170);
			Assert.True(game.Until(() => game.Texts.Exists(t => t.StartsWith("跨服公会赛每周五"))), Drawn(game));
			Host.Click(1015, 170);
			TipGone(game, "角色达到15级开启");
			// 跨服阵营战 (not open yet) starts the second row.
			Host.Click(265, 390);
			game.Frames(3);
			Host.Click(265, 390);
			TipGone(game, "跨服阵营战暂未开放，敬请期待！");
		}
	}

	[Fact]
	public void TeamAthleticsFoundsATeamForTheFee()
	{
		using (GameRun game = InWorld())
		{
			Menu(BtnFunc.zhanduijingji);
			Assert.True(game.Received("1500 GET_ARENA_INFO byte:0"), game.Log);
			Assert.True(game.Sees("青铜"), Drawn(game));
			game.Click("创建战队");
			game.Type(1, "风云战队");
			game.Click("确定");
			Assert.True(game.Received("1501 CREATE_ARENA string:\"风云战队\""), game.Log);
			TipGone(game, "队伍创建成功!");
			Assert.Equal(50, PlayerManager.player.iDiamond);
			Assert.True(game.Received("1500 GET_ARENA_INFO byte:1"), game.Log);
		}
	}

	/// <summary>The team of the athletics replies: 7001 风云战队, led by the player, with 路人甲.</summary>
	const string Team = "int:600 short:1 long:7001 string:\"风云战队\" int:1001 int:1001 int:3 int:1 byte:0 int:1 int:2 int:30 short:2 int:1001 string:\"测试角色\" int:1 short:10 int:3 int:1 byte:1 int:2001 string:\"路人甲\" int:1 short:12 int:2 int:2 byte:1";

	[Fact]
	public void TeamAthleticsLeaderMatchesFightsAndSeesTheResult()
	{
		using (GameRun game = InWorld("int:600 short:0", Team))
		{
			game.Asset("a/nan_zhanshi");
			Menu(BtnFunc.zhanduijingji);
			Assert.True(game.Sees("风云战队"), Drawn(game));
			Assert.Contains("3胜-1负", game.Texts);
			Assert.Contains("本周获得：30", game.Texts);
			game.Click("匹配");
			Assert.True(game.Received("1508 MATCH_ARENA byte:0"), game.Log);
			game.Click("参战");
			Assert.True(game.Received("1510 JOIN_ARENA_FIGHT"), game.Log);
			Assert.True(game.Until(() => Control.guiManager.FindGUI(GUIDef.GUI_AthleticsCalcGUI) != null), Drawn(game));
			Assert.True(game.Sees("天下战队"), Drawn(game));
			Assert.Contains("+25", game.Texts);
			Assert.Contains("张三", game.Texts);
			Assert.Equal(1200, PlayerManager.player.iJinBi);
			game.Click("确定");
			Assert.True(game.Received("2011"), game.Log);
		}
	}

	[Fact]
	public void FactionOverviewTransfersTheFactionAndVotesForTheLeader()
	{
		using (GameRun game = InWorld())
		{
			Menu(BtnFunc.zhenying);
			Assert.True(game.Received("3800 INIT_HORDE"), game.Log);
			Assert.True(game.Sees("阵营平均等级：8"), Drawn(game));
			Assert.Contains("路人甲", game.Texts);
			Assert.Contains("空缺", game.Texts);
			game.Click("转移");
			game.Click("确定");
			Assert.True(game.Received("3802 TRANSFER_HORDE short:2"), game.Log);
			Assert.True(game.Until(() => PlayerManager.player.bCamp == 2));
			Assert.Equal(80, PlayerManager.player.iDiamond);
			Assert.True(game.Until(() => game.Texts.Exists(t => t.Contains("极天斗府"))), Drawn(game));
			game.Click("盟主选拔");
			Assert.True(game.Received("3803 HORDE_VOTE_INIT"), game.Log);
			Assert.True(game.Sees("选出本阵营的盟主"), Drawn(game));
			Assert.Contains("60.00%", game.Texts);
			game.Click("投票");
			Assert.True(game.Received("3804 HORDE_VOTE int:2001"), game.Log);
			TipGone(game, "路人甲感谢您的投票！");
			Assert.Null(Control.guiManager.FindGUI(GUIDef.GUI_HordeVoteGUI));
		}
	}

	[Fact]
	public void FactionVoteIsClosedToPlayersBelowTheAverageLevel()
	{
		using (GameRun game = InWorld("float:0.35 float:0.1 short:8", "float:0.35 float:0.1 short:20"))
		{
			Menu(BtnFunc.zhenying);
			game.Click("盟主选拔");
			Assert.True(game.Sees("投票"), Drawn(game));
			game.Click("投票");
			game.Frames(20);
			Assert.DoesNotContain("HORDE_VOTE int", game.Log);
		}
	}

	[Fact]
	public void FactionWelfareAndActivityTabsOpenTheShopAndTheTasks()
	{
		using (GameRun game = InWorld())
		{
			Menu(BtnFunc.zhenying);
			game.Click("活\n动");
			Assert.True(game.Received("3808 HORDE_ACTIVITY_INIT"), game.Log);
			Assert.True(game.Sees("每周六 20:00"), Drawn(game));
			game.Click("发起");
			TipGone(game, "暂未开放，敬请期待！");
			game.Click("参与");
			Assert.True(game.Until(() => Control.guiManager.FindGUI(GUIDef.GUI_TaskGUI) != null), Drawn(game));
			Control.guiManager.CloseGUI(GUIDef.GUI_TaskGUI);
			game.Click("福\n利");
			Assert.True(game.Received("3805 HORDE_WELFARE_INIT"), game.Log);
			Assert.True(game.Sees("荣誉兑换道具"), Drawn(game));
			// The last row is the faction shop.
			game.Click("打开");
			Assert.True(game.Received("3300 NPC_SELL_LIST int:3001"), game.Log);
		}
	}

	[Fact]
	public void FactionTreasuryDrawsAPrizeAndLogsIt()
	{
		using (GameRun game = InWorld())
		{
			// The faction entry of an item's source list opens the treasury this way.
			Control.hordeManager.OpenHordeTreasureGUI();
			Assert.True(game.Received("3806 HORDE_TREASURE_INIT"), game.Log);
			Assert.True(game.Sees("阵营神兵"), Drawn(game));
			Assert.Contains("5000", game.Texts);
			Assert.Contains("2", game.Texts);
			game.Click("抽奖");
			Assert.True(game.Received("3807 HORDE_SWEEPSTAKE"), game.Log);
			Assert.True(game.Sees("4500"), Drawn(game));
			Assert.Contains("1", game.Texts);
		}
	}

	[Fact]
	public void FactionTreasuryWithNoDrawsLeftSendsNothing()
	{
		using (GameRun game = InWorld("3806 -> 13806 short:0 short:2", "3806 -> 13806 short:0 short:0"))
		{
			Control.hordeManager.OpenHordeTreasureGUI();
			Assert.True(game.Sees("阵营神兵"), Drawn(game));
			game.Click("抽奖");
			TipGone(game, "今日抽奖次数已用完，请明日再来！");
			Assert.DoesNotContain("HORDE_SWEEPSTAKE", game.Log);
		}
	}

	[Fact]
	public void APlayerWithoutAFactionChoosesOne()
	{
		using (GameRun game = InWorld("int:1001 byte:1 short:0 int:100", "int:1001 byte:0 short:0 int:100"))
		{
			Menu(BtnFunc.zhenying);
			TipGone(game, "完成主线任务后，即可选择加入阵营！");
			// Nothing in the client opens the choice yet.
			Control.guiManager.OpenGUI(new HordeChooseGUI());
			Assert.True(game.Sees("八方飞意，无人无我应天行！"), Drawn(game));
			game.Click("加入我们");
			Assert.True(game.Received("3801 JOIN_HORDE short:1"), game.Log);
			Assert.True(game.Until(() => PlayerManager.player.bCamp == 1));
			Assert.True(game.Received("3800 INIT_HORDE"), game.Log);
			Assert.Null(Control.guiManager.FindGUI(GUIDef.GUI_HordeChooseGUI));
		}
	}
}

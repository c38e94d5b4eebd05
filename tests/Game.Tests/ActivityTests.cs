/*
 * Tests that drive the game client through its activity, athletics, faction, welfare and guild-war
 * screens against scripted server replies. InWorld builds each run from world.txt and
 * activities.txt, can rewrite one reply fragment, resets the static athletics state and enters the
 * world. Each test then opens a menu or window, clicks through it and checks three things: the
 * requests in the log (Received), the drawn texts (Sees, Texts) and the player's fields. Some
 * tests check a refused action instead, by asserting that a request never reaches the log.
 */
using UnityEngine;
using Xunit;

/// <summary>J52 team athletics, J53 play and cross-server entrances, J54 factions, J55 wulin party,
/// J56 dig treasure, J57 collection, kill-monster and camp-reward activities: in the world, with
/// world.txt and activities.txt.</summary>
public class ActivityTests
{
	/// <summary>
	/// Builds a run with an optional reply rewrite. The Assert.Contains makes a fragment that is
	/// missing from the reply files fail here, instead of running the test on the unchanged
	/// replies.
	/// </summary>
	static GameRun InWorld(string from = null, string to = null)
	{
		string replies = GameRun.Replies("world.txt") + GameRun.Replies("activities.txt");
		if (from != null)
		{
			Assert.Contains(from, replies);
			// string.Replace changes every occurrence, so from must be specific enough to hit only
			// the intended reply.
			replies = replies.Replace(from, to);
		}
		GameRun game = new GameRun(replies);
		// What a fresh client has of these jobs' data (static, and tests share one process).
		AthleticsTeamManager.isHadGetInfo = false;
		Control.athleticsTeamManager.Clear();
		AthleticsGUI.staticInfo = null;
		AthleticsGUI.teamState = 0;
		// The resets come before EnterWorld, so anything the entry replies set is kept rather than
		// cleared.
		game.EnterWorld();
		return game;
	}

	[Fact]
	public void ActivityEntranceShowsTheFirstModesRewardsAndEntersIt()
	{
		using (GameRun game = InWorld())
		{
			GameRun.Menu(BtnFunc.huodong);
			Assert.True(game.Received("2410 GET_REWARD_SHOW_INFO int:0 int:1"), game.Log);
			Assert.True(game.Sees("可能获得奖励"), GameRun.Drawn());
			Assert.Contains("组队副本", game.Texts);
			Assert.Contains("组队副本开放", game.Texts);
			// The first mode counts as entered once its team dungeon window exists; Until polls
			// for it frame by frame.
			game.Click("进入");
			Assert.True(game.Until(() => Control.guiManager.FindGUI(GUIDef.GUI_TeamFubenGUI) != null), GameRun.Drawn());
		}
	}

	[Fact]
	public void CrossServerEntranceTellsTheLevelAndTheComingSoonMode()
	{
		using (GameRun game = InWorld())
		{
			GameRun.Menu(BtnFunc.kuafu);
			Assert.True(game.Sees("群龙盛宴"), GameRun.Drawn());
			// 群龙盛宴 (level 15) is the fourth icon of the first row: a first tap selects it, a second enters.
			Host.Click(1015, 170);
			// Waiting for the mode's description makes sure the first tap has selected the icon
			// before the second tap.
			Assert.True(game.Until(() => game.Texts.Exists(t => t.StartsWith("跨服公会赛每周五"))), GameRun.Drawn());
			Host.Click(1015, 170);
			game.TipGone("角色达到15级开启");
			// 跨服阵营战 (not open yet) starts the second row.
			Host.Click(265, 390);
			// Three frames pass between the two taps on this icon.
			game.Frames(3);
			Host.Click(265, 390);
			game.TipGone("跨服阵营战暂未开放，敬请期待！");
		}
	}

	[Fact]
	public void TeamAthleticsFoundsATeamForTheFee()
	{
		using (GameRun game = InWorld())
		{
			GameRun.Menu(BtnFunc.zhanduijingji);
			// The info request carries byte:0 when the window opens, and byte:1 after founding
			// (checked at the end).
			Assert.True(game.Received("1500 GET_ARENA_INFO byte:0"), game.Log);
			Assert.True(game.Sees("青铜"), GameRun.Drawn());
			game.Click("创建战队");
			game.Type(1, "风云战队");
			game.Click("确定");
			Assert.True(game.Received("1501 CREATE_ARENA string:\"风云战队\""), game.Log);
			game.TipGone("队伍创建成功!");
			// 50 diamonds are left once the founding fee is paid.
			Assert.Equal(50, PlayerManager.player.iDiamond);
			Assert.True(game.Received("1500 GET_ARENA_INFO byte:1"), game.Log);
		}
	}

	/// <summary>The team of the athletics replies: 7001 风云战队, led by the player, with 路人甲.</summary>
	const string Team = "int:600 short:1 long:7001 string:\"风云战队\" int:1001 int:1001 int:3 int:1 byte:0 int:1 int:2 int:30 short:2 int:1001 string:\"测试角色\" int:1 short:10 int:3 int:1 byte:1 int:2001 string:\"路人甲\" int:1 short:12 int:2 int:2 byte:1";

	[Fact]
	public void TeamAthleticsLeaderMatchesFightsAndSeesTheResult()
	{
		// Putting Team in place of the reply fragment makes the window open on an existing team,
		// not the founding view.
		using (GameRun game = InWorld("int:600 short:0", Team))
		{
			GameRun.Menu(BtnFunc.zhanduijingji);
			Assert.True(game.Sees("风云战队"), GameRun.Drawn());
			// The win/loss record and the weekly points are read from Team's fields.
			Assert.Contains("3胜-1负", game.Texts);
			Assert.Contains("本周获得：30", game.Texts);
			game.Click("匹配");
			Assert.True(game.Received("1508 MATCH_ARENA byte:0"), game.Log);
			game.Click("参战");
			Assert.True(game.Received("1510 JOIN_ARENA_FIGHT"), game.Log);
			Assert.True(game.Until(() => Control.guiManager.FindGUI(GUIDef.GUI_AthleticsCalcGUI) != null), GameRun.Drawn());
			Assert.True(game.Sees("天下战队"), GameRun.Drawn());
			Assert.Contains("+25", game.Texts);
			Assert.Contains("张三", game.Texts);
			Assert.Equal(1200, PlayerManager.player.iJinBi);
			game.Click("确定");
			// Confirming the result sends 2011, and the client returns to an ordinary scene
			// (EScene).
			Assert.True(game.Received("2011"), game.Log);
			Assert.True(game.Until(() => SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EScene), game.Log);
		}
	}

	[Fact]
	public void TeamAthleticsResultAfterAFailedInfoReplyStillCreditsTheAwards()
	{
		// With the window open, a failed info reply (-1) clears the cached team; a won result with
		// 200 gold follows.
		using (GameRun game = InWorld("int:600 short:0", Team + "\n1508 -> 11500 short:-1\n1508 -> 11511 short:0 byte:1 byte:1 long:7001 short:0 short:1 byte:12 int:200"))
		{
			GameRun.Menu(BtnFunc.zhanduijingji);
			Assert.True(game.Sees("风云战队"), GameRun.Drawn());
			game.Click("匹配");
			Assert.True(game.Until(() => game.Texts.Exists(t => t.Contains("您的战队取得比赛胜利！获得："))), GameRun.Drawn());
			// The gold still reaches 1200, although the failed info reply cleared the cached team
			// before the result arrived.
			Assert.Equal(1200, PlayerManager.player.iJinBi);
		}
	}

	[Fact]
	public void FactionOverviewTransfersTheFactionAndVotesForTheLeader()
	{
		using (GameRun game = InWorld())
		{
			GameRun.Menu(BtnFunc.zhenying);
			Assert.True(game.Received("3800 INIT_HORDE"), game.Log);
			Assert.True(game.Sees("阵营平均等级：8"), GameRun.Drawn());
			Assert.Contains("路人甲", game.Texts);
			Assert.Contains("空缺", game.Texts);
			game.Click("转移");
			game.Click("确定");
			// TRANSFER_HORDE carries the target faction, 2, and bCamp changes only when the reply
			// is handled, so the test waits with Until.
			Assert.True(game.Received("3802 TRANSFER_HORDE short:2"), game.Log);
			Assert.True(game.Until(() => PlayerManager.player.bCamp == 2));
			// The transfer leaves 80 diamonds.
			Assert.Equal(80, PlayerManager.player.iDiamond);
			Assert.True(game.Until(() => game.Texts.Exists(t => t.Contains("极天斗府"))), GameRun.Drawn());
			game.Click("盟主选拔");
			Assert.True(game.Received("3803 HORDE_VOTE_INIT"), game.Log);
			Assert.True(game.Sees("选出本阵营的盟主"), GameRun.Drawn());
			Assert.Contains("60.00%", game.Texts);
			game.Click("投票");
			Assert.True(game.Received("3804 HORDE_VOTE int:2001"), game.Log);
			game.TipGone("路人甲感谢您的投票！");
			// The vote window closes with the thanks tip.
			Assert.Null(Control.guiManager.FindGUI(GUIDef.GUI_HordeVoteGUI));
		}
	}

	[Fact]
	public void FactionVoteIsClosedToPlayersBelowTheAverageLevel()
	{
		// The rewrite raises the faction's average level from 8 (as shown in the overview test) to
		// 20, which puts the player below it.
		using (GameRun game = InWorld("float:0.35 float:0.1 short:8", "float:0.35 float:0.1 short:20"))
		{
			GameRun.Menu(BtnFunc.zhenying);
			game.Click("盟主选拔");
			Assert.True(game.Sees("投票"), GameRun.Drawn());
			game.Click("投票");
			game.Frames(20);
			// The substring "HORDE_VOTE int" skips HORDE_VOTE_INIT, which is still expected, and
			// catches only a cast vote. The 20 frames before the check give a vote time to be
			// sent.
			Assert.DoesNotContain("HORDE_VOTE int", game.Log);
		}
	}

	[Fact]
	public void FactionWelfareAndActivityTabsOpenTheShopAndTheTasks()
	{
		using (GameRun game = InWorld())
		{
			GameRun.Menu(BtnFunc.zhenying);
			// The tab labels hold a newline because they are drawn one character per line.
			game.Click("活\n动");
			Assert.True(game.Received("3808 HORDE_ACTIVITY_INIT"), game.Log);
			Assert.True(game.Sees("每周六 20:00"), GameRun.Drawn());
			game.Click("发起");
			game.TipGone("暂未开放，敬请期待！");
			game.Click("参与");
			Assert.True(game.Until(() => Control.guiManager.FindGUI(GUIDef.GUI_TaskGUI) != null), GameRun.Drawn());
			// Closing the task window uncovers the faction window again so its welfare tab can be
			// clicked.
			Control.guiManager.CloseGUI(GUIDef.GUI_TaskGUI);
			game.Click("福\n利");
			Assert.True(game.Received("3805 HORDE_WELFARE_INIT"), game.Log);
			Assert.True(game.Sees("荣誉兑换道具"), GameRun.Drawn());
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
			Assert.True(game.Sees("阵营神兵"), GameRun.Drawn());
			Assert.Contains("5000", game.Texts);
			// The "2" is the number of draws left; it drops to "1" after a draw.
			Assert.Contains("2", game.Texts);
			game.Click("抽奖");
			Assert.True(game.Received("3807 HORDE_SWEEPSTAKE"), game.Log);
			Assert.True(game.Sees("4500"), GameRun.Drawn());
			Assert.Contains("1", game.Texts);
		}
	}

	[Fact]
	public void FactionTreasuryWithNoDrawsLeftSendsNothing()
	{
		// The second short of the treasury reply goes from 2 to 0, so the draw button only shows a
		// tip.
		using (GameRun game = InWorld("3806 -> 13806 short:0 short:2", "3806 -> 13806 short:0 short:0"))
		{
			Control.hordeManager.OpenHordeTreasureGUI();
			Assert.True(game.Sees("阵营神兵"), GameRun.Drawn());
			game.Click("抽奖");
			game.TipGone("今日抽奖次数已用完，请明日再来！");
			Assert.DoesNotContain("HORDE_SWEEPSTAKE", game.Log);
		}
	}

	[Fact]
	public void APlayerWithoutAFactionChoosesOne()
	{
		// With the rewritten role fragment, the faction menu shows only the main-quest tip and
		// opens no window.
		using (GameRun game = InWorld("int:1001 byte:1 short:0 int:100", "int:1001 byte:0 short:0 int:100"))
		{
			GameRun.Menu(BtnFunc.zhenying);
			game.TipGone("完成主线任务后，即可选择加入阵营！");
			// Nothing in the client opens the choice yet.
			Control.guiManager.OpenGUI(new HordeChooseGUI());
			Assert.True(game.Sees("八方飞意，无人无我应天行！"), GameRun.Drawn());
			game.Click("加入我们");
			Assert.True(game.Received("3801 JOIN_HORDE short:1"), game.Log);
			// Joining with faction 1 sets bCamp and requests INIT_HORDE again. The choose window
			// must then be closed.
			Assert.True(game.Until(() => PlayerManager.player.bCamp == 1));
			Assert.True(game.Received("3800 INIT_HORDE"), game.Log);
			Assert.Null(Control.guiManager.FindGUI(GUIDef.GUI_HordeChooseGUI));
		}
	}

	/// <summary>The dig-once button: PayActivityMainGUI at (20, 20), its panel area at (265, 70), rect 7 (30, 450, 160, 80).</summary>
	const float DigX = 395, DigY = 580;

	[Fact]
	public void DigTreasureDigsOnceForFreeAndRecordsThePrize()
	{
		using (GameRun game = InWorld())
		{
			game.OpenWelfare();
			Assert.True(game.Received("2700 INIT_DIG byte:0"), game.Log);
			Assert.True(game.Sees("免费"), GameRun.Drawn());
			Assert.Contains("15", game.Texts);
			// DigX, DigY is the centre of rect 7: 20 + 265 + 30 + 160 / 2 = 395 and 20 + 70 + 450
			// + 80 / 2 = 580.
			Host.Click(DigX, DigY);
			// The dig is sent when the two-second dig animation ends.
			Assert.True(game.Received("2702 DIG int:3 byte:0"), game.Log);
			// The count drops from 15 to 14, and the free label is gone after the first dig.
			Assert.True(game.Sees("14"), GameRun.Drawn());
			Assert.DoesNotContain("免费", game.Texts);
		}
	}

	[Fact]
	public void DigTreasureWithTooFewDiamondsSendsNothing()
	{
		// The rewrite drops the free dig and raises the shown cost to 200, which the role cannot
		// pay.
		using (GameRun game = InWorld("short:1 short:15 short:10 short:90", "short:0 short:15 short:200 short:90"))
		{
			game.OpenWelfare();
			Assert.True(game.Sees("200"), GameRun.Drawn());
			Host.Click(DigX, DigY);
			game.TipGone("挖宝所需钻石不足...");
			Assert.DoesNotContain("2702 DIG", game.Log);
		}
	}

	[Fact]
	public void WulinPartyStartsWithAFreeSeatAndClaimsTheCelebrationGift()
	{
		using (GameRun game = InWorld("byte:1 int:1 short:1 byte:13 int:1000", "byte:0 int:1 short:1 byte:12 int:1000"))
		{
			game.OpenWelfare();
			game.Click("武林酒会");
			Assert.True(game.Received("4502 WINE_PARTY_INIT"), game.Log);
			Assert.True(game.Sees("路人甲"), GameRun.Drawn());
			Assert.Contains("暂无", game.Texts);
			Assert.Contains("已结束", game.Texts);
			game.Click("发起酒会");
			Assert.True(game.Sees("嘉宾座位尚未满席，确定要发起酒会吗？"), GameRun.Drawn());
			game.Click("确定");
			Assert.True(game.Received("4506 WINE_PARTY_START"), game.Log);
			Assert.True(game.Until(() => game.Texts.Exists(t => t.StartsWith("剩"))), GameRun.Drawn());
			game.Click("酒会助兴");
			Assert.True(game.Received("4504 WINE_PARTY_RECHARGE"), game.Log);
			Assert.True(game.Sees("充值100钻"), GameRun.Drawn());
			game.Click("领取");
			Assert.True(game.Received("4510 GET_AWARDS byte:0 int:1"), game.Log);
			Assert.True(game.Sees("已领取"), GameRun.Drawn());
			// Claiming the celebration gift brings the gold to 2000.
			Assert.Equal(2000, PlayerManager.player.iJinBi);
		}
	}

	[Fact]
	public void KillMonstersClaimsTheFinishedTask()
	{
		using (GameRun game = InWorld())
		{
			game.OpenWelfare();
			game.Click("杀怪送礼");
			Assert.True(game.Received("4508 KILL_MONSTERS_INIT"), game.Log);
			Assert.True(game.Sees("剿灭山贼"), GameRun.Drawn());
			// The first task is finished (12 of 10) and the second is not (0 of 1).
			Assert.Contains("(12/10)", game.Texts);
			Assert.Contains("(0/1)", game.Texts);
			// The finished task is drawn last.
			game.Click("领取");
			Assert.True(game.Received("4510 GET_AWARDS byte:1 int:1"), game.Log);
			// After the claim the list is redrawn from the reply, showing (2/10) and (2/3), and
			// the silver reaches 6000.
			Assert.True(game.Sees("(2/10)"), GameRun.Drawn());
			Assert.Contains("(2/3)", game.Texts);
			Assert.Equal(6000, PlayerManager.player.iYinBi);
		}
	}

	[Fact]
	public void CollectionWithoutTheMaterialsSendsNoClaim()
	{
		using (GameRun game = InWorld())
		{
			game.OpenWelfare();
			game.Click("收集兑换");
			Assert.True(game.Received("4509 COLLECTION_INIT"), game.Log);
			Assert.True(game.Sees("兑换神兵"), GameRun.Drawn());
			Assert.Contains("(0/2)", game.Texts);
			// With the materials at 0 of 2, claiming sends no GET_AWARDS, even after 20 frames.
			game.Click("领取");
			game.Frames(20);
			Assert.DoesNotContain("GET_AWARDS", game.Log);
		}
	}

	[Fact]
	public void CampRewardListsTheCampTaskAndAcceptsIt()
	{
		using (GameRun game = InWorld())
		{
			// The tasks the server pushed on entering (11420).
			Assert.True(game.Until(() => Control.taskManager.tasks.ContainsKey(3001)), game.Log);
			// Nothing in the client opens the camp reward windows yet.
			Control.guiManager.OpenGUI(new CampRewardOneGUI());
			Assert.True(game.Sees("【阵】阵营巡逻"), GameRun.Drawn());
			// The progress and the description come from task 3001, which the test waited for
			// above.
			Assert.Contains("当前进度(1/3)", game.Texts);
			Assert.Contains(game.Texts, t => t.Contains("巡逻阵营边境"));
			game.Click("接受");
			Assert.True(game.Received("1421 TASK_ACCEPT int:3001"), game.Log);
		}
	}

	[Fact]
	public void GuildWarShowsTheBracketAndJoinsTheBattleTeam()
	{
		using (GameRun game = InWorld())
		{
			// The guild lives in static state, so it is cleared first, and then the player's guild
			// is reported again.
			GuildManager.Reset();
			// The guild the server reports when the player has one (on joining, or its approval).
			GuildManager.InitGuildInfo(true, null);
			Assert.True(game.Until(() => GuildManager.PlayerGuild != null), game.Log);
			GameRun.Menu(BtnFunc.gonghui);
			game.Click("活\n动");
			Assert.True(game.Received("1547 GUILD_GET_ACTIVITIES_DATA"), game.Log);
			Assert.True(game.Sees("公会对战"), GameRun.Drawn());
			game.Click("查看");
			Assert.True(game.Received("1558 GET_GUILD_MATCH_INFO"), game.Log);
			Assert.True(game.Sees("玄武堂"), GameRun.Drawn());
			Assert.Contains("竞猜阶段", game.Texts);
			Assert.Contains("尚无冠军", game.Texts);
			// Closing the bracket window uncovers the activity list so its join button can be
			// clicked.
			Control.guiManager.CloseGUI(GUIDef.GUI_MatchTreeGUI);
			game.Click("参战");
			// The team info request and the join request both carry byte:6.
			Assert.True(game.Received("1562 GET_GUILD_TEAM_INFO byte:6"), game.Log);
			Assert.True(game.Sees("路人甲"), GameRun.Drawn());
			// The enemy stays hidden while the teams prepare.
			Assert.Contains("备战中", game.Texts);
			Assert.DoesNotContain("李四", game.Texts);
			game.Click("加入战斗");
			Assert.True(game.Received("1565 JOIN_GUILD_TEAM byte:6"), game.Log);
			// After joining, the button becomes a leave button, and the player's own name is
			// listed in the team.
			Assert.True(game.Sees("离开队伍"), GameRun.Drawn());
			Assert.Contains("测试角色", game.Texts);
		}
	}
}

/*
 * Drives the game client through its dungeon features using a scripted server, and checks both the
 * requests the client sends and what it draws. World builds each scenario by joining the default
 * world replies with the dungeon replies. Tests change the scenario by swapping one substring in
 * that reply text, or by appending extra replies such as Clear. OpenStage and EnterStage chain the
 * usual menu path, so a test can start at whichever step it checks.
 */
using UnityEngine;
using Xunit;

/// <summary>J46 stages, J47 team dungeon, J48 tower, J49 trials, J50 BaGua and mop-up, J51 arena.</summary>
public class DungeonTests
{
	/// <summary>Stage 102 cleared at once (2001 also answers 28102): 3 stars, silver, an item, a drop, 1 free and 1 paid flip (10 diamonds).</summary>
	const string Clear = "\n2001 -> 28102 short:0 int:102 byte:2 byte:1 float:95.5 byte:3 short:2 byte:1 int:120 byte:1 byte:2 int:50 byte:1 byte:0"
		+ " short:1 byte:1 int:13 int:1500 string:银币 string:yinbi byte:1 short:1 string:\"\" short:1 byte:2 int:2001 int:1 string:小还丹 string:xhd byte:2 short:1 string:\"\""
		+ " short:1 byte:2 int:2002 int:2 string:铁矿石 string:tks byte:1 short:1 string:\"\" short:1 byte:FREE byte:1 byte:11 int:10\n";

	/// <summary>In the world, with the bag, the VIP data and the pay-activity buttons the server pushes on entering (dungeons.txt, 604).</summary>
	static GameRun World(string dungeons = null, string world = null)
	{
		// World replies come first and dungeon replies after them, and null for either part falls
		// back to its default file.
		GameRun game = new GameRun((world ?? GameRun.Replies("world.txt")) + (dungeons ?? GameRun.Replies("dungeons.txt")));
		// Entering the world must come before any menu call, because the HUD buttons and the VIP
		// data only arrive with it.
		game.EnterWorld();
		return game;
	}

	/// <summary>The HUD's stage button, then a stage's icon on the chapter map (101 at 200,220, 102 at 450,300).</summary>
	static void OpenStage(GameRun game, int stage)
	{
		GameRun.Menu(BtnFunc.fuben);
		Assert.True(game.Sees("第一章 初入江湖"));
		// Each click lands 50 pixels right of and below the icon's corner: stage 101's icon sits
		// at 200,220, so the click goes to 250,270. Any stage other than 101 gets the click on
		// 102's icon.
		if (stage == 101) Host.Click(250, 270); else Host.Click(500, 350);
		Assert.True(game.Received("2015 GET_FUBEN_INFO int:" + stage));
	}

	static void EnterStage(GameRun game, int stage)
	{
		OpenStage(game, stage);
		game.Click("进入副本");
		// On failure the message is the full request log, showing what was sent instead.
		Assert.True(game.Received("2001 LOGIN_FUBEN int:" + stage), game.Log);
	}

	[Fact]
	public void StageChosenOnTheChapterMapShowsItsDetailsAndEnters()
	{
		using (GameRun game = World())
		{
			OpenStage(game, 102);
			Assert.Contains("青石镇外", game.Texts);
			Assert.Contains("幽暗密林", game.Texts);
			Assert.DoesNotContain("断魂崖", game.Texts);
			Assert.True(game.Sees("击败树妖"));
			game.Click("进入副本");
			Assert.True(game.Received("2001 LOGIN_FUBEN int:102"));
			// Until keeps polling until the client has switched to the checkpoint scene, which
			// only follows the enter request.
			Assert.True(game.Until(() => SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.ECheckpoint));
		}
	}

	[Fact]
	public void EnteringWithTooLittleStaminaShowsTheTipAndSendsNothing()
	{
		// Raising the short after stage 102's record from 6 to 999 makes the stage's requirement
		// higher than the player can meet.
		using (GameRun game = World(GameRun.Replies("dungeons.txt").Replace("int:102 int:1200 short:6", "int:102 int:1200 short:999")))
		{
			OpenStage(game, 102);
			game.Click("进入副本");
			Assert.True(game.Sees("体力不足，无法进入！\nTips:公会温泉可以恢复体力哦~"), GameRun.Drawn());
			// Letting 20 frames run gives a delayed send the chance to appear in the log before
			// its absence is asserted.
			game.Frames(20);
			Assert.DoesNotContain("LOGIN_FUBEN", game.Log);
		}
	}

	[Fact]
	public void ClearedStageShowsItsRewardsAndAFreeCardFlips()
	{
		// FREE becomes 1, so the cleared-stage reply grants a free flip.
		using (GameRun game = World(GameRun.Replies("dungeons.txt") + Clear.Replace("FREE", "1")))
		{
			EnterStage(game, 102);
			// Sees is given 600 only where the reward screen is awaited after entering a stage.
			Assert.True(game.Sees("通关耗时少于120秒", 600));
			Assert.Contains("小还丹", game.Texts);
			game.Click("翻牌");
			Assert.True(game.Sees("免费"));
			Host.Click(370, 330);
			// Both bytes are 0 for the free flip; the paid flip below sends byte:1 first.
			Assert.True(game.Received("8103 FLOP_CARD byte:0 byte:0"));
			Assert.True(game.Sees("铁矿石"));
			Assert.True(game.Sees("退出"));
		}
	}

	[Fact]
	public void APaidCardCostsItsPrice()
	{
		// Setting the first byte of the 18103 reply to 1 turns the flip into a paid one, and the
		// Clear reply is given FREE as 0 to match.
		string paid = GameRun.Replies("dungeons.txt").Replace("18103 short:0 byte:0 byte:0", "18103 short:0 byte:1 byte:0");
		using (GameRun game = World(paid + Clear.Replace("FREE", "0")))
		{
			EnterStage(game, 102);
			Assert.True(game.Sees("翻牌", 600));
			game.Click("翻牌");
			Assert.True(game.Sees("消耗：10"));
			// The balance is read before the card is clicked, so that the check after confirming
			// sees exactly the 10 shown as the cost.
			int diamonds = PlayerManager.player.iDiamond;
			Host.Click(370, 330);
			game.Click("确定");
			Assert.True(game.Received("8103 FLOP_CARD byte:1 byte:0"));
			Assert.True(game.Sees("铁矿石"));
			Assert.Equal(diamonds - 10, PlayerManager.player.iDiamond);
		}
	}

	[Fact]
	public void TeamDungeonShowsItsStageAndEnters()
	{
		using (GameRun game = World())
		{
			GameRun.Menu(BtnFunc.zuduifuben);
			Assert.True(game.Received("2016 GET_TEAMZONE_INFO"));
			Assert.True(game.Received("2015 GET_FUBEN_INFO int:301"));
			Assert.True(game.Sees("击败妖王"));
			Assert.Contains("组队挑战妖王", game.Texts);
			game.Click("进入");
			Assert.True(game.Received("2001 LOGIN_FUBEN int:301"));
		}
	}

	[Fact]
	public void TowerShowsTheFastestClearsAndQuickEntryEntersTheOpenTower()
	{
		// Towers are open from level 25.
		string world = GameRun.Replies("world.txt").Replace("short:10 int:0 int:1000", "short:30 int:0 int:1000");
		// Passing null keeps the default dungeon replies and only the edited world reply changes.
		using (GameRun game = World(null, world))
		{
			GameRun.Menu(BtnFunc.jiqingtafang);
			Assert.True(game.Received("2014 GET_ALL_TAFANG_INFO"));
			Assert.True(game.Sees("水晶之塔"));
			Assert.Contains("烈焰之塔", game.Texts);
			game.Click("风行者 ");
			Assert.True(game.Sees("最速通关"), GameRun.Drawn());
			Assert.Contains("通关战力：5000", game.Texts);
			Host.Click(50, 50);
			game.Click("快速进入");
			Assert.True(game.Received("2001 LOGIN_FUBEN int:401"));
		}
	}

	[Fact]
	public void TrialsListTheTaskRefreshForDiamondsAndStart()
	{
		using (GameRun game = World())
		{
			GameRun.Menu(BtnFunc.yongzheshilian);
			Assert.True(game.Received("1400 GET_SHILIAN"));
			Assert.True(game.Sees("山贼试炼"));
			Assert.Contains("击败30名山贼", game.Texts);
			int diamonds = PlayerManager.player.iDiamond;
			game.Click("刷新");
			game.Click("确定");
			Assert.True(game.Received("1402 REFRESH_SHILIAN"));
			// Refreshing costs 20 diamonds, and the balance drops only once the server has
			// answered the refresh.
			Assert.True(game.Until(() => PlayerManager.player.iDiamond == diamonds - 20));
			game.Click("开始试炼");
			Assert.True(game.Received("1403 START_SHILIAN int:501"));
			// The 30 matches the task text 击败30名山贼 shown above.
			Assert.True(game.Until(() => TrialsManager.iKillCount == 30));
		}
	}

	[Fact]
	public void TrialsWithNoTaskButAttemptsLeftGreySweepAndStart()
	{
		// The trials reply lists no task (its line cut after the task count) though 3 attempts are left.
		string none = System.Text.RegularExpressions.Regex.Replace(GameRun.Replies("dungeons.txt"), "short:1 int:501 .*", "short:0");
		using (GameRun game = World(none))
		{
			GameRun.Menu(BtnFunc.yongzheshilian);
			Assert.True(game.Received("1400 GET_SHILIAN"));
			Assert.True(game.Sees("今日可完成试练次数："));
			// Errors written to standard error during both clicks are captured, so an exception
			// from the missing task fails the test even when the game keeps running.
			Assert.DoesNotContain("Exception", GameRun.StdErr(() => { game.Click("扫荡"); game.Click("开始试炼"); }));
			// The trials window is still open after both clicks.
			Assert.True(game.Sees("刷新"));
			Assert.DoesNotContain("MOP_UP", game.Log);
			Assert.DoesNotContain("START_SHILIAN", game.Log);
		}
	}

	[Fact]
	public void SweepingAClearedStageShowsTheRewards()
	{
		using (GameRun game = World())
		{
			OpenStage(game, 101);
			game.Click("扫 荡");
			Assert.True(game.Sees("扫荡.青石镇外"));
			game.Click("开始扫荡");
			Assert.True(game.Received("1405 MOP_UP byte:1 int:101"));
			Assert.True(game.Sees("小还丹"));
		}
	}

	[Fact]
	public void BaGuaFormationShowsItsRefreshesAndEntersItsStage()
	{
		using (GameRun game = World())
		{
			GameRun.Menu(BtnFunc.baguazhenfa);
			Assert.True(game.Received("1805 INIT_FUBEN_REWARD byte:0"));
			Assert.True(game.Sees("剩余闯阵次数：2次"));
			Assert.Contains("免费刷新", game.Texts);
			game.Click("闯阵");
			Assert.True(game.Received("2001 LOGIN_FUBEN int:601"));
		}
	}

	[Fact]
	public void PrerogativeDungeonListsItsDungeonAndEntersWithinTheVipRange()
	{
		using (GameRun game = World())
		{
			GameRun.Menu(BtnFunc.fuli);
			Assert.True(game.Received("4500 PREROGATIVE_FUBEN_INIT"));
			Assert.True(game.Sees("聚宝洞(VIP0-10)"));
			Assert.Contains("每日 10:00-22:00", game.Texts);
			game.Click("进入");
			Assert.True(game.Received("4501 PREROGATIVE_FUBEN_LOGIN int:1"));
		}
	}

	[Fact]
	public void ArenaSignsUpReportsAFightAndLeavesOnClose()
	{
		// After the sign-up the server reports a fight: 测试角色 (1001, in person) beat 路人甲 (2002), not eliminated.
		const string fight = "\n2058 -> 12061 short:0 int:1001 string:测试角色 byte:1 short:1 short:0 int:2002 string:路人甲 byte:1 short:0 byte:0 short:0\n";
		using (GameRun game = World(GameRun.Replies("dungeons.txt") + fight))
		{
			GameRun.Menu(BtnFunc.quanminleitai);
			Assert.True(game.Received("2056 GET_LEITAI_INFO"));
			Assert.True(game.Sees("获胜场数：0"));
			game.Click("报名");
			Assert.True(game.Received("2058 SIGNUP_LEITAI"));
			Assert.True(game.Sees("你在擂台比赛中取得一场胜利！"));
			Assert.True(game.Sees("获胜场数：1"));
			Assert.Contains("已报名", game.Texts);
			// Closing the window directly, rather than by a button, must still make the client
			// send the exit request.
			Control.guiManager.CloseGUI(GUIDef.GUI_ArenaGUI);
			Assert.True(game.Received("2062 EXIT_LEITAI"));
		}
	}

	[Fact]
	public void ArenaReportsTheLocalPlayersFightAfterAFailedInfoReply()
	{
		// The arena info reply fails (-1); the server then reports 测试角色 (1001) beat 路人甲 (2002).
		string failed = GameRun.Replies("dungeons.txt").Replace("2056 -> 12056 short:0 byte:1 byte:0", "2056 -> 12056 short:-1"
			+ "\n2056 -> 12061 short:0 int:1001 string:测试角色 byte:1 short:1 short:0 int:2002 string:路人甲 byte:1 short:0 byte:0 short:0");
		using (GameRun game = World(failed))
		{
			GameRun.Menu(BtnFunc.quanminleitai);
			Assert.True(game.Received("2056 GET_LEITAI_INFO"));
			Assert.True(game.Sees("你在擂台比赛中取得一场胜利！"), GameRun.Drawn());
		}
	}

	[Fact]
	public void TowersStayLockedBelowLevel25()
	{
		// The default world reply keeps the level at 10, below the 25 that towers need, so quick
		// entry must send no enter request.
		using (GameRun game = World())
		{
			GameRun.Menu(BtnFunc.jiqingtafang);
			Assert.True(game.Sees("水晶之塔"));
			game.Click("快速进入");
			game.Frames(20);
			Assert.DoesNotContain("LOGIN_FUBEN", game.Log);
		}
	}
}

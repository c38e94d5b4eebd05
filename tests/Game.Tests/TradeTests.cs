using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// J35-J41 tasks and trade, in the world of world.txt with the bag, tasks, shops, auction and mail of
/// trade.txt (silver 5000, diamonds 100).
/// </summary>
public class TradeTests
{
	static GameRun World()
	{
		GameRun game = new GameRun(GameRun.Replies("world.txt") + GameRun.Replies("trade.txt"));
		game.EnterWorld();
		// Shop lists and mailboxes are statics that outlive a run in this process; a fresh client has none.
		Control.businessManager.Reset();
		BusinessManager.StoreSellList.Clear();
		MailManager.Reset();
		return game;
	}

	/// <summary>The HUD's bag button: the bag is asked for (1300) and shown, then closed again.</summary>
	static void LoadBag(GameRun game)
	{
		game.ClickHud(BtnFunc.beibao);
		Assert.True(game.Sees("整理"), GameRun.Drawn());
		Control.guiManager.CloseAllGUI();
	}

	/// <summary>Tips take the focus for their 2 seconds; the window under them waits until it is on top again.</summary>
	static void TipsGone(GameRun game)
	{
		Assert.True(game.Until(() => Control.guiManager.FindGUI(11) == null, 400), GameRun.Drawn());
		game.Frames(2);
	}

	/// <summary>
	/// The HUD's task list, with the task's line on screen. The list came before the scene, so in a
	/// fresh client the panel starts slid out and its tab slides it in.
	/// </summary>
	static void HudTask(GameRun game, string task)
	{
		if (!Control.fightGUI.isMenuStatus_2) Host.Click(35, 279);
		Assert.True(game.Until(() => Host.LastFrame.Any(d => d.Text == task && d.Rect.x >= 0)), GameRun.Drawn());
	}

	[Fact]
	public void J35_TasksAreFinishedAcceptedAndTheGoodsHandedIn()
	{
		using (GameRun game = World())
		{
			// The tasks the server pushed on entering (11420).
			// The HUD's task list tracks a task: this one's guide is a hint.
			HudTask(game, "【主】剿灭山贼");
			game.Click("【主】剿灭山贼");
			Assert.True(game.Sees("山贼就在村外的树林里"), GameRun.Drawn());
			TipsGone(game);
			LoadBag(game);
			game.ClickHud(BtnFunc.renwu);
			Assert.True(game.Sees("【支】采集药草"), GameRun.Drawn());
			// The finished main task comes first, selected, with its reward.
			Assert.Contains("拜见村长", game.Texts);
			game.Click("提交");
			Assert.True(game.Received("1424 TASK_FINISH int:1001 byte:0"), game.Log);
			Assert.True(game.Until(() => !game.Texts.Contains("【主】拜见村长")), GameRun.Drawn());
			Assert.Equal(5500, PlayerManager.player.iYinBi);
			TipsGone(game);
			Host.Click(290, 310);
			Assert.True(game.Sees("交给药师两株止血草"), GameRun.Drawn());
			game.Click("接受");
			Assert.True(game.Received("1421 TASK_ACCEPT int:1003"), game.Log);
			// Its first step asks for 2 止血草, which the bag holds.
			Assert.True(game.Sees("是否提交以下物品"), GameRun.Drawn());
			TipsGone(game);
			game.Click("提交");
			Assert.True(game.Received("1422 TASK_EVENT int:1003 byte:1 byte:0"), game.Log);
		}
	}

	[Fact]
	public void J35_AFinishedTaskTappedOnTheHudIsTheOneHandedIn()
	{
		// 1003 采集药草 (the branch task, after the main tasks in its list) pushed already finished.
		string replies = GameRun.Replies("world.txt") + GameRun.Replies("trade.txt");
		string[][] finished = {
			new[] { "int:1003 string:\"采集药草\" byte:2 byte:1 byte:0 byte:0", "int:1003 string:\"采集药草\" byte:2 byte:1 byte:0 byte:2" },
			new[] { "byte:0 string:\"~\" string:\"交给药师两株止血草\"", "byte:2 string:\"~\" string:\"交给药师两株止血草\"" },
		};
		foreach (string[] r in finished)
		{
			Assert.Contains(r[0], replies);
			replies = replies.Replace(r[0], r[1]);
		}
		using (GameRun game = new GameRun(replies))
		{
			game.EnterWorld();
			// A task whose steps are all done opens the task screen on it.
			HudTask(game, "【支】采集药草");
			game.Click("【支】采集药草");
			Assert.True(game.Sees("交给药师两株止血草"), GameRun.Drawn());
			game.Click("提交");
			Assert.True(game.Received("1424 TASK_FINISH int:1003 byte:0"), game.Log);
		}
	}

	[Fact]
	public void J35_TheNewPlayerGuideOfTheNextMainTaskPointsAtItUntilTapped()
	{
		using (GameRun game = World())
		{
			// 1002 剿灭山贼 has a new-player guide (Data/1002.dat); it starts when the task tops the
			// list: once the finished 1001 is handed in and the task screen is left.
			game.ClickHud(BtnFunc.renwu);
			game.Click("提交");
			Assert.True(game.Received("1424 TASK_FINISH int:1001 byte:0"), game.Log);
			Assert.True(game.Until(() => !game.Texts.Contains("【主】拜见村长")), GameRun.Drawn());
			TipsGone(game);
			Host.Click(50, 40);
			Assert.True(game.Sees("点这里去剿灭山贼"), GameRun.Drawn());
			// The arrowed task on the HUD's list takes the tap: the guide goes on (its last step) and
			// the task's hint shows.
			Host.Click(130, 330);
			Assert.True(game.Sees("山贼就在村外的树林里"), GameRun.Drawn());
			Assert.DoesNotContain("点这里去剿灭山贼", game.Texts);
		}
	}

	[Fact]
	public void J35_DailyActivityChestIsClaimedAndADailyTaskFinishedForDiamonds()
	{
		using (GameRun game = World())
		{
			game.ClickHud(BtnFunc.renwu);
			game.Click("日\n常");
			Assert.True(game.Sees("击败妖兽: (3/10)"), GameRun.Drawn());
			// 40 activity reached the 30 chest, drawn at 30% of the bar.
			Host.Click(730, 585);
			Assert.True(game.Received("1426 TASK_DAILY_AWARD short:30"), game.Log);
			Assert.True(game.Until(() => Control.taskManager.taskDaily[0].flag == 1), game.Log);
			TipsGone(game);
			game.Click("快速完成");
			Assert.True(game.Sees("是否花费<10钻石>快速完成该任务？"), GameRun.Drawn());
			game.Click("确定");
			Assert.True(game.Received("1424 TASK_FINISH int:2001 byte:1"), game.Log);
		}
	}

	[Fact]
	public void J36_TheReputationShopSellsGoodsAndBuysFromTheBag()
	{
		using (GameRun game = World())
		{
			LoadBag(game);
			// Role screen, reputation tab, its shop icon.
			Host.Click(60, 40);
			game.Click("威\n望");
			Assert.True(game.Sees("1.初出茅庐"), GameRun.Drawn());
			Host.Click(1205, 140);
			Assert.True(game.Received("3300 NPC_SELL_LIST int:10401"), game.Log);
			Assert.True(game.Sees("回灵丹x1"), GameRun.Drawn());
			Assert.Contains("止血草x5", game.Texts);
			game.Click("购买");
			Assert.True(game.Sees("是否花费 50 银币，购买物品？\n 【止血草】 x 5"), GameRun.Drawn());
			game.Click("确定");
			Assert.True(game.Received("3301 BUY_FROM_NPC int:1 short:1 long:-1"), game.Log);
			Assert.True(game.Until(() => PlayerManager.player.iYinBi == 4950), GameRun.Drawn());

			game.Click("出\n售");
			Assert.True(game.Sees("出售"), GameRun.Drawn());
			game.Click("出售");
			Assert.True(game.Sees("确定售出 【止血草】 x 5?"), GameRun.Drawn());
			game.Click("确定");
			Assert.True(game.Received("3302 PROPS_SELL short:1 hex:0000000000000BB9"), game.Log);
			Assert.True(game.Sees("出售成功，获得60银币！"), GameRun.Drawn());
		}
	}

	[Fact]
	public void J37_TheStoreQuestionOpensTheMallWhereGoodsAreBought()
	{
		using (GameRun game = World())
		{
			// The HUD's potion button with no potion in the bag.
			Control.fightGUI.GUIEvent(206);
			Assert.True(game.Sees("血药不足，是否前往商城购买？"), GameRun.Drawn());
			game.Click("确定");
			Assert.True(game.Received("3400 STORE_SELL_LIST byte:1"), game.Log);
			Assert.True(game.Sees("止血草x10"), GameRun.Drawn());
			game.Click("购买");
			Assert.True(game.Sees("是否花费 10 钻石，购买物品？\n 【止血草】 x 10"), GameRun.Drawn());
			game.Click("确定");
			Assert.True(game.Received("3401 BUY_FROM_STORE int:101 short:1"), game.Log);
			Assert.True(game.Until(() => PlayerManager.player.iDiamond == 90), GameRun.Drawn());
		}
	}

	[Fact]
	public void GoodsThePlayerCannotPayForAreRefusedWithTheShopsOwnMessage()
	{
		using (GameRun game = World())
		{
			game.ClickHud(BtnFunc.shangcheng);
			Assert.True(game.Sees("回灵丹x1"), GameRun.Drawn());
			// The second cell: 回灵丹 for 9000 silver, the player has 5000.
			Host.Click(397, 240);
			Assert.True(game.Sees("恢复灵力"), GameRun.Drawn());
			game.Click("购买");
			Assert.True(game.Sees("[银币]数量不足，无法购买！"), GameRun.Drawn());
			game.Frames(10);
			Assert.DoesNotContain("3401 BUY_FROM_STORE", game.Log);
		}
	}

	[Fact]
	public void J38_TheLuckyLogListsDrawsAndADrawAddsLuck()
	{
		using (GameRun game = World())
		{
			game.Asset("a/gw_lieyanmolong");
			game.ClickHud(BtnFunc.xingjiebaoku);
			Assert.True(game.Received("3500 INIT_LUCKY_LOTTERY"), game.Log);
			Assert.True(game.Sees("10/100"), GameRun.Drawn());
			game.Click("幸运轨迹");
			Assert.True(game.Received("3503 GET_LUCKY_LOGS"), game.Log);
			Assert.True(game.Sees("恭喜你！圣兽为你夺得了：[回灵丹]x5"), GameRun.Drawn());
			Assert.Contains("你激动的打开了幸运宝箱，获得：[银币]x5000", game.Texts);
			// A tap outside the log closes it.
			Host.Click(640, 705);
			Assert.True(game.Until(() => Control.guiManager.FindGUI(605) == null), GameRun.Drawn());
			game.Click("抽1次");
			Assert.True(game.Received("3501 START_LUCKY_LOTTERY int:1 byte:1"), game.Log);
			Assert.True(game.Sees("15/100"), GameRun.Drawn());
		}
	}

	[Fact]
	public void J39_TheMysteryShopSellsItsGoodsAndAsksBeforeAPaidRefresh()
	{
		using (GameRun game = World())
		{
			// The pay-activity buttons the server pushed on entering (14902).
			game.ClickHud(BtnFunc.fuli);
			Assert.True(game.Received("6401 REFRESH_MYSTERY int:0"), game.Log);
			Assert.True(game.Sees("2000银币"), GameRun.Drawn());
			game.Click("购买");
			Assert.True(game.Received("6402 BUY_ITEM_MYSTERY int:3"), game.Log);
			Assert.True(game.Sees("已购买"), GameRun.Drawn());
			Assert.Equal(3000, PlayerManager.player.iYinBi);
			TipsGone(game);
			game.Click("刷新");
			Assert.True(game.Sees("是否花费1000银币刷新商品？"), GameRun.Drawn());
			game.Click("确定");
			Assert.True(game.Received("6401 REFRESH_MYSTERY int:1"), game.Log);
		}
	}

	[Fact]
	public void J40_AuctionBuysTakesDownAndListsAnItem()
	{
		using (GameRun game = World())
		{
			LoadBag(game);
			game.ClickHud(BtnFunc.jishou);
			Assert.True(game.Received("3600 REQUEST_AUCTION_LIST byte:1 byte:1 byte:0 short:-1 short:-1 string:\"\" int:1 int:10"), game.Log);
			Assert.True(game.Sees("玄铁剑"), GameRun.Drawn());
			game.Click("购买");
			game.Click("确定");
			Assert.True(game.Received("3603 BUY_FROM_AUCTION int:2001"), game.Log);
			Assert.True(game.Until(() => !game.Texts.Contains("玄铁剑")), GameRun.Drawn());
			Assert.Equal(50, PlayerManager.player.iDiamond);
			TipsGone(game);

			// The player's own listing.
			game.Click("下架");
			game.Click("确定");
			Assert.True(game.Received("3602 REMOVED_FROM_SHELF int:2002"), game.Log);
			Assert.True(game.Until(() => !game.Texts.Contains("龙鳞甲")), GameRun.Drawn());
			TipsGone(game);

			// List the 铁剑 (second bag row) for 100 diamonds.
			game.Click("寄\n售");
			Assert.True(game.Sees("铁剑"), GameRun.Drawn());
			Host.Click(1030, 305);
			game.Frames(3);
			Host.Click(385, 302);
			Assert.True(game.Sees("请输入寄售价格"), GameRun.Drawn());
			game.Click("1");
			game.Click("0");
			game.Click("0");
			game.Click("确定");
			Assert.True(game.Sees("100"), GameRun.Drawn());
			game.Click("上架");
			Assert.True(game.Sees("是否以100钻石的价格寄售物品？\n\n[铁剑]x1"), GameRun.Drawn());
			game.Click("确定");
			Assert.True(game.Received("3601 PUT_ON_SHELF long:3002 int:100 string:\"\" int:-1"), game.Log);
			Assert.True(game.Sees("上架成功！"), GameRun.Drawn());
			Assert.True(game.Until(() => !game.Texts.Contains("铁剑")), GameRun.Drawn());
		}
	}

	[Fact]
	public void J41_MailIsReadAnsweredAndItsAttachmentTaken()
	{
		using (GameRun game = World())
		{
			game.ClickHud(BtnFunc.haoyou);
			game.Click("邮\n件");
			Assert.True(game.Received("3104 MAIL_GETLIST byte:0"), game.Log);
			Assert.True(game.Sees("主题:你好"), GameRun.Drawn());
			Assert.Contains("来自:系统邮件", game.Texts);
			game.Click("主题:你好");
			Assert.True(game.Received("3105 MAIL_GETCONTENT long:9002"), game.Log);
			Assert.True(game.Sees("　　一起去打山贼吧！"), GameRun.Drawn());
			game.Click("回复");
			// Nothing to send yet: 确定 is only drawn, greyed.
			Assert.True(game.Sees("写邮件"), GameRun.Drawn());
			Assert.Contains(Host.LastFrame, d => d.Kind == "Label" && d.Text == "确定");
			game.Type(1, "回信");
			game.Type(2, "好的，明天出发");
			game.Click("确定");
			Assert.True(game.Received("3100 MAIL_POST int:20002 string:\"风行者\" string:\"回信\" string:\"好的，明天出发\""), game.Log);
			Assert.True(game.Until(() => PlayerManager.player.iYinBi == 3000), GameRun.Drawn());
			TipsGone(game);

			game.Click("新邮件");
			game.Click("主题:开服奖励");
			Assert.True(game.Sees("　　欢迎来到测试服，请收下开服奖励。"), GameRun.Drawn());
			game.Click("收取");
			Assert.True(game.Received("3107 MAIL_PICKATTACHMENT long:9001"), game.Log);
			Assert.True(game.Sees("已收取"), GameRun.Drawn());
			Assert.Equal(4000, PlayerManager.player.iYinBi);
		}
	}
}

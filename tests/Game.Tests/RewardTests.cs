using UnityEngine;
using Xunit;

/// <summary>J58 sign-in and the reward tabs, J59 VIP tiers, J60 recharge, first charge and month
/// card, J61 pay activities, J62 reward popups: in the world, with world.txt and rewards.txt.
/// The daily-login data and the pay-activity buttons are pushed by the server on entering (604).</summary>
public class RewardTests
{
	static GameRun InWorld()
	{
		GameRun game = new GameRun(GameRun.Replies("world.txt") + GameRun.Replies("rewards.txt"));
		game.EnterWorld();
		return game;
	}

	/// <summary>The HUD's 奖励 button, with the daily-login data loaded.</summary>
	static void OpenRewards(GameRun game)
	{
		Assert.True(game.Until(() => DailyLoginManager.aLoginDays != null), game.Log);
		GameRun.Menu(BtnFunc.jiangli);
	}

	[Fact]
	public void RewardButtonOpensSignInAndSigningTodayIsSentAndShown()
	{
		using (GameRun game = InWorld())
		{
			OpenRewards(game);
			Assert.True(game.Sees("本月累计签到2天，剩余补签1次，签到天数越多奖励越丰厚哦！"), GameRun.Drawn());
			game.Click("签到");
			Assert.True(game.Received("2401 DAILY_LOGIN"), game.Log);
			game.TipGone("签到成功，获得[豪礼]奖励！");
			Assert.Contains("已签到", game.Texts);
			Assert.Contains("本月累计签到3天，剩余补签1次，签到天数越多奖励越丰厚哦！", game.Texts);
			// Leaving with the 2-day monthly reward unclaimed asks first; 确定 closes the window.
			Host.Click(5, 700);
			game.Click("确定");
			Assert.True(game.Until(() => Control.guiManager.FindGUI(GUIDef.GUI_RewardMainGUI) == null));
		}
	}

	[Fact]
	public void CodesAreCheckedBeforeSendingAndTheServersRefusalIsShown()
	{
		using (GameRun game = InWorld())
		{
			OpenRewards(game);
			game.Click("兑换");
			game.Type(1, "ab-12");
			game.Click("兑换");
			game.TipGone("请输入正确的CD-KEY");
			Assert.DoesNotContain("SEND_CDKEY", game.Log);
			game.Type(1, "GiftAB12");
			game.Click("兑换");
			Assert.True(game.Received("2411 SEND_CDKEY string:\"giftab12\""), game.Log);
			game.TipGone("无效的CD-KEY！");
			game.Click("邀请");
			Assert.True(game.Received("4300 INIT_INVITE_REWARD"), game.Log);
			game.Click("接受邀请");
			Assert.True(game.Sees("请输入好友的邀请码！"));
			Assert.DoesNotContain("INPUT_INVITE_CODE", game.Log);
		}
	}

	[Fact]
	public void VipButtonShowsTheTierClaimsTodaysRewardAndPagesOn()
	{
		using (GameRun game = InWorld())
		{
			GameRun.Menu(BtnFunc.vip);
			Assert.True(game.Received("1901 INIT_VIP_AWARD"), game.Log);
			Assert.True(game.Sees("温馨提示：累计充值100钻可升级为VIP1，享受VIP特权！"), GameRun.Drawn());
			Assert.Contains("每日可领取VIP1礼包", game.Texts);
			// The daily reward's 领取 is drawn after the tier reward's.
			game.Click("领取");
			Assert.True(game.Received("1902 GET_VIP_AWARD byte:0"), game.Log);
			game.TipGone("获得：金币 x1000");
			Assert.Contains("已领取", game.Texts);
			// The right page arrow: VIPDesGUI at (90, 40), rect 33 (1010, 578, 60, 50).
			Host.Click(1130, 643);
			Assert.True(game.Sees("温馨提示：累计充值500钻可升级为VIP2，可享受VIP1至VIP2的所有特权！"));
			Assert.Contains("充值领取", game.Texts);
		}
	}

	[Fact]
	public void FirstChargeBuyListsThePacksAndTheUnpaidAnswerShowsTheSdkMessage()
	{
		bool pay = Config.enablePay, login = Config.enableLogin;
		using (GameRun game = new GameRun(GameRun.Replies("world.txt") + GameRun.Replies("rewards.txt")))
		{
			try
			{
				// A channel build: the logo's tap signs in through the SDK, the login server gets its token.
				Config.enableLogin = true;
				MessageHandler.loginPort = game.Server.Listen(0);
				game.OpenLogin();
				Assert.True(game.Received("505 CHANNEL_LOGIN string:\"1\" string:\"1.0.0\" string:\"0\" string:\"\" string:\"" + System.Environment.UserName + "\""), game.Log);
				game.Click("确定");
				game.Click("进入游戏");
				Assert.True(game.Until(() => PlayerManager.curShowRoleGameObj != null && !NetworkReqGUI.isShow), game.Log);
				game.Click("开始");
				Assert.True(game.Until(() => Control.gameStatus == Control.STATUS_GAMELOOP && PlayerManager.playerGameObject != null), game.Log);
				GameRun.Menu(BtnFunc.shouchong);
				Assert.True(game.Received("4900 RECHARGE_AWARDS_INIT byte:1"), game.Log);
				Assert.True(game.Sees("首充好礼"));
				// Config.txt has recharge off: the buy button only says so.
				// The buy button: FirstChargeGUI at (190, 80), rect 1 (560, 490, 250, 60).
				Host.Click(875, 600);
				Assert.True(game.Sees("亲，充值功能暂未开放！"));
				game.Click("确定");
				Assert.DoesNotContain("GET_RECHARGE_LIST", game.Log);
				// Recharge on: the packs, an order, the SDK's answer.
				Config.enablePay = true;
				GameRun.Menu(BtnFunc.shouchong);
				Assert.True(game.Sees("首充好礼"));
				Host.Click(875, 600);
				Assert.True(game.Received("1009 GET_RECHARGE_LIST"), game.Log);
				game.Click("￥ 6");
				Assert.True(game.Received("1010 GET_RECHARGE_ORDER int:1"), game.Log);
				Assert.True(game.Sees("SDK充值失败！= 未支付"));
				Assert.Equal(100, PlayerManager.player.iDiamond);
				// Paid, the client waits for the server's diamond sync instead.
				game.Click("确定");
				DeviceSdk.answerPaid = true;
				game.Click("￥ 6");
				Assert.True(game.Until(() => MessageHandler.GetReqProtocol() == 11011), game.Log);
				Assert.DoesNotContain("SDK充值失败！= 未支付", game.Texts);
			}
			finally
			{
				DeviceSdk.answerPaid = false;
				Config.enablePay = pay;
				Config.enableLogin = login;
			}
		}
	}

	[Fact]
	public void WelfareOpensTheMonthCardAndClaimsTodaysDiamonds()
	{
		// The shipped card is not bought; here it is, with today's diamonds to take and 30 days left.
		string bought = GameRun.Replies("rewards.txt").Replace("short:30 byte:0 byte:0 short:0", "short:30 byte:1 byte:1 short:30");
		using (GameRun game = new GameRun(GameRun.Replies("world.txt") + bought))
		{
			game.EnterWorld();
			game.OpenWelfare();
			Assert.True(game.Received("2408 RECHARGE_CARD_LIST"), game.Log);
			Assert.True(game.Sees("剩余领取天数：30天"), GameRun.Drawn());
			game.Click("领取");
			Assert.True(game.Received("2409 GET_RECHARGE_CARD int:1"), game.Log);
			Assert.True(game.Sees("剩余领取天数：29天"));
			Assert.Contains("已领取", game.Texts);
		}
	}

	[Fact]
	public void WelfareTabLoadsTheFirstPayActivityAndClaimsItsSuit()
	{
		using (GameRun game = InWorld())
		{
			game.OpenWelfare();
			Assert.True(game.Sees("月卡"));
			game.Click("首充");
			Assert.True(game.Received("4900 RECHARGE_AWARDS_INIT byte:1"), game.Log);
			game.Click("领取(1)");
			Assert.True(game.Received("4901 RECHARGE_AWARDS_GET_AWARDS int:101 int:201 int:1"), game.Log);
			game.TipGone("获得：钻石 x100\n获得：神兵 x1\n获得：强化石 x5");
			Assert.Contains("领取", game.Texts);
		}
	}

	[Fact]
	public void OnlineRewardOpensItsListAndAnItemItsDetails()
	{
		using (GameRun game = InWorld())
		{
			OpenRewards(game);
			game.Click("在线");
			// The first online reward: RewardMainGUI at (90, 40), rect 16 (50, 190, 120, 120).
			Host.Click(200, 290);
			Assert.True(game.Until(() => Control.guiManager.FindGUI(558) != null));
			// Its item: ViewMultipleRewardGUI at (360, 150), rect 6 (45, 80, 90, 90).
			Host.Click(450, 275);
			Assert.True(game.Sees("数量：500"));
			Assert.Contains("银币", game.Texts);
			Assert.Contains("在线满5分钟的奖励", game.Texts);
			Host.Click(5, 5);
			Assert.True(game.Until(() => !game.Texts.Contains("数量：500")));
			game.Frames(2);
			Control.guiManager.CloseAllGUI();
			// The multi-reward event popup (nothing in the client opens it yet).
			Control.guiManager.OpenGUI(new MultipleRewardsGUI());
			Assert.True(game.Sees("剩余时间："));
			Assert.Contains(game.Texts, t => t == "48:00:00" || t.StartsWith("47:59:"));
			Host.Click(5, 5);
			Assert.True(game.Until(() => Control.guiManager.FindGUI(GUIDef.GUI_MultipleRewardsGUI) == null));
		}
	}
}

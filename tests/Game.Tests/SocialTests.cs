using System;
using FlatBuffers;
using flatmsg.sharemsg;
using UnityEngine;
using Xunit;

/// <summary>J42 chat, J43 friends, J44 team, J45 guild: in the world, through the HUD and the windows.</summary>
public class SocialTests
{
	static string Replies() { return GameRun.Replies("world.txt") + GameRun.Replies("social.txt"); }

	static bool Drawn(GameRun game, string prefix, int max = 300)
	{
		return game.Until(() => game.Texts.Exists(t => t.StartsWith(prefix)), max);
	}

	/// <summary>Clicks the first drawn button with that text (Host.Click takes the last).</summary>
	static void ClickFirst(GameRun game, string text)
	{
		Assert.True(game.Until(() => Host.LastFrame.Exists(d => d.Kind == "Button" && d.Text == text)), "no button " + text + " | " + GameRun.Drawn());
		Vector2 c = Host.LastFrame.Find(d => d.Kind == "Button" && d.Text == text).Rect.center;
		Host.Click(c.x, c.y);
		game.Frames(3);
	}

	[Fact]
	public void ChatSendsTypedTextWithAFaceShowsTheAnswerAndANoticeAndEditsAPhrase()
	{
		string notice = "507 -> 13005 short:6 long:0 int:0 string:\"<world><emergency>服务器将于十分钟后维护\"\n";
		using (GameRun game = new GameRun(Replies() + notice))
		{
			game.EnterWorld();
			// A pushed system notice of the highest level scrolls across the billboard.
			Assert.True(game.Sees("服务器将于十分钟后维护"), GameRun.Drawn());
			Control.fightGUI.GUIEvent(202);
			game.Click("发送消息到世界频道");
			game.Type(1, "大家好");
			// The button beside the input opens the picker; its first face is appended as ^01,
			// and a press outside closes the picker.
			Host.Click(445, 670);
			Assert.True(game.Sees("表　　情"));
			Host.Click(775, 255);
			game.Frames(3);
			Host.Click(600, 400);
			game.Frames(3);
			game.Click("发送");
			Assert.True(game.Received("3003 POST_CHATMESSAGE short:4 long:-1 string:\"\" string:\"大家好^01\""), game.Log);
			Assert.True(game.Sees("[世界][路人甲]:你好,测试角色"), GameRun.Drawn());
			// The world channel's cooldown starts with the accepted line.
			Assert.True(Drawn(game, "发送("));
			// Phrases: the picker asks for them; the first is edited and saved.
			Host.Click(445, 670);
			game.Click("快 捷 语");
			Assert.True(game.Received("3001 CHAT_GETPHRASES"), game.Log);
			ClickFirst(game, "编辑");
			game.Type(1, "集合了!");
			game.Click("保存");
			Assert.True(game.Received("3002 CHAT_EDITPHRASES short:0 string:\"集合了!\""), game.Log);
			Assert.True(game.Sees("编辑快捷短语成功!"));
			Assert.Equal("集合了!", ChatSystemManager.phraseList[0]);
		}
	}

	[Fact]
	public void FriendsListFromTheServerThenAddByNameAndChatPrivately()
	{
		// 张三's answer to the private line (13004: channel 0 private, receiver 1001, sender 2003).
		string answer = "3003 -> 13004 short:0 long:1001 long:2003 string:\"张三\" byte:1 int:0 string:\"我在\"\n";
		using (GameRun game = new GameRun(Replies() + answer))
		{
			game.EnterWorld();
			GameRun.Menu(BtnFunc.haoyou);
			Assert.True(game.Received("3204 SOCIAL_LIST byte:0 byte:6 byte:1"), game.Log);
			Assert.True(game.Sees("路人甲"));
			game.Click("添加好友");
			game.Type(1, "张三");
			game.Click("确定");
			Assert.True(game.Received("3201 SOCIAL_ADD string:\"张三\" int:-1 byte:1"), game.Log);
			Assert.True(game.Sees("添加成功!"));
			Assert.True(game.Sees("2/2"));
			// Once the tip is gone, the new friend's row (the last) opens the private chat room.
			Assert.True(game.Until(() => !game.Texts.Contains("添加成功!")));
			game.Click("聊天");
			game.Click("@张三:");
			game.Type(1, "在吗");
			game.Click("发送");
			Assert.True(game.Received("3003 POST_CHATMESSAGE short:0 long:2003 string:\"张三\" string:\"在吗\""), game.Log);
			// The answer's text shows in the open room, beside its bubble and time.
			Assert.True(game.Sees("我在"), GameRun.Drawn());
		}
	}

	[Fact]
	public void AddingAFriendWithAnEmptyNameShowsTheTipAndSendsNothing()
	{
		using (GameRun game = new GameRun(Replies()))
		{
			game.EnterWorld();
			GameRun.Menu(BtnFunc.haoyou);
			game.Click("添加好友");
			game.Click("确定");
			Assert.True(game.Sees("名称不能为空"));
			Assert.DoesNotContain("SOCIAL_ADD", game.Log);
		}
	}

	[Fact]
	public void ATeamInvitationAcceptedOpensThePartyAndLeavingDissolvesIt()
	{
		string invite = "507 -> 12023 short:0 int:2002 string:\"路人甲\" int:101 string:\"幽暗森林\"\n";
		// After the invitation is sent, the server dissolves the team (12506: event 4, the leader's record).
		string dissolved = "2023 -> 12506 short:4 int:1001 string:\"测试角色\" byte:10 int:1 int:500 byte:0\n";
		using (GameRun game = new GameRun(Replies() + invite + dissolved))
		{
			game.EnterWorld();
			Assert.True(Drawn(game, "路人甲邀请你进入幽暗森林,是否同意?"), GameRun.Drawn());
			game.Click("同意");
			Assert.True(game.Received("2024 REPLY_TEAM_INVITE byte:0 int:2002 int:101"), game.Log);
			Assert.True(game.Sees("幽暗森林"));
			Assert.True(game.Sees("路人甲"));
			Assert.True(game.Sees("战力: 500"));
			Assert.True(TeamManager.isInATeam);
			game.Click("离开队伍");
			Assert.True(game.Received("2022 EXIT_TEAM"), game.Log);
			Assert.True(game.Sees("创建队伍"));
			Assert.False(TeamManager.isInATeam);
			// A new party led by the local player; the empty second seat's "+" invites a friend.
			game.Click("创建队伍");
			Assert.True(game.Received("2021 CREATE_TEAM int:101"), game.Log);
			Assert.True(game.Until(() => TeamManager.IsLocalPlayerLeader()));
			game.Frames(2);
			Host.Click(715, 235);
			game.Frames(3);
			game.Click("路人甲");
			Assert.True(game.Received("2023 TEAM_INVITE int:2002 int:101"), game.Log);
			Assert.True(game.Until(() => !TeamManager.isInATeam));
			Assert.True(game.Sees("[队伍]队伍已解散"), GameRun.Drawn());
		}
	}

	/// <summary>
	/// field.txt's entry to stage 102, in team 5, with the stage frame (12201) that brings 路人甲
	/// (unit 2001, role 2002, model 1, team 5: a teammate, so his team lines show in a bubble) at
	/// (12,12); the answer to a team line is 路人甲's team line (13004: channel 2) showing an item
	/// link (guid 9001, 玄铁剑, item 2001, quality 2).
	/// </summary>
	static string TeammateInAStage()
	{
		FlatBufferBuilder b = new FlatBufferBuilder(256);
		StringOffset name = b.CreateString("路人甲");
		flatmsg.battlemsg.FrameUpdateResUnit.StartFrameUpdateResUnit(b);
		flatmsg.battlemsg.FrameUpdateResUnit.AddUnitRefid(b, 2001);
		flatmsg.battlemsg.FrameUpdateResUnit.AddUnitName(b, name);
		flatmsg.battlemsg.FrameUpdateResUnit.AddUnitData(b, FrameUpdateResUnitData.CreateFrameUpdateResUnitData(b, 2002, 1, 0, 1, 12, 5, 1, 0, 1, 0, 0, 0, 12000, 12000, 0, 1000, 1f, false, false));
		VectorOffset units = flatmsg.battlemsg.FrameUpdateRes.CreateUnitsVector(b, new[] { flatmsg.battlemsg.FrameUpdateResUnit.EndFrameUpdateResUnit(b) });
		flatmsg.battlemsg.FrameUpdateRes.StartFrameUpdateRes(b);
		flatmsg.battlemsg.FrameUpdateRes.AddUnits(b, units);
		b.Finish(flatmsg.battlemsg.FrameUpdateRes.EndFrameUpdateRes(b).Value);
		byte[] body = b.SizedByteArray();
		string link = ChatMessage.PropString(9001, "玄铁剑", 2001, 2);
		return GameRun.Replies("field.txt").Replace("int:102 long:2 long:0 short:1", "int:102 long:2 long:5 short:1")
			+ "2001 -> 12201 int:" + body.Length + " hex:" + Convert.ToHexString(body) + "\n"
			+ "3003 -> 13004 short:2 long:-1 long:2002 string:\"路人甲\" byte:1 int:0 string:\"" + link + "\"\n";
	}

	[Fact]
	public void ATeammatesItemLinkInAStageBubbleAsksForTheItemOnlyWhenTapped()
	{
		using (GameRun game = new GameRun(Replies() + TeammateInAStage()))
		{
			game.EnterWorld();
			FubenManager.HandleLoginCheckpoint(true, 102);
			Assert.True(game.Until(() => !PlayerManager.isInScene && SceneManager.isReady && SceneManager.sceneCore.GetUnit(2001) != null), game.Log);
			game.Frames(5);
			ChatSystemManager.SendChatMessage(true, "在吗", ChatMessageChannel.EMSGTYPE_TEAM, -1, string.Empty, null, null);
			Assert.True(game.Received("3003 POST_CHATMESSAGE short:2"), game.Log);
			// The bubble beside the teammate's slot shows the link; it asks for nothing by itself.
			Assert.True(game.Sees("[玄铁剑]"), GameRun.Drawn());
			game.Frames(10);
			Assert.DoesNotContain("GET_PROPS", game.Log);
			// A tap on it asks for the item's details.
			Vector2 c = Host.LastFrame.Find(d => d.Kind == "Label" && d.Text == "[玄铁剑]").Rect.center;
			Host.Click(c.x, c.y);
			Assert.True(game.Received("1200 GET_PROPS long:9001 int:2001 int:-1"), game.Log);
		}
	}

	[Fact]
	public void GuildApplyApprovedThenMembersAndApplicationsInTheGuildWindow()
	{
		using (GameRun game = new GameRun(Replies()))
		{
			game.EnterWorld();
			GameRun.Menu(BtnFunc.gonghui);
			Assert.True(game.Received("1524 GUILD_GET_RANK"), game.Log);
			game.TipGone("您当前没有公会,可以加入或创建(响应)公会");
			ClickFirst(game, "申请");
			Assert.True(game.Received("1531 GUILD_APPLY_JOIN long:5001"), game.Log);
			// The approval the server pushes makes the client fetch its guild.
			Assert.True(game.Received("1522 GUILD_GET_INFO"), game.Log);
			Assert.True(game.Until(() => GuildManager.PlayerGuild != null && GuildManager.PlayerGuild.name == "青龙会"));
			game.TipGone("路人甲同意了您加入公会的请求!");
			Assert.True(game.Until(() => !game.Texts.Contains("加入申请已提交,请等待公会管理人员审批结果")));
			// The rankings' return button, then the HUD's guild button again.
			Host.Click(1190, 55);
			game.Frames(3);
			GameRun.Menu(BtnFunc.gonghui);
			Assert.True(game.Sees("欢迎加入青龙会"), GameRun.Drawn());
			Assert.Contains("路人甲", game.Texts);
			game.Click("成\n员");
			Assert.True(game.Received("1523 GUILD_GET_MEMBERS long:5001"));
			Assert.True(game.Sees("副会长"), GameRun.Drawn());
			Assert.Contains("在线成员：2/2", game.Texts);
			game.Click("查看申请");
			Assert.True(game.Received("1532 GUILD_GET_APPLYS"), game.Log);
			game.Click("张三");
			game.Click("同意");
			Assert.True(game.Received("1535 GUILD_MANAGE_MEMBERS byte:2 string:\"\" int:2003"), game.Log);
			Assert.True(game.Sees("当前没有玩家申请加入!"));
			game.TipGone("操作成功");
			// A press outside closes the applications; the overview's treasury has its draws, but
			// the player's contribution (0) is below the draw's cost (100).
			Host.Click(20, 700);
			game.Frames(3);
			game.Click("总\n览");
			game.Click("公会宝库");
			Assert.True(game.Received("1540 GUILD_GET_TREASUTY_DATA"), game.Log);
			Assert.True(game.Sees("强化石"));
			game.Click("抽奖");
			Assert.True(game.Sees("您的公会贡献不足"));
			Assert.DoesNotContain("GUILD_DRAW_LOTTERY", game.Log);
			game.TipGone("您的公会贡献不足");
			Host.Click(20, 700);
			game.Frames(3);
			// Flags: the guild has the plunders and the silver, so 夺旗 asks and then sends.
			game.Click("夺旗");
			Assert.True(game.Sees("青龙旗"));
			game.Click("夺旗");
			game.Click("确定");
			Assert.True(game.Received("1537 GUILD_GRAB_FLAG int:1"), game.Log);
			Assert.True(game.Until(() => GuildManager.PlayerGuild.flag_id == 1));
			game.TipGone("夺旗成功");
			Host.Click(1250, 700);
			game.Frames(3);
			// Welfare: the dividends picked (the reply echoes the claim type sent) show as picked.
			game.Click("福\n利");
			game.Click("领取");
			Assert.True(game.Received("1544 GUILD_GET_BENEFIT byte:1"), game.Log);
			Assert.True(game.Sees("已领取"), GameRun.Drawn());
			Assert.True(game.Until(() => Control.guiManager.FindGUI(11) == null, 400), GameRun.Drawn());
			// Bets: the open land war's bracket (its reply builds the match tree), then the bet on a guild.
			game.Click("活\n动");
			ClickFirst(game, "查看");
			Assert.True(game.Received("1558 GET_GUILD_MATCH_INFO"), game.Log);
			game.Click("冠军竞猜");
			game.Click("青龙会");
			game.Click("确定竞猜");
			Assert.True(game.Received("1559 BET_GUILD_MATCH long:5001 int:1000"), game.Log);
			Assert.True(game.Sees("已竞猜"));
		}
	}

	[Fact]
	public void FoundingAGuildAsksForANameAndOpensTheFoundingsToBack()
	{
		using (GameRun game = new GameRun(Replies()))
		{
			game.EnterWorld();
			GameRun.Menu(BtnFunc.gonghui);
			game.TipGone("您当前没有公会,可以加入或创建(响应)公会");
			game.Click("创建公会");
			game.Click("确定");
			game.TipGone("公会名称不能为空");
			Assert.DoesNotContain("GUILD_CREATE", game.Log);
			game.Click("创建公会");
			game.Type(1, "新公会");
			game.Click("确定");
			Assert.True(game.Received("1526 GUILD_CREATE string:\"新公会\""), game.Log);
			Assert.True(game.Sees("恭喜您,公会创建申请成功,赶快号召小伙伴响应您的申请吧!"));
			Assert.True(game.Received("1525 GUILD_GET_CREATE_EVENTS"), game.Log);
			Assert.Equal("新公会", GuildManager.ResponsedGuild.name);
		}
	}
}

using System;
using System.Reflection;
using System.Text.RegularExpressions;
using FlatBuffers;
using flatmsg.scenemsg;
using flatmsg.sharemsg;
using UnityEngine;
using Xunit;

/// <summary>J17 map and flight, J18 NPCs and story dialogs, J19 fights, J20 auto battle, J21 drops.</summary>
public class FieldTests
{
	static GameRun InWorld(string more = "")
	{
		GameRun game = new GameRun(GameRun.Replies("world.txt") + GameRun.Replies("field.txt") + more);
		game.EnterWorld();
		return game;
	}

	/// <summary>The HUD's minimap (FightGUI draws it with a button over it that opens the map).</summary>
	static void ClickMinimap(GameRun game)
	{
		Rect r = GameRun.Field<Rect[]>(Control.fightGUI, "otherRects")[4];
		Host.Click(r.center.x, r.center.y);
		game.Frames(3);
	}

	/// <summary>
	/// A town frame update (12101) as the answer to the player's moves (2100): the NPC 101 码头管理员
	/// (unit 3001, model 1 of ti_ziyuan.dat) stands at (14,10) with its talk and its functions 6 传送
	/// and 7 公会宝库.
	/// </summary>
	static string NpcReply()
	{
		FlatBufferBuilder b = new FlatBufferBuilder(256);
		StringOffset name = b.CreateString("码头管理员");
		Offset<FrameUpdateResUnitNpc> npc = FrameUpdateResUnitNpc.CreateFrameUpdateResUnitNpc(b, b.CreateString("客官，要坐船去哪里？"), b.CreateString("6|7"), b.CreateString(""));
		FrameUpdateResUnit.StartFrameUpdateResUnit(b);
		FrameUpdateResUnit.AddUnitRefid(b, 3001);
		FrameUpdateResUnit.AddUnitName(b, name);
		FrameUpdateResUnit.AddUnitData(b, FrameUpdateResUnitData.CreateFrameUpdateResUnitData(b, 101, 64, 0, 1, 1, 0, 0, 0, 1, 0, 0, 0, 14000, 10000, 0, 1000, 1f, false, false));
		FrameUpdateResUnit.AddNpc(b, npc);
		VectorOffset units = FrameUpdateRes.CreateUnitsVector(b, new[] { FrameUpdateResUnit.EndFrameUpdateResUnit(b) });
		b.Finish(FrameUpdateRes.CreateFrameUpdateRes(b, 0, 0, default(Offset<FrameUpdateResGameTime>), units, default(VectorOffset)).Value);
		byte[] body = b.SizedByteArray();
		return "2100 -> 12101 int:" + body.Length + " hex:" + Convert.ToHexString(body) + "\n";
	}

	[Fact]
	public void TheMapListsTheTownAndTheWorldMapFliesToAnotherTownForSilver()
	{
		using (GameRun game = InWorld())
		{
			ClickMinimap(game);
			Assert.True(game.Sees("领航员："), GameRun.Drawn());
			game.Click("停泊点");
			Assert.True(game.Sees("　新手村码头"), GameRun.Drawn());
			game.Click("跳转点");
			Assert.True(game.Sees("　新手村出口"), GameRun.Drawn());
			game.Click("世界");
			Assert.True(game.Sees("新手村码头：从这里可以飞往各地。"), GameRun.Drawn());
			Host.Click(480, 115);
			Assert.True(game.Sees("青石镇：江湖人士聚集的小镇。"), GameRun.Drawn());
			game.Click("前往");
			Assert.True(game.Sees("是否花费【银币 x 100】进行传送？"), GameRun.Drawn());
			game.Click("确定");
			Assert.True(game.Received("2003 GATE_TRANSMIT int:10001001 int:10002001"), game.Log);
			Assert.True(game.Until(() => SceneManager.sceneCore.iBaseId == 2 && Control.gameStatus == Control.STATUS_GAMELOOP), game.Log);
			Assert.True(game.Sees("青石镇"));
			Assert.Equal(4900, PlayerManager.player.iYinBi);
		}
	}

	[Fact]
	public void WalkingIntoTheJumpPointAsksForItsJump()
	{
		// Born a few steps from the town's exit (新手村出口, about (80,80)), whose portal the install ships.
		string replies = GameRun.Replies("world.txt").Replace("xinshoucun float:10 float:0 float:10", "xinshoucun float:75 float:0 float:75");
		using (GameRun game = new GameRun(replies + GameRun.Replies("field.txt")))
		{
			game.EnterWorld();
			ClickMinimap(game);
			game.Click("跳转点");
			game.Click("　新手村出口");
			Assert.True(game.Received("2003 GATE_TRANSMIT int:10001002 int:30800201", 600), game.Log);
		}
	}

	[Fact]
	public void AFlightAboveThePlayersLevelOrToWhereHeIsSendsNothing()
	{
		using (GameRun game = InWorld())
		{
			// 落霞谷 opens at level 30; the player is level 10.
			FlyTo(game, 780, 115);
			Assert.True(game.Sees("【30】级开放"), GameRun.Drawn());
			// The tip holds the focus for its 2 s. Then 新手村码头, where the player stands.
			Assert.True(game.Until(() => !game.Texts.Contains("【30】级开放")));
			Host.Click(180, 115);
			game.Frames(3);
			game.Click("前往");
			Assert.True(game.Sees("你已经在当前场景！"), GameRun.Drawn());
			game.Frames(10);
			Assert.DoesNotContain("GATE_TRANSMIT", game.Log);
		}
	}

	[Fact]
	public void TheNpcFromTheMapTalksAndOffersItsFunctions()
	{
		using (GameRun game = InWorld(NpcReply()))
		{
			ClickMinimap(game);
			Assert.True(game.Sees("领航员："));
			// A tap on the map walks there (scene (20,20)); the walk brings the NPC into sight.
			Host.Click(302, 498);
			Assert.True(game.Received("2100 SCENE_FRAME_REQUEST"), game.Log);
			Assert.True(game.Until(() => Control.npcManager.ExistNPC(3001)), game.Log);
			// The map lists the NPCs in sight when it opens: close it and open it again.
			TalkFromTheMap(game);
			Assert.Contains("码头管理员", game.Texts);
			game.Click("点击继续");
			game.Click("传送");
			Assert.True(game.Sees("领航员："), GameRun.Drawn());
			// A second talk copies the NPC's model again for its windows; 公会宝库 answers a player without a guild with a talk.
			TalkFromTheMap(game);
			game.Click("点击继续");
			game.Click("公会宝库");
			Assert.True(game.Sees("您已经不是本公会的成员了!"), GameRun.Drawn());
		}
	}

	/// <summary>Closes the open map (top right), opens it again and talks to 码头管理员 from its NPC list.</summary>
	static void TalkFromTheMap(GameRun game)
	{
		Host.Click(1205, 65);
		game.Frames(3);
		ClickMinimap(game);
		game.Click("NPC");
		game.Click("　码头管理员");
		Assert.True(game.Sees("客官，要坐船去哪里？"), GameRun.Drawn());
	}

	/// <summary>A stage frame update (12201, FlatBuffers) as the answer to a request.</summary>
	static string StageFrame(string request, Func<FlatBufferBuilder, Offset<flatmsg.battlemsg.FrameUpdateResUnit>[]> units, Func<FlatBufferBuilder, Offset<flatmsg.battlemsg.FrameUpdateResPart>[]> parts)
	{
		FlatBufferBuilder b = new FlatBufferBuilder(512);
		Offset<flatmsg.battlemsg.FrameUpdateResUnit>[] u = units(b);
		Offset<flatmsg.battlemsg.FrameUpdateResPart>[] p = parts(b);
		VectorOffset uv = u.Length > 0 ? flatmsg.battlemsg.FrameUpdateRes.CreateUnitsVector(b, u) : default(VectorOffset);
		VectorOffset pv = p.Length > 0 ? flatmsg.battlemsg.FrameUpdateRes.CreatePartsVector(b, p) : default(VectorOffset);
		flatmsg.battlemsg.FrameUpdateRes.StartFrameUpdateRes(b);
		flatmsg.battlemsg.FrameUpdateRes.AddUnits(b, uv);
		flatmsg.battlemsg.FrameUpdateRes.AddParts(b, pv);
		b.Finish(flatmsg.battlemsg.FrameUpdateRes.EndFrameUpdateRes(b).Value);
		byte[] body = b.SizedByteArray();
		return request + " -> 12201 int:" + body.Length + " hex:" + Convert.ToHexString(body) + "\n";
	}

	/// <summary>The monster 山贼 (unit 5001, model 1, 500/500 hp) at (12,12), as the stage brings it.</summary>
	static Offset<flatmsg.battlemsg.FrameUpdateResUnit>[] Bandit(FlatBufferBuilder b)
	{
		StringOffset name = b.CreateString("山贼");
		flatmsg.battlemsg.FrameUpdateResUnit.StartFrameUpdateResUnit(b);
		flatmsg.battlemsg.FrameUpdateResUnit.AddUnitRefid(b, 5001);
		flatmsg.battlemsg.FrameUpdateResUnit.AddUnitName(b, name);
		flatmsg.battlemsg.FrameUpdateResUnit.AddUnitData(b, FrameUpdateResUnitData.CreateFrameUpdateResUnitData(b, 9001, 2, 1, 2, 5, 0, 0, 0, 1, 0, 0, 0, 12000, 12000, 0, -1000, 1f, false, false));
		MethodInfo attr = typeof(FrameUpdateResUnitAttr).GetMethod("CreateFrameUpdateResUnitAttr");
		object[] args = new object[attr.GetParameters().Length];
		args[0] = b;
		for (int i = 1; i < args.Length; i++) args[i] = 0;
		args[1] = 500; args[3] = 500; args[12] = 3000;
		flatmsg.battlemsg.FrameUpdateResUnit.AddUnitAttr(b, (Offset<FrameUpdateResUnitAttr>)attr.Invoke(null, args));
		return new[] { flatmsg.battlemsg.FrameUpdateResUnit.EndFrameUpdateResUnit(b) };
	}

	static Offset<flatmsg.battlemsg.FrameUpdateResPart> Part(FlatBufferBuilder b, flatmsg.battlemsg.FrameUpdateResAny type, int spec)
	{
		return flatmsg.battlemsg.FrameUpdateResPart.CreateFrameUpdateResPart(b, type, spec);
	}

	/// <summary>unit hits target for damage (factor 1000: no crit).</summary>
	static Offset<flatmsg.battlemsg.FrameUpdateResPart> Hit(FlatBufferBuilder b, int unit, int target, int damage)
	{
		flatmsg.battlemsg.FrameUpdateResHit.StartDamagesVector(b, 1);
		flatmsg.battlemsg.FrameUpdateResHitDamage.CreateFrameUpdateResHitDamage(b, target, 0, damage, 1000);
		VectorOffset damages = b.EndVector();
		return Part(b, flatmsg.battlemsg.FrameUpdateResAny.FrameUpdateResHit, flatmsg.battlemsg.FrameUpdateResHit.CreateFrameUpdateResHit(b, unit, 1, 0, 0, 0, damages).Value);
	}

	/// <summary>Enters stage 102 as the stage window's 进入副本 does, until the stage's HUD is up.</summary>
	static void EnterStage(GameRun game)
	{
		PlayerManager.playerSkills = null;
		FubenManager.HandleLoginCheckpoint(true, 102);
		Assert.True(game.Received("2001 LOGIN_FUBEN int:102"), game.Log);
		Assert.True(game.Until(() => !PlayerManager.isInScene && Control.gameStatus == Control.STATUS_GAMELOOP && SceneManager.isReady && SceneManager.sceneCore.GetUnit(5001) != null), game.Log);
		game.Frames(5);
	}

	/// <summary>
	/// A tap on skill button i of the stage HUD (a touch button, MultipleButton.UpdateMobile).
	/// </summary>
	static void Attack(int i)
	{
		Rect r = GameRun.Field<Rect[]>(Control.fightGUI, "attackBtnRects")[i];
		Host.Touch(r.center.x, r.center.y);
		Host.Frames(3);
	}

	/// <summary>Until the client has sent an attack with skill 100 (普通攻击) in a frame request (2200: frame, 1 attack, its number, skill).</summary>
	static bool Attacked(GameRun game)
	{
		return game.Until(() => Regex.IsMatch(game.Log, "2200 FUBEN_FRAME_REQUEST int:[0-9]+ hex:0001[0-9A-F]{8}00000064"));
	}

	/// <summary>The bandit's frame on landing in the wild, and each frame request answered with the player's blow, the bandit's and the player's death.</summary>
	static string WildFight()
	{
		return StageFrame("2003", Bandit, b => new Offset<flatmsg.battlemsg.FrameUpdateResPart>[0])
			+ StageFrame("2200", b => new Offset<flatmsg.battlemsg.FrameUpdateResUnit>[0], b => new[] {
				Hit(b, 1001, 5001, 120), Hit(b, 5001, 1001, 1000),
				Part(b, flatmsg.battlemsg.FrameUpdateResAny.FrameUpdateResDeath, FrameUpdateResDeath.CreateFrameUpdateResDeath(b, 1001).Value) });
	}

	[Fact]
	public void TheAttackButtonStrikesAMonsterAndADeathOffersARevive()
	{
		// The skills come with entering the world (11015 under 604): in the wild no stage entry asks.
		PlayerManager.playerSkills = null;
		using (GameRun game = new GameRun(GameRun.Replies("world.txt") + Wild() + WildFight()))
		{
			game.EnterWorld();
			FlyToWild(game);
			Attack(0);
			Assert.True(Attacked(game), game.Log);
			Assert.True(game.Until(() => SceneManager.sceneCore.GetUnit(5001).CombatPart.iCurrHp == 380), game.Log);
			Assert.True(game.Sees("原地复活"), GameRun.Drawn());
			Assert.True(PlayerManager.playerState.IsDead);
			// 幽风林 allows 3 revives (ti_changjing_canshu.dat); the first costs 10 diamonds.
			Assert.Contains("剩余复活次数3", game.Texts);
			Assert.Contains("10", game.Texts);
			game.Click("原地复活");
			Assert.True(game.Received("2205 REVIVE_EX"), game.Log);
			Assert.True(game.Until(() => !PlayerManager.playerState.IsDead && Control.guiManager.FindGUI(309) == null), game.Log);
			Assert.Equal(90, PlayerManager.player.iDiamond);
		}
	}

	/// <summary>field.txt with the flight landing in the wild: 幽风林 (scene 309, type 8) as a stage login, the player born at (10,10) beside the bandit.</summary>
	static string Wild()
	{
		string replies = GameRun.Replies("field.txt");
		int from = replies.IndexOf("2003 -> 12000");
		Assert.True(from >= 0);
		int to = replies.IndexOf('\n', from);
		return replies.Remove(from, to - from).Insert(from, "2003 -> 12001 short:0 int:1001 int:309 long:4 long:0 short:1 long:0 int:0 int:0 string:\"幽风林\" byte:8 byte:0 string:xinshoucun float:10 float:0 float:10 float:0 float:0 float:1 int:100 int:100 float:5 float:60 float:6.2 byte:0 short:0 string:\"\" string:\"\" string:\"\"");
	}

	/// <summary>Map → 世界 → the flight point at (x, y) on the world map → 前往.</summary>
	static void FlyTo(GameRun game, float x, float y)
	{
		ClickMinimap(game);
		game.Click("世界");
		Host.Click(x, y);
		game.Frames(3);
		game.Click("前往");
	}

	/// <summary>The flight to 幽风林 (50 silver), until the wild scene's HUD is up with the bandit in it.</summary>
	static void FlyToWild(GameRun game)
	{
		FlyTo(game, 180, 295);
		game.Click("确定");
		Assert.True(game.Received("2003 GATE_TRANSMIT int:10001001 int:30800201"), game.Log);
		Assert.True(game.Until(() => SceneManager.sceneCore.eSceneType == ComponentEngine.ESceneType.EWild && Control.gameStatus == Control.STATUS_GAMELOOP && SceneManager.isReady && SceneManager.sceneCore.GetUnit(5001) != null), game.Log);
		game.Frames(5);
	}

	[Fact]
	public void TheWildHangUpButtonSetsThePotionAndReviveLimitsAndStarts()
	{
		HangUpGUI.iAutoUseHPPercent = 30;
		HangUpGUI.iAutoReliveTime = 0;
		string errors = GameRun.StdErr(() =>
		{
			using (GameRun game = new GameRun(GameRun.Replies("world.txt") + Wild() + WildFight()))
			{
				game.EnterWorld();
				FlyToWild(game);
				Rect hangUp = GameRun.Field<Rect[]>(Control.fightGUI, "otherRectsFuben")[2];
				Host.Click(hangUp.center.x, hangUp.center.y);
				Assert.True(game.Sees("挂机设置"), GameRun.Drawn());
				game.Click("30");
				game.Click("5");
				game.Click("0");
				game.Click("确定");
				Assert.True(game.Sees("50"), GameRun.Drawn());
				// At most as many revives as the scene allows (3 in ti_changjing_canshu.dat).
				game.Click("0");
				game.Click("9");
				game.Click("确定");
				Assert.True(game.Sees("3"), GameRun.Drawn());
				game.Click("开始挂机");
				Assert.True(game.Until(() => PlayerManager.playerState.IsAiControl), GameRun.Drawn());
				Assert.Equal(50, HangUpGUI.iAutoUseHPPercent);
				Assert.Equal(3, HangUpGUI.iAutoReliveTime);
				// The AI (bt/PlayerAi.ai) attacks the bandit on its own; each blow back kills the
				// player, who revives himself 3 times, and the fourth death ends the auto battle.
				Assert.True(Attacked(game), game.Log);
				Assert.True(game.Until(() => !PlayerManager.playerState.IsAiControl, 1500), game.Log);
				Assert.Equal(3, Regex.Matches(game.Log, "2205 REVIVE_EX").Count);
			}
		});
		Assert.DoesNotContain("Exception", errors);
	}

	[Fact]
	public void AKilledMonsterDropsSilverThatFliesToThePlayerAndIsPickedUp()
	{
		// The attack kills the bandit, which drops loot 7001: 300 silver for the player (12202, state 0).
		string fight = StageFrame("2001", Bandit, b => new Offset<flatmsg.battlemsg.FrameUpdateResPart>[0])
			+ StageFrame("2200", b => new Offset<flatmsg.battlemsg.FrameUpdateResUnit>[0], b => new[] {
				Hit(b, 1001, 5001, 500),
				Part(b, flatmsg.battlemsg.FrameUpdateResAny.FrameUpdateResDeath, FrameUpdateResDeath.CreateFrameUpdateResDeath(b, 5001).Value) })
			+ "2200 -> 12202 short:0 byte:0 long:7001 int:5001 int:1001 int:0 int:0 byte:1 int:13 int:300 string:银币 string:yinbi byte:1 short:1 string:\"\" byte:0 byte:0 byte:0 byte:0\n";
		using (GameRun game = InWorld(fight))
		{
			EnterStage(game);
			Attack(0);
			Assert.True(game.Received("2200 FUBEN_FRAME_REQUEST"), game.Log);
			Assert.True(game.Until(() => ActorManager.allDropActor.ContainsKey(7001)), game.Log);
			Assert.True(game.Until(() => SceneManager.sceneCore.GetUnit(5001) == null || SceneManager.sceneCore.GetUnit(5001).IsDead), game.Log);
			Assert.True(game.Received("2202 PICK_DROPS long:7001", 600), game.Log);
			Assert.True(game.Until(() => !ActorManager.allDropActor.ContainsKey(7001)), game.Log);
			// Picked once: the answer ends the pick requests a landed drop repeats every 30 frames.
			game.Frames(40);
			Assert.Equal(1, game.Log.Split("2202 PICK_DROPS").Length - 1);
			Assert.Equal(5300, PlayerManager.player.iYinBi);
		}
	}

	[Fact]
	public void AnItemsSourcesListItsNpcAndItsWildAreaOnTheWorldMap()
	{
		using (GameRun game = InWorld())
		{
			// As the pet window's 获取途径 opens it for a pet item.
			Control.guiManager.OpenGUI(new PropsDropInfoGUI(2001));
			Assert.True(game.Sees("获取途径"));
			Assert.Contains("杂货商", game.Texts);
			game.Click("幽风林");
			Assert.True(game.Sees("幽风林：野外挂机之地，5级开放。"), GameRun.Drawn());
			Assert.Equal(309, TransmitManager.trackSceneId);
		}
	}
}

using System;
using System.Text.RegularExpressions;
using FlatBuffers;
using flatmsg.scenemsg;
using flatmsg.sharemsg;
using UnityEngine;
using Xunit;

/// <summary>J12 enter the world, J13 create a role, J14 delete and rename a role, J16 the main game screen.</summary>
public class WorldTests
{
	static string World() { return GameRun.Replies("world.txt"); }

	/// <summary>world.txt with an account that has no role yet.</summary>
	static string NoRole()
	{
		return World().Replace("short:1 int:1001 string:\"测试角色\" short:10 int:1 short:0", "short:0");
	}

	/// <summary>
	/// A town frame update (12101, a FlatBuffers body) as the answer to the player's move (2100):
	/// player 2001 路人甲 (model 1 of ti_ziyuan.dat) appears at (12,12) and travels to (16,12).
	/// </summary>
	static string PasserbyReply()
	{
		FlatBufferBuilder b = new FlatBufferBuilder(256);
		StringOffset name = b.CreateString("路人甲");
		FrameUpdateResUnit.StartFrameUpdateResUnit(b);
		FrameUpdateResUnit.AddUnitRefid(b, 2001);
		FrameUpdateResUnit.AddUnitName(b, name);
		FrameUpdateResUnit.AddUnitData(b, FrameUpdateResUnitData.CreateFrameUpdateResUnitData(b, 2001, 1, 0, 1, 12, 0, 1, 0, 1, 0, 0, 0, 12000, 12000, 0, 1000, 1f, false, false));
		VectorOffset units = FrameUpdateRes.CreateUnitsVector(b, new[] { FrameUpdateResUnit.EndFrameUpdateResUnit(b) });
		Offset<FrameUpdateResTravel> travel = FrameUpdateResTravel.CreateFrameUpdateResTravel(b, 2001, 16000, 12000, 4000, 1f, 1, 30);
		VectorOffset parts = FrameUpdateRes.CreatePartsVector(b, new[] { FrameUpdateResPart.CreateFrameUpdateResPart(b, FrameUpdateResAny.FrameUpdateResTravel, travel.Value) });
		b.Finish(FrameUpdateRes.CreateFrameUpdateRes(b, 0, 0, default(Offset<FrameUpdateResGameTime>), units, parts).Value);
		byte[] body = b.SizedByteArray();
		return "2100 -> 12101 int:" + body.Length + " hex:" + Convert.ToHexString(body) + "\n";
	}

	[Fact]
	public void ChoosingTheRoleLoadsTheSceneAndStartsTheGameLoop()
	{
		using (GameRun game = new GameRun(World()))
		{
			game.ToRoleList();
			Assert.Contains("测试角色", game.Texts);
			game.Click("开始");
			Assert.True(game.Received("604 INIT_SYN int:1001"), game.Log);
			Assert.True(game.Until(() => game.Texts.Exists(t => t.EndsWith("%"))), "no loading bar");
			Assert.True(game.Until(() => Control.gameStatus == Control.STATUS_GAMELOOP), game.Log);
			Assert.Contains("2000 LOAD_SCENE int:1", game.Log);
			Assert.True(game.Sees("测试角色"));
			Assert.Contains("新手村", game.Texts);
			Assert.Equal(10, PlayerManager.player.iLevel);
			Assert.Same(PlayerManager.playerState, SceneManager.sceneCore.GetUnit(1001));
		}
	}

	[Fact]
	public void ABannedRoleStaysOnTheRoleScreenWithTheReason()
	{
		string banned = World().Replace("604 -> 10604 short:0 ", "604 -> 10604 short:-3 int:-1 #");
		using (GameRun game = new GameRun(banned))
		{
			game.ToRoleList();
			game.Click("开始");
			Assert.True(game.Sees("该角色已被永久封停！"));
			game.Frames(10);
			Assert.DoesNotContain("LOAD_SCENE", game.Log);
			Assert.Equal(Control.STATUS_CREATE_CHAR, Control.gameStatus);
		}
	}

	[Fact]
	public void ANewAccountCreatesARoleWithTheRandomNickname()
	{
		using (GameRun game = new GameRun(NoRole()))
		{
			game.ToRoleList();
			Assert.Contains("新建角色", game.Texts);
			Assert.True(game.Received("603 RANDOM_NICKNAME byte:0"), game.Log);
			Assert.True(game.Sees("随机侠客"));
			game.Click("创建");
			Assert.True(game.Received("601 CREATE_ROLE string:\"随机侠客\" int:1"), game.Log);
			Assert.True(game.Sees("选择角色"));
			Assert.Contains("随机侠客", game.Texts);
			// The role screen puts the new role's parts on its model (a queued model change) before the world loads.
			Assert.True(game.Until(() => Control.gameStatus != Control.STATUS_CREATE_CHAR || GameRun.Field<System.Collections.ICollection>(Control.assetManager, "actorBornQueue").Count == 0));
			Assert.Equal(Control.STATUS_CREATE_CHAR, Control.gameStatus);
			Assert.True(game.Received("604 INIT_SYN int:1002"), game.Log);
		}
	}

	[Fact]
	public void AnIllegalNicknameIsRefusedBeforeAnyRequest()
	{
		using (GameRun game = new GameRun(NoRole()))
		{
			game.ToRoleList();
			Assert.True(game.Sees("随机侠客"));
			game.Type(1, "坏 名字!");
			game.Click("创建");
			Assert.True(game.Sees("昵称长度不符或存在非法字符!"));
			game.Frames(10);
			Assert.DoesNotContain("CREATE_ROLE", game.Log);
		}
	}

	[Fact]
	public void DeletingTheOnlyRoleOpensTheCreateScreen()
	{
		using (GameRun game = new GameRun(World()))
		{
			game.ToRoleList();
			game.Click("删除");
			game.Type(1, "YES");
			game.Click("确定");
			Assert.True(game.Received("602 DELETE_ROLE int:1001"), game.Log);
			Assert.True(game.Sees("新建角色"));
			Assert.Empty(PlayerManager.AlreadyCreateRoleList);
		}
	}

	[Fact]
	public void DeletingWithoutTheUpperCaseYesSendsNothing()
	{
		using (GameRun game = new GameRun(World()))
		{
			game.ToRoleList();
			game.Click("删除");
			game.Type(1, "yes");
			game.Click("确定");
			Assert.True(game.Sees("输入信息不正确！！"));
			game.Frames(10);
			Assert.DoesNotContain("DELETE_ROLE", game.Log);
		}
	}

	[Fact]
	public void RenamingTheRoleInTheWorldChangesItsName()
	{
		using (GameRun game = new GameRun(World()))
		{
			game.EnterWorld();
			Host.Click(63, 43);
			game.Click("改名");
			Assert.Equal(new Vector2(Screen.width / 2f, Screen.height / 2f), Control.guiManager.GetGUIRect().center);
			game.Type(1, "新名字");
			game.Click("确定");
			Assert.True(game.Received("1006 MODIFY_PLAYER_NAME string:\"新名字\""), game.Log);
			Assert.True(game.Sees("恭喜您！角色更名成功O(∩_∩)O~"));
			Assert.Equal("新名字", PlayerManager.player.strName);
			Assert.Equal("新名字", PlayerManager.AlreadyCreateRoleList[0].strNickName);
			// Closed, the window's model view leaves the scene's camera whole: the name shows over the player.
			game.TipGone("恭喜您！角色更名成功O(∩_∩)O~");
			Host.Click(1205, 40);
			Assert.True(game.Until(() => !Control.guiManager.IsHaveOpenGUI()));
			Assert.True(game.Until(() => Host.LastFrame.Exists(d => d.Text == "新名字" && new Rect(0, 0, Screen.width, Screen.height).Contains(d.Rect.center))), GameRun.Drawn());
		}
	}

	[Fact]
	public void RenamingToTheSameNameSendsNothing()
	{
		using (GameRun game = new GameRun(World()))
		{
			game.EnterWorld();
			Host.Click(63, 43);
			game.Click("改名");
			game.Type(1, "测试角色");
			game.Click("确定");
			Assert.True(game.Sees("您输入的新昵称与当前昵称相同！"));
			game.Frames(10);
			Assert.DoesNotContain("MODIFY_PLAYER_NAME", game.Log);
		}
	}

	[Fact]
	public void TheJoystickMovesThePlayerAndTheFrameSyncBringsAnotherPlayer()
	{
		using (GameRun game = new GameRun(World() + PasserbyReply()))
		{
			game.EnterWorld();
			Assert.Contains("Lv", game.Texts);
			Vector3 start = PlayerManager.playerGameObject.transform.position;
			Host.Drag(175, 580, 255, 580, 60);
			game.Frames(62);
			Assert.NotEqual(start, PlayerManager.playerGameObject.transform.position);
			// The move requests carry the positions the stick moves the player through (x 1000 per unit).
			MatchCollection sent = Regex.Matches(game.Log, @"2100 SCENE_FRAME_REQUEST int:-?\d+ short:1 int:(\d+) int:(\d+)");
			Match last = sent[sent.Count - 1];
			Assert.True(int.Parse(last.Groups[1].Value) > 10000 && last.Groups[2].Value == "10000", last.Value);
			Assert.True(game.Sees("路人甲"), GameRun.Drawn());
			// The passerby walks in real time, so how far it is after a count of frames depends on the machine.
			Transform passerby = SceneManager.sceneCore.GetUnit(2001).GameObject.transform;
			Assert.True(game.Until(() => Mathf.Abs(passerby.position.x - 16f) < 0.5f && Mathf.Abs(passerby.position.z - 12f) < 0.5f), passerby.position.ToString());
		}
	}

	[Fact]
	public void ATapOnTheMapWalksThePlayerToThatPlace()
	{
		using (GameRun game = new GameRun(World()))
		{
			game.EnterWorld();
			Rect minimap = GameRun.Field<Rect[]>(Control.fightGUI, "otherRects")[4];
			Host.Click(minimap.center.x, minimap.center.y);
			Assert.True(game.Sees("领航员："), GameRun.Drawn());
			// A tap on the map where the stick lies under it, held over a slow frame (a scene step
			// of 100 ms passes while it is down): the map's 560 x 560 picture of the 100 x 100
			// scene, drawn from x 190, puts (330,560) at (25, 8.9).
			Host.Click(330, 560);
			game.Frames(1);
			System.Threading.Thread.Sleep(150);
			Assert.True(game.Until(() => PlayerManager.playerState.CurrNavPathPoint == null, 1500), game.Log);
			Vector3 at = PlayerManager.playerGameObject.transform.position;
			Assert.True(Mathf.Abs(at.x - 25f) < 0.5f && Mathf.Abs(at.z - 8.9f) < 0.5f, at + "\n" + game.Log);
		}
	}
}

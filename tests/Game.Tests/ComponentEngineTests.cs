using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ComponentEngine;
using UnityEngine;
using Xunit;

public class ComponentEngineTests
{
	// Built the way MilitaryBornSync builds a spawned unit: builder (adds it to the scene), combat
	// part, InitComponent, fight roster.
	static DomeUnitCore Spawn(int id, EUnitType type, short camp, Vector3 pos)
	{
		GameObject model = new GameObject("unit" + id);
		model.transform.position = pos;
		DomeUnitCore unit = type == EUnitType.EPlayer
			? DomeUnitBuilder.BuildUnit(id, 100 + id, type, camp, model, 0)
			: DomeUnitBuilder.BuildMonsterUnit(id, type, camp, model, 0);
		unit.AddComponent<CombatPartComponent>();
		unit.CombatPart.fMoveSpeed = 20000;		// 20 units a second
		unit.InitComponent();
		DomeSceneCore.fightManager.Actors.AddLast(unit);
		return unit;
	}

	/// <summary>A fresh engine and a town scene whose local player is unit 1.</summary>
	static DomeSceneCore TownScene()
	{
		string dir = Path.Combine(Path.GetTempPath(), "ComponentEngineTests-" + Guid.NewGuid().ToString("N"));
		PlayerLoop.Setup(Path.Combine(dir, "Resources"), Path.Combine(dir, "run"));
		CommonTexture2.LoadFightTexture(true);
		DomeSceneCore scene = new DomeSceneCore();
		scene.LocalPlayerId = 1;
		scene.eSceneType = ESceneType.EScene;
		return scene;
	}

	[Fact]
	public void FrameSyncMoveCarriesAMonsterAwayAndTheLocalPlayersAiIsToldItLeft()
	{
		DomeSceneCore scene = TownScene();
		scene.iCurrSelfFrameNumber = 10;
		DomeUnitCore player = Spawn(1, EUnitType.EPlayer, 1, Vector3.zero);
		player.StartAiControl(20, null);

		// The monster arrives after the AI started: the scene's unit-added event puts it on the
		// AI's hate list.
		DomeUnitCore monster = Spawn(2, EUnitType.EMonster, 2, new Vector3(10, 0, 0));
		Assert.True(player.AI.SetTarget(1));
		Assert.True(player.AI.CheckDistance(0, 15));

		// A server frame: the monster walks to (40, 0, 0).
		FrameMoveSync move = new FrameMoveSync(2, 10);
		move.iType = EMoveType.EWalk;
		move.goalPos = new Vector3(40, 0, 0);
		move.dir = Vector3.right;
		scene.AppendFrameAction(new List<FrameSync> { move });
		scene.FixedUpdate();

		Stopwatch clock = Stopwatch.StartNew();
		while (monster.Position.CurrPosition.x < 39.9f && clock.Elapsed.TotalSeconds < 10)
		{
			Thread.Sleep(10);
			PlayerLoop.Update();
			scene.Update();
		}
		Assert.InRange(monster.Position.CurrPosition.x, 39.9f, 47f);
		Assert.False(player.AI.CheckDistance(0, 15));

		// 30 units from the local player a town scene drops the unit, and the removal is told to
		// the listening AI, which lets go of it.
		scene.FixedUpdate();
		Assert.Null(scene.GetUnit(2));
		Assert.False(player.AI.SetTarget(1));

		scene.FreeData();
	}

	[Fact]
	public void AHitThatRegainsHpPutsItsBulletsElementOnTheCasterForItsTime()
	{
		DomeSceneCore scene = TownScene();
		DomeUnitCore player = Spawn(1, EUnitType.EPlayer, 1, Vector3.zero);
		player.CombatPart.SetAttribute(EnumAttrType.iMaxHp, 100);
		player.CombatPart.SetAttribute(EnumAttrType.iCurrHp, 50);

		// A frame where the player's blow wins him 20 HP; its bullet's hit, as a skill file
		// writes it, carries an element of 0.3 s.
		FrameHitSync hit = new FrameHitSync(1, 0);
		hit.iHpRegain = 20;
		hit.hurts = new Dictionary<int, FrameHitSync.HitDamage>();
		hit.skill_hit = Newtonsoft.Json.JsonConvert.DeserializeObject<Hit>("{\"elems\":[{\"func\":\"BaseElem\",\"time\":0.3}]}", JsonFileManager.Jss);
		scene.AppendFrameAction(new List<FrameSync> { hit });
		PlayerLoop.Update();
		float attached = Time.time;
		scene.FixedUpdate();
		Assert.Equal(70, player.CombatPart.iCurrHp);
		List<ElemImplement> elems = GameRun.Field<List<ElemImplement>>(player.CombatPart, "elems");
		Assert.Single(elems);

		// It lasts its time, then the combat part drops it.
		Stopwatch clock = Stopwatch.StartNew();
		while (elems.Count > 0 && clock.Elapsed.TotalSeconds < 2)
		{
			Thread.Sleep(10);
			PlayerLoop.Update();
			scene.Update();
		}
		Assert.Empty(elems);
		Assert.InRange(Time.time - attached, 0.3f, 0.6f);

		scene.FreeData();
	}
}

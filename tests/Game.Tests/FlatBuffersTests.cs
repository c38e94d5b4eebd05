using System.Linq;
using FlatBuffers;
using flatmsg.battlemsg;
using flatmsg.sharemsg;
using Xunit;

public class FlatBuffersTests
{
	// A battle frame with one unit (every sub-table and struct) and one part of each union kind,
	// built through the generated code and read back as Message.GetFlatbuffers hands it over.
	[Fact]
	public void BattleFrameUpdateResRoundTrips()
	{
		var b = new FlatBufferBuilder(64);

		var guild = FrameUpdateResUnitGuild.CreateFrameUpdateResUnitGuild(b, 9000000001L, b.CreateString("guild"), b.CreateString("chief"), 12, b.CreateString("flag"));
		var titles = FrameUpdateResUnitPlayer.CreateTitlesVector(b, new[] { FrameUpdateResUnitTitle.CreateFrameUpdateResUnitTitle(b, b.CreateString("title"), b.CreateString("ticon")) });
		var dresses = FrameUpdateResUnitPlayer.CreateDressesVector(b, new[] {
			FrameUpdateResUnitDress.CreateFrameUpdateResUnitDress(b, 1, b.CreateString("hat")),
			FrameUpdateResUnitDress.CreateFrameUpdateResUnitDress(b, 2, b.CreateString("coat")) });
		var player = FrameUpdateResUnitPlayer.CreateFrameUpdateResUnitPlayer(b, 5, -1, b.CreateString("pos"), b.CreateString("fabao"), 3, guild, titles, dresses);
		var npc = FrameUpdateResUnitNpc.CreateFrameUpdateResUnitNpc(b, b.CreateString("hello"), b.CreateString("shop"), b.CreateString("1,2"));
		var pet = FrameUpdateResUnitPet.CreateFrameUpdateResUnitPet(b, 10, 20, 30, 255, 4);
		var skills = FrameUpdateResUnit.CreateSkillsVector(b, new[] { 101, 102, 103 });
		var name = b.CreateString("名字");
		FrameUpdateResUnit.StartFrameUpdateResUnit(b);
		FrameUpdateResUnit.AddUnitRefid(b, 77);
		FrameUpdateResUnit.AddUnitName(b, name);
		FrameUpdateResUnit.AddUnitData(b, FrameUpdateResUnitData.CreateFrameUpdateResUnitData(b, 1001, 2, 3, 4, 50, 1234567890123L, 6, 7, 8, 9, 10, 11, -1200, 3400, -707, 707, 1.5f, true, false));
		FrameUpdateResUnit.AddUnitAttr(b, Attr(b));
		FrameUpdateResUnit.AddPlayer(b, player);
		FrameUpdateResUnit.AddNpc(b, npc);
		FrameUpdateResUnit.AddPet(b, pet);
		FrameUpdateResUnit.AddTower(b, FrameUpdateResUnitTower.CreateFrameUpdateResUnitTower(b, 21, 22, 23, 24));
		FrameUpdateResUnit.AddSkills(b, skills);
		var units = FrameUpdateRes.CreateUnitsVector(b, new[] { FrameUpdateResUnit.EndFrameUpdateResUnit(b) });

		FrameUpdateResHit.StartDamagesVector(b, 1);
		FrameUpdateResHitDamage.CreateFrameUpdateResHitDamage(b, 77, 5, 60, 150);
		var damages = b.EndVector();
		FrameUpdateResHit.StartShiftsVector(b, 1);
		FrameUpdateResHitShift.CreateFrameUpdateResHitShift(b, 78, 1, 2, 3, 4);
		var shifts = b.EndVector();
		FrameUpdateResHit.StartDodgesVector(b, 2);
		FrameUpdateResHitDodge.CreateFrameUpdateResHitDodge(b, 80);
		FrameUpdateResHitDodge.CreateFrameUpdateResHitDodge(b, 79);
		var dodges = b.EndVector();
		FrameUpdateResAttrsSync.StartFrameUpdateResAttrsSync(b);
		FrameUpdateResAttrsSync.AddUnitRefid(b, 77);
		FrameUpdateResAttrsSync.AddUnitLevel(b, 60);
		FrameUpdateResAttrsSync.AddUnitAttr(b, Attr(b));
		FrameUpdateResAttrsSync.AddPlayer(b, player);
		var attrsSync = FrameUpdateResAttrsSync.EndFrameUpdateResAttrsSync(b);
		var chatMsg = b.CreateString("hi all");
		var parts = FrameUpdateRes.CreatePartsVector(b, new[] {
			Part(b, FrameUpdateResAny.FrameUpdateResMove, FrameUpdateResMove.CreateFrameUpdateResMove(b, 77, 100, -200, 30, -40, 2).Value),
			Part(b, FrameUpdateResAny.FrameUpdateResDeath, FrameUpdateResDeath.CreateFrameUpdateResDeath(b, 77, 1, 2).Value),
			Part(b, FrameUpdateResAny.FrameUpdateResUnitsSync, FrameUpdateResUnitsSync.CreateFrameUpdateResUnitsSync(b, FrameUpdateResUnitsSync.CreateRefidsVector(b, new[] { 77, 78 })).Value),
			Part(b, FrameUpdateResAny.FrameUpdateResAttrsSync, attrsSync.Value),
			Part(b, FrameUpdateResAny.FrameUpdateResTravel, FrameUpdateResTravel.CreateFrameUpdateResTravel(b, 77, 5, 6, 7, 0.25f, 1, 900).Value),
			Part(b, FrameUpdateResAny.FrameUpdateResRevive, FrameUpdateResRevive.CreateFrameUpdateResRevive(b, 77, 2, 500).Value),
			Part(b, FrameUpdateResAny.FrameUpdateResAttack, FrameUpdateResAttack.CreateFrameUpdateResAttack(b, 77, 8, 9, 10, 11, 12).Value),
			Part(b, FrameUpdateResAny.FrameUpdateResEmit, FrameUpdateResEmit.CreateFrameUpdateResEmit(b, 77, 8, 13, 14, 15, 16, 17, 0).Value),
			Part(b, FrameUpdateResAny.FrameUpdateResHit, FrameUpdateResHit.CreateFrameUpdateResHit(b, 77, 8, 13, 14, 25, damages, shifts, dodges).Value),
			Part(b, FrameUpdateResAny.FrameUpdateResClose, FrameUpdateResClose.CreateFrameUpdateResClose(b, 1).Value),
			Part(b, FrameUpdateResAny.FrameUpdateResChat, FrameUpdateResChat.CreateFrameUpdateResChat(b, 77, chatMsg, 1).Value),
			Part(b, FrameUpdateResAny.FrameUpdateResCombatStandby, FrameUpdateResCombatStandby.CreateFrameUpdateResCombatStandby(b, 77, 3).Value),
			Part(b, FrameUpdateResAny.FrameUpdateResTowerStatus, FrameUpdateResTowerStatus.CreateFrameUpdateResTowerStatus(b, 90, 2).Value) });

		FrameUpdateResBlock.StartFrameUpdateResBlock(b);
		FrameUpdateResBlock.AddBaseid(b, 31);
		FrameUpdateResBlock.AddBlockState(b, 1);
		FrameUpdateResBlock.AddActivateTime(b, 32);
		FrameUpdateResBlock.AddDurationTime(b, 33);
		FrameUpdateResBlock.AddCenterPos(b, FrameUpdateResBlockCenterPos.CreateFrameUpdateResBlockCenterPos(b, 1.25f, 2.5f, -3.75f));
		var blocks = FrameUpdateRes.CreateBlocksVector(b, new[] { FrameUpdateResBlock.EndFrameUpdateResBlock(b) });
		var rows = FrameUpdateResRank.CreateRankVector(b, new[] { FrameUpdateResRankRank.CreateFrameUpdateResRankRank(b, 1, b.CreateString("boss killer"), 99.5f) });
		var ranks = FrameUpdateRes.CreateRanksVector(b, new[] { FrameUpdateResRank.CreateFrameUpdateResRank(b, b.CreateString("damage"), rows) });
		var gametime = FrameUpdateResGameTime.CreateFrameUpdateResGameTime(b, 2, 41, 42, 43, 44);

		FrameUpdateRes.StartFrameUpdateRes(b);
		FrameUpdateRes.AddResult(b, 1);
		FrameUpdateRes.AddFrameno(b, 4321);
		FrameUpdateRes.AddCountdown(b, FrameUpdateResCountDown.CreateFrameUpdateResCountDown(b, 4400, 2, 30));
		FrameUpdateRes.AddGametime(b, gametime);
		FrameUpdateRes.AddUnits(b, units);
		FrameUpdateRes.AddParts(b, parts);
		FrameUpdateRes.AddBlocks(b, blocks);
		FrameUpdateRes.AddRanks(b, ranks);
		b.Finish(FrameUpdateRes.EndFrameUpdateRes(b).Value);

		var res = FrameUpdateRes.GetRootAsFrameUpdateRes(new ByteBuffer(b.SizedByteArray()));
		Assert.Equal((short)1, res.Result);
		Assert.Equal(4321, res.Frameno);
		Assert.Equal((4400, (sbyte)2, 30), (res.Countdown.FrameNo, res.Countdown.ShowType, res.Countdown.Period));
		var gt = res.Gametime;
		Assert.Equal(((sbyte)2, 41, 42, 43, 44), (gt.Type, gt.LeftTime, gt.Daytime, gt.Nightfall, gt.Night));

		Assert.Equal(1, res.UnitsLength);
		var unit = res.GetUnits(0);
		Assert.Equal(77, unit.UnitRefid);
		Assert.Equal("名字", unit.UnitName);
		var d = unit.UnitData;
		Assert.Equal((1001, (short)2, (short)3, (short)4, (short)50, 1234567890123L, 6, 7, 8, 9, 10, 11), (d.Baseid, d.Basetype, d.Abilitytype, d.Campid, d.Level, d.Teamid, d.Classid, d.Avatarid, d.ModelJichu, d.ModelToubu, d.ModelShenti, d.ModelWuqi));
		Assert.Equal((-1200, 3400, (short)-707, (short)707, 1.5f, true, false), (d.PosX, d.PosZ, d.DirX, d.DirZ, d.Scale, d.IsDead, d.IsNewborn));
		AssertAttr(unit.UnitAttr);
		AssertPlayer(unit.Player);
		Assert.Equal(("hello", "shop", "1,2"), (unit.Npc.Talk, unit.Npc.Function, unit.Npc.FuncArgs));
		Assert.Equal(((byte)10, (byte)20, (byte)30, (byte)255, (byte)4), (unit.Pet.ColorR, unit.Pet.ColorG, unit.Pet.ColorB, unit.Pet.ColorA, unit.Pet.Variation));
		Assert.Equal((21, 22, 23, 24), (unit.Tower.DamageModel, unit.Tower.SeriousdamageModel, unit.Tower.Guangxiao, unit.Tower.PohuaiGuangxiao));
		Assert.Equal(new[] { 101, 102, 103 }, Enumerable.Range(0, unit.SkillsLength).Select(unit.GetSkills));

		Assert.Equal(13, res.PartsLength);
		var kinds = Enumerable.Range(0, res.PartsLength).Select(i => res.GetParts(i).SpecType).ToArray();
		Assert.Equal(System.Enum.GetValues<FrameUpdateResAny>().Skip(1), kinds);
		var move = res.GetParts(0).GetSpec(new FrameUpdateResMove());
		Assert.Equal((77, 100, -200, (short)30, (short)-40, 2), (move.UnitRefid, move.PosX, move.PosZ, move.DirX, move.DirZ, move.Type));
		var death = res.GetParts(1).GetSpec(new FrameUpdateResDeath());
		Assert.Equal((77, (sbyte)1, (sbyte)2), (death.UnitRefid, death.DeathType1, death.DeathType2));
		var sync = res.GetParts(2).GetSpec(new FrameUpdateResUnitsSync());
		Assert.Equal(new[] { 77, 78 }, Enumerable.Range(0, sync.RefidsLength).Select(sync.GetRefids));
		var attrs = new FrameUpdateResAttrsSync();
		res.GetParts(3).GetSpec(attrs); // the game reads unions this way: the passed object is filled in
		Assert.Equal((77, (short)60), (attrs.UnitRefid, attrs.UnitLevel));
		AssertAttr(attrs.UnitAttr);
		AssertPlayer(attrs.Player);
		var travel = res.GetParts(4).GetSpec(new FrameUpdateResTravel());
		Assert.Equal((77, 5, 6, 7, 0.25f, (sbyte)1, 900), (travel.UnitRefid, travel.PosX, travel.PosZ, travel.Speed, travel.Scale, travel.ActionFlag, travel.StopFrameno));
		var revive = res.GetParts(5).GetSpec(new FrameUpdateResRevive());
		Assert.Equal((77, (sbyte)2, 500), (revive.UnitRefid, revive.ReviveType, revive.ShengMing));
		var attack = res.GetParts(6).GetSpec(new FrameUpdateResAttack());
		Assert.Equal((77, 8, 9, 10, 11, (short)12), (attack.UnitRefid, attack.CastId, attack.SkillId, attack.PosX, attack.PosZ, attack.ActionBaseid));
		var emit = res.GetParts(7).GetSpec(new FrameUpdateResEmit());
		Assert.Equal((77, 8, (short)13, (short)14, 15, 16, (short)17, (short)0), (emit.UnitRefid, emit.CastId, emit.EmiterBaseid, emit.BulletIndex, emit.PosX, emit.PosZ, emit.DirX, emit.DirZ));
		var hit = res.GetParts(8).GetSpec(new FrameUpdateResHit());
		Assert.Equal((77, 8, (short)13, (short)14, 25), (hit.UnitRefid, hit.CastId, hit.EmiterBaseid, hit.BulletIndex, hit.EnergyRegain));
		var dmg = hit.GetDamages(0);
		Assert.Equal((1, 77, 5, 60, (short)150), (hit.DamagesLength, dmg.UnitRefid, dmg.Abs1Value, dmg.Dmg1Value, dmg.Dmg1Factor));
		var shift = hit.GetShifts(0);
		Assert.Equal((1, 78, 1, 2, 3, 4), (hit.ShiftsLength, shift.UnitRefid, shift.PosX, shift.PosZ, shift.DstX, shift.DstZ));
		Assert.Equal((2, 79, 80), (hit.DodgesLength, hit.GetDodges(0).UnitRefid, hit.GetDodges(1).UnitRefid));
		Assert.Equal((sbyte)1, res.GetParts(9).GetSpec(new FrameUpdateResClose()).Failed);
		var chat = res.GetParts(10).GetSpec(new FrameUpdateResChat());
		Assert.Equal((77, "hi all", (sbyte)1), (chat.Refid, chat.Msg, chat.Time));
		var standby = res.GetParts(11).GetSpec(new FrameUpdateResCombatStandby());
		Assert.Equal((77, (sbyte)3), (standby.Refid, standby.Time));
		var tower = res.GetParts(12).GetSpec(new FrameUpdateResTowerStatus());
		Assert.Equal((90, (sbyte)2), (tower.Refid, tower.Status));

		var block = res.GetBlocks(0);
		Assert.Equal((1, 31, (sbyte)1, 32, 33), (res.BlocksLength, block.Baseid, block.BlockState, block.ActivateTime, block.DurationTime));
		Assert.Equal((1.25f, 2.5f, -3.75f), (block.CenterPos.PosX, block.CenterPos.PosY, block.CenterPos.PosZ));
		var rank = res.GetRanks(0);
		Assert.Equal((1, "damage", 1), (res.RanksLength, rank.RankTitle, rank.RankLength));
		Assert.Equal(((short)1, "boss killer", 99.5f), (rank.GetRank(0).Rank, rank.GetRank(0).RoleName, rank.GetRank(0).Output));
	}

	static Offset<FrameUpdateResPart> Part(FlatBufferBuilder b, FrameUpdateResAny kind, int spec)
	{
		return FrameUpdateResPart.CreateFrameUpdateResPart(b, kind, spec);
	}

	// The 45 attributes get 1001..1045 in field order.
	static Offset<FrameUpdateResUnitAttr> Attr(FlatBufferBuilder b)
	{
		return FrameUpdateResUnitAttr.CreateFrameUpdateResUnitAttr(b, 1001, 1002, 1003, 1004, 1005, 1006, 1007, 1008, 1009, 1010, 1011, 1012, 1013, 1014, 1015, 1016, 1017, 1018, 1019, 1020, 1021, 1022, 1023, 1024, 1025, 1026, 1027, 1028, 1029, 1030, 1031, 1032, 1033, 1034, 1035, 1036, 1037, 1038, 1039, 1040, 1041, 1042, 1043, 1044, 1045);
	}

	static void AssertAttr(FrameUpdateResUnitAttr attr)
	{
		var props = typeof(FrameUpdateResUnitAttr).GetProperties();
		Assert.Equal(45, props.Length);
		Assert.Equal(Enumerable.Range(1001, 45), props.Select(p => (int)p.GetValue(attr)));
	}

	static void AssertPlayer(FrameUpdateResUnitPlayer p)
	{
		Assert.Equal(((sbyte)5, (sbyte)-1, "pos", "fabao", (short)3), (p.VipLevel, p.Camp, p.CampPos, p.FabaoMoxing, p.FabaoPinjie));
		var g = p.Guild;
		Assert.Equal((9000000001L, "guild", "chief", 12, "flag"), (g.GuildId, g.GuildName, g.ZhiweiName, g.ZhanqiId, g.ZhanqiIcon));
		Assert.Equal((1, "title", "ticon"), (p.TitlesLength, p.GetTitles(0).Name, p.GetTitles(0).Icon));
		Assert.Equal((2, (sbyte)1, "hat", (sbyte)2, "coat"), (p.DressesLength, p.GetDresses(0).BuWei, p.GetDresses(0).Model, p.GetDresses(1).BuWei, p.GetDresses(1).Model));
	}
}

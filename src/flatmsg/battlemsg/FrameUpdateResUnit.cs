/*
 * Reads and writes a battle-side unit record in the FlatBuffers binary format. FrameUpdateResUnit
 * is a table whose getters find each field through its vtable, and FrameUpdateResUnitTower is a
 * fixed 16-byte struct stored inline inside it. To build one, first finish the name string, the
 * skills vector and the Player, Npc and Pet tables. Then call StartFrameUpdateResUnit, the Add
 * calls and EndFrameUpdateResUnit. UnitData, UnitAttr and Tower are inline structs, so each must
 * be created between Start and End, immediately before its own Add call.
 */
namespace flatmsg.battlemsg
{
using FlatBuffers;

public sealed class FrameUpdateResUnit : Table {
  public static FrameUpdateResUnit GetRootAsFrameUpdateResUnit(ByteBuffer _bb) { return GetRootAsFrameUpdateResUnit(_bb, new FrameUpdateResUnit()); }
  /// <summary>
  /// The int at Position holds the root table's offset relative to Position. For example, with
  /// Position 16 and a stored 12, the table starts at 28.
  /// </summary>
  public static FrameUpdateResUnit GetRootAsFrameUpdateResUnit(ByteBuffer _bb, FrameUpdateResUnit obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResUnit __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// __offset(4) reads vtable slot 0; slot n sits at 4 + 2n, so Skills, slot 8, is at 20. It yields
  /// 0 when the field was never written, and each getter then returns its default of 0 or null.
  /// </summary>
  public int UnitRefid { get { int o = __offset(4); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public string UnitName { get { int o = __offset(6); return o != 0 ? __string(o + bb_pos) : null; } }
  public flatmsg.sharemsg.FrameUpdateResUnitData UnitData { get { return GetUnitData(new flatmsg.sharemsg.FrameUpdateResUnitData()); } }
  /// <summary>
  /// UnitData is a struct stored inline, so its bytes begin at the field itself. Player, Npc and
  /// Pet instead go through __indirect because they are separate tables reached by offset. Passing
  /// an existing obj reuses it, where the property allocates a new one.
  /// </summary>
  public flatmsg.sharemsg.FrameUpdateResUnitData GetUnitData(flatmsg.sharemsg.FrameUpdateResUnitData obj) { int o = __offset(8); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }
  public flatmsg.sharemsg.FrameUpdateResUnitAttr UnitAttr { get { return GetUnitAttr(new flatmsg.sharemsg.FrameUpdateResUnitAttr()); } }
  public flatmsg.sharemsg.FrameUpdateResUnitAttr GetUnitAttr(flatmsg.sharemsg.FrameUpdateResUnitAttr obj) { int o = __offset(10); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }
  public flatmsg.sharemsg.FrameUpdateResUnitPlayer Player { get { return GetPlayer(new flatmsg.sharemsg.FrameUpdateResUnitPlayer()); } }
  public flatmsg.sharemsg.FrameUpdateResUnitPlayer GetPlayer(flatmsg.sharemsg.FrameUpdateResUnitPlayer obj) { int o = __offset(12); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }
  public flatmsg.sharemsg.FrameUpdateResUnitNpc Npc { get { return GetNpc(new flatmsg.sharemsg.FrameUpdateResUnitNpc()); } }
  public flatmsg.sharemsg.FrameUpdateResUnitNpc GetNpc(flatmsg.sharemsg.FrameUpdateResUnitNpc obj) { int o = __offset(14); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }
  public flatmsg.sharemsg.FrameUpdateResUnitPet Pet { get { return GetPet(new flatmsg.sharemsg.FrameUpdateResUnitPet()); } }
  public flatmsg.sharemsg.FrameUpdateResUnitPet GetPet(flatmsg.sharemsg.FrameUpdateResUnitPet obj) { int o = __offset(16); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }
  public FrameUpdateResUnitTower Tower { get { return GetTower(new FrameUpdateResUnitTower()); } }
  public FrameUpdateResUnitTower GetTower(FrameUpdateResUnitTower obj) { int o = __offset(18); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }
  /// <summary>
  /// The ints sit 4 bytes apart after the vector's length prefix, so element j is at __vector(o) +
  /// j * 4. Keep j below SkillsLength, because the index is not checked here.
  /// </summary>
  public int GetSkills(int j) { int o = __offset(20); return o != 0 ? bb.GetInt(__vector(o) + j * 4) : (int)0; }
  public int SkillsLength { get { int o = __offset(20); return o != 0 ? __vector_len(o) : 0; } }

  public static void StartFrameUpdateResUnit(FlatBufferBuilder builder) { builder.StartObject(9); }
  public static void AddUnitRefid(FlatBufferBuilder builder, int unitRefid) { builder.AddInt(0, unitRefid, 0); }
  public static void AddUnitName(FlatBufferBuilder builder, StringOffset unitNameOffset) { builder.AddOffset(1, unitNameOffset.Value, 0); }
  /// <summary>
  /// AddStruct needs the struct to be the builder's latest write, so create UnitData, UnitAttr or
  /// Tower right before its Add call.
  /// </summary>
  public static void AddUnitData(FlatBufferBuilder builder, Offset<flatmsg.sharemsg.FrameUpdateResUnitData> unitDataOffset) { builder.AddStruct(2, unitDataOffset.Value, 0); }
  public static void AddUnitAttr(FlatBufferBuilder builder, Offset<flatmsg.sharemsg.FrameUpdateResUnitAttr> unitAttrOffset) { builder.AddStruct(3, unitAttrOffset.Value, 0); }
  public static void AddPlayer(FlatBufferBuilder builder, Offset<flatmsg.sharemsg.FrameUpdateResUnitPlayer> playerOffset) { builder.AddOffset(4, playerOffset.Value, 0); }
  public static void AddNpc(FlatBufferBuilder builder, Offset<flatmsg.sharemsg.FrameUpdateResUnitNpc> npcOffset) { builder.AddOffset(5, npcOffset.Value, 0); }
  public static void AddPet(FlatBufferBuilder builder, Offset<flatmsg.sharemsg.FrameUpdateResUnitPet> petOffset) { builder.AddOffset(6, petOffset.Value, 0); }
  public static void AddTower(FlatBufferBuilder builder, Offset<FrameUpdateResUnitTower> towerOffset) { builder.AddStruct(7, towerOffset.Value, 0); }
  public static void AddSkills(FlatBufferBuilder builder, VectorOffset skillsOffset) { builder.AddOffset(8, skillsOffset.Value, 0); }
  /// <summary>
  /// The builder fills downward, so writing from the last element keeps data[0] first. For example,
  /// {5, 7} is written 7 then 5, and GetSkills(0) returns 5.
  /// </summary>
  public static VectorOffset CreateSkillsVector(FlatBufferBuilder builder, int[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddInt(data[i]); return builder.EndVector(); }
  public static void StartSkillsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static Offset<FrameUpdateResUnit> EndFrameUpdateResUnit(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResUnit>(o);
  }
};


/// <summary>
/// A 16-byte, 4-aligned block with no vtable. Each getter reads at a constant offset from bb_pos,
/// so no field can be absent or defaulted.
/// </summary>
public sealed class FrameUpdateResUnitTower : Struct {
  public FrameUpdateResUnitTower __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public int DamageModel { get { return bb.GetInt(bb_pos + 0); } }
  public int SeriousdamageModel { get { return bb.GetInt(bb_pos + 4); } }
  public int Guangxiao { get { return bb.GetInt(bb_pos + 8); } }
  public int PohuaiGuangxiao { get { return bb.GetInt(bb_pos + 12); } }

  public static Offset<FrameUpdateResUnitTower> CreateFrameUpdateResUnitTower(FlatBufferBuilder builder, int DamageModel, int SeriousdamageModel, int Guangxiao, int PohuaiGuangxiao) {
    // Prep aligns to 4 and reserves all 16 bytes. The fields then go in reverse, so DamageModel
    // lands at offset 0 and PohuaiGuangxiao at 12, matching the getters.
    builder.Prep(4, 16);
    builder.PutInt(PohuaiGuangxiao);
    builder.PutInt(Guangxiao);
    builder.PutInt(SeriousdamageModel);
    builder.PutInt(DamageModel);
    return new Offset<FrameUpdateResUnitTower>(builder.Offset);
  }
};


}

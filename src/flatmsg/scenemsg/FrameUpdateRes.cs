/*
 * Reads and writes a scene frame-update message in the FlatBuffers format. FrameUpdateRes is the
 * root table: a short result, a frame number, an optional game-time table, and two vectors of
 * table offsets, one to FrameUpdateResUnit records and one to FrameUpdateResPart entries. Each
 * part holds a union: a one-byte type tag and an offset to a table of the kind the tag names.
 * Writers build leaves first (unit and part tables, then the vectors, then the root), because a
 * table's children must be finished before it starts. Readers begin at GetRootAsFrameUpdateRes and
 * walk down.
 */
namespace flatmsg.scenemsg
{
using FlatBuffers;

public sealed class FrameUpdateRes : Table {
  public static FrameUpdateRes GetRootAsFrameUpdateRes(ByteBuffer _bb) { return GetRootAsFrameUpdateRes(_bb, new FrameUpdateRes()); }
  public static FrameUpdateRes GetRootAsFrameUpdateRes(ByteBuffer _bb, FrameUpdateRes obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateRes __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public short Result { get { int o = __offset(4); return o != 0 ? bb.GetShort(o + bb_pos) : (short)0; } }
  public int Frameno { get { int o = __offset(6); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public flatmsg.sharemsg.FrameUpdateResGameTime Gametime { get { return GetGametime(new flatmsg.sharemsg.FrameUpdateResGameTime()); } }
  public flatmsg.sharemsg.FrameUpdateResGameTime GetGametime(flatmsg.sharemsg.FrameUpdateResGameTime obj) { int o = __offset(8); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }
  public FrameUpdateResUnit GetUnits(int j) { return GetUnits(new FrameUpdateResUnit(), j); }
  /// <summary>
  /// Each vector element is a 4-byte offset relative to its own position, and __indirect resolves
  /// it to the unit table. Keep j below UnitsLength. Passing the same obj on every pass of a loop
  /// avoids one allocation per unit.
  /// </summary>
  public FrameUpdateResUnit GetUnits(FrameUpdateResUnit obj, int j) { int o = __offset(10); return o != 0 ? obj.__init(__indirect(__vector(o) + j * 4), bb) : null; }
  public int UnitsLength { get { int o = __offset(10); return o != 0 ? __vector_len(o) : 0; } }
  public FrameUpdateResPart GetParts(int j) { return GetParts(new FrameUpdateResPart(), j); }
  public FrameUpdateResPart GetParts(FrameUpdateResPart obj, int j) { int o = __offset(12); return o != 0 ? obj.__init(__indirect(__vector(o) + j * 4), bb) : null; }
  public int PartsLength { get { int o = __offset(12); return o != 0 ? __vector_len(o) : 0; } }

  /// <summary>
  /// Every child offset must already exist before this call, since StartObject cannot nest. An
  /// argument left at its default is not written: CreateFrameUpdateRes(b, frameno: 42) stores only
  /// Frameno, and the result reads back with Result 0, Gametime null and UnitsLength 0.
  /// </summary>
  public static Offset<FrameUpdateRes> CreateFrameUpdateRes(FlatBufferBuilder builder,
      short result = 0,
      int frameno = 0,
      Offset<flatmsg.sharemsg.FrameUpdateResGameTime> gametime = default(Offset<flatmsg.sharemsg.FrameUpdateResGameTime>),
      VectorOffset units = default(VectorOffset),
      VectorOffset parts = default(VectorOffset)) {
    builder.StartObject(5);
    // Adding the four-byte fields first and the two-byte Result last keeps alignment padding
    // small. The slot numbers passed in each Add call, not this order, decide where readers find a
    // field.
    AddParts(builder, parts);
    AddUnits(builder, units);
    AddGametime(builder, gametime);
    AddFrameno(builder, frameno);
    AddResult(builder, result);
    return EndFrameUpdateRes(builder);
  }

  public static void StartFrameUpdateRes(FlatBufferBuilder builder) { builder.StartObject(5); }
  public static void AddResult(FlatBufferBuilder builder, short result) { builder.AddShort(0, result, 0); }
  public static void AddFrameno(FlatBufferBuilder builder, int frameno) { builder.AddInt(1, frameno, 0); }
  public static void AddGametime(FlatBufferBuilder builder, Offset<flatmsg.sharemsg.FrameUpdateResGameTime> gametimeOffset) { builder.AddOffset(2, gametimeOffset.Value, 0); }
  public static void AddUnits(FlatBufferBuilder builder, VectorOffset unitsOffset) { builder.AddOffset(3, unitsOffset.Value, 0); }
  /// <summary>
  /// Elements are written from the end because the builder fills downward, so GetUnits(0) returns
  /// the table at data[0].
  /// </summary>
  public static VectorOffset CreateUnitsVector(FlatBufferBuilder builder, Offset<FrameUpdateResUnit>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  public static void StartUnitsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static void AddParts(FlatBufferBuilder builder, VectorOffset partsOffset) { builder.AddOffset(4, partsOffset.Value, 0); }
  public static VectorOffset CreatePartsVector(FlatBufferBuilder builder, Offset<FrameUpdateResPart>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  public static void StartPartsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static Offset<FrameUpdateRes> EndFrameUpdateRes(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateRes>(o);
  }
};


/// <summary>
/// A union holder: the byte in slot 0 tags which table type the offset in slot 1 points to. When
/// the tag is absent it reads as NONE.
/// </summary>
public sealed class FrameUpdateResPart : Table {
  public static FrameUpdateResPart GetRootAsFrameUpdateResPart(ByteBuffer _bb) { return GetRootAsFrameUpdateResPart(_bb, new FrameUpdateResPart()); }
  public static FrameUpdateResPart GetRootAsFrameUpdateResPart(ByteBuffer _bb, FrameUpdateResPart obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResPart __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public FrameUpdateResAny SpecType { get { int o = __offset(4); return o != 0 ? (FrameUpdateResAny)bb.Get(o + bb_pos) : FrameUpdateResAny.NONE; } }
  /// <summary>
  /// TTable must be the table type that SpecType names; the call itself does not compare them. It
  /// returns null when no Spec offset was written.
  /// </summary>
  public TTable GetSpec<TTable>(TTable obj) where TTable : Table { int o = __offset(6); return o != 0 ? __union<TTable>(obj, o) : null; }

  /// <summary>
  /// spec is the raw Value of an already finished table's offset. Pass it together with the
  /// spec_type that names that table's type.
  /// </summary>
  public static Offset<FrameUpdateResPart> CreateFrameUpdateResPart(FlatBufferBuilder builder,
      FrameUpdateResAny spec_type = FrameUpdateResAny.NONE,
      int spec = 0) {
    builder.StartObject(2);
    // The four-byte offset is added before the one-byte tag to limit padding; the slot ids keep
    // each field in place.
    AddSpec(builder, spec);
    AddSpecType(builder, spec_type);
    return EndFrameUpdateResPart(builder);
  }

  public static void StartFrameUpdateResPart(FlatBufferBuilder builder) { builder.StartObject(2); }
  public static void AddSpecType(FlatBufferBuilder builder, FrameUpdateResAny specType) { builder.AddByte(0, (byte)specType, 0); }
  public static void AddSpec(FlatBufferBuilder builder, int specOffset) { builder.AddOffset(1, specOffset, 0); }
  public static Offset<FrameUpdateResPart> EndFrameUpdateResPart(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResPart>(o);
  }
};


/// <summary>
/// A scene-side unit table with eight slots. YidongSudu takes slot 2, so every later field sits one
/// slot further on than in the battlemsg class: UnitData is at vtable offset 10 here but at 8
/// there. Because of this shift, one class cannot read the other's buffers. There are no Tower or
/// Skills fields.
/// </summary>
public sealed class FrameUpdateResUnit : Table {
  public static FrameUpdateResUnit GetRootAsFrameUpdateResUnit(ByteBuffer _bb) { return GetRootAsFrameUpdateResUnit(_bb, new FrameUpdateResUnit()); }
  public static FrameUpdateResUnit GetRootAsFrameUpdateResUnit(ByteBuffer _bb, FrameUpdateResUnit obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResUnit __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public int UnitRefid { get { int o = __offset(4); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public string UnitName { get { int o = __offset(6); return o != 0 ? __string(o + bb_pos) : null; } }
  public int YidongSudu { get { int o = __offset(8); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public flatmsg.sharemsg.FrameUpdateResUnitData UnitData { get { return GetUnitData(new flatmsg.sharemsg.FrameUpdateResUnitData()); } }
  public flatmsg.sharemsg.FrameUpdateResUnitData GetUnitData(flatmsg.sharemsg.FrameUpdateResUnitData obj) { int o = __offset(10); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }
  public flatmsg.sharemsg.FrameUpdateResUnitAttr UnitAttr { get { return GetUnitAttr(new flatmsg.sharemsg.FrameUpdateResUnitAttr()); } }
  public flatmsg.sharemsg.FrameUpdateResUnitAttr GetUnitAttr(flatmsg.sharemsg.FrameUpdateResUnitAttr obj) { int o = __offset(12); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }
  public flatmsg.sharemsg.FrameUpdateResUnitPlayer Player { get { return GetPlayer(new flatmsg.sharemsg.FrameUpdateResUnitPlayer()); } }
  public flatmsg.sharemsg.FrameUpdateResUnitPlayer GetPlayer(flatmsg.sharemsg.FrameUpdateResUnitPlayer obj) { int o = __offset(14); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }
  public flatmsg.sharemsg.FrameUpdateResUnitNpc Npc { get { return GetNpc(new flatmsg.sharemsg.FrameUpdateResUnitNpc()); } }
  public flatmsg.sharemsg.FrameUpdateResUnitNpc GetNpc(flatmsg.sharemsg.FrameUpdateResUnitNpc obj) { int o = __offset(16); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }
  public flatmsg.sharemsg.FrameUpdateResUnitPet Pet { get { return GetPet(new flatmsg.sharemsg.FrameUpdateResUnitPet()); } }
  public flatmsg.sharemsg.FrameUpdateResUnitPet GetPet(flatmsg.sharemsg.FrameUpdateResUnitPet obj) { int o = __offset(18); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }

  /// <summary>
  /// Before this call, finish the name string and the Player, Npc and Pet tables. Between Start and
  /// End, create UnitData and UnitAttr immediately before AddUnitData and AddUnitAttr.
  /// </summary>
  public static void StartFrameUpdateResUnit(FlatBufferBuilder builder) { builder.StartObject(8); }
  public static void AddUnitRefid(FlatBufferBuilder builder, int unitRefid) { builder.AddInt(0, unitRefid, 0); }
  public static void AddUnitName(FlatBufferBuilder builder, StringOffset unitNameOffset) { builder.AddOffset(1, unitNameOffset.Value, 0); }
  public static void AddYidongSudu(FlatBufferBuilder builder, int yidongSudu) { builder.AddInt(2, yidongSudu, 0); }
  public static void AddUnitData(FlatBufferBuilder builder, Offset<flatmsg.sharemsg.FrameUpdateResUnitData> unitDataOffset) { builder.AddStruct(3, unitDataOffset.Value, 0); }
  public static void AddUnitAttr(FlatBufferBuilder builder, Offset<flatmsg.sharemsg.FrameUpdateResUnitAttr> unitAttrOffset) { builder.AddStruct(4, unitAttrOffset.Value, 0); }
  public static void AddPlayer(FlatBufferBuilder builder, Offset<flatmsg.sharemsg.FrameUpdateResUnitPlayer> playerOffset) { builder.AddOffset(5, playerOffset.Value, 0); }
  public static void AddNpc(FlatBufferBuilder builder, Offset<flatmsg.sharemsg.FrameUpdateResUnitNpc> npcOffset) { builder.AddOffset(6, npcOffset.Value, 0); }
  public static void AddPet(FlatBufferBuilder builder, Offset<flatmsg.sharemsg.FrameUpdateResUnitPet> petOffset) { builder.AddOffset(7, petOffset.Value, 0); }
  /// <summary>
  /// The returned offset is the element type that CreateUnitsVector takes in its array.
  /// </summary>
  public static Offset<FrameUpdateResUnit> EndFrameUpdateResUnit(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResUnit>(o);
  }
};


}

/*
 * Reads and builds a six-field FlatBuffers table describing one attack: unit, cast and skill ids,
 * an X/Z position and an action id. All fields are scalars, so CreateFrameUpdateResAttack can
 * build the whole table in one call without creating anything beforehand. Fields left at 0 are
 * omitted unless the builder forces defaults, and they read back as 0.
 */
namespace flatmsg.battlemsg
{

using global::System;
using global::FlatBuffers;

public sealed class FrameUpdateResAttack : Table {
  public static FrameUpdateResAttack GetRootAsFrameUpdateResAttack(ByteBuffer _bb) { return GetRootAsFrameUpdateResAttack(_bb, new FrameUpdateResAttack()); }
  /// <summary>
  /// The first int at Position gives the root table's offset from Position.
  /// </summary>
  public static FrameUpdateResAttack GetRootAsFrameUpdateResAttack(ByteBuffer _bb, FrameUpdateResAttack obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResAttack __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// The vtable slots 4 to 14 map to field indices 0 to 5 in the Add methods.
  /// </summary>
  public int UnitRefid { get { int o = __offset(4); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int CastId { get { int o = __offset(6); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int SkillId { get { int o = __offset(8); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int PosX { get { int o = __offset(10); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int PosZ { get { int o = __offset(12); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public short ActionBaseid { get { int o = __offset(14); return o != 0 ? bb.GetShort(o + bb_pos) : (short)0; } }

  /// <summary>
  /// For example, CreateFrameUpdateResAttack(builder, unit_refid: 7) writes only UnitRefid; every
  /// other field reads back as 0.
  /// </summary>
  public static Offset<FrameUpdateResAttack> CreateFrameUpdateResAttack(FlatBufferBuilder builder,
      int unit_refid = 0,
      int cast_id = 0,
      int skill_id = 0,
      int pos_x = 0,
      int pos_z = 0,
      short action_baseid = 0) {
    builder.StartObject(6);
    // The 4-byte ints go in before the 2-byte ActionBaseid, which avoids padding between them.
    // Call order doesn't change the field indices, which are fixed inside each Add method.
    AddPosZ(builder, pos_z);
    AddPosX(builder, pos_x);
    AddSkillId(builder, skill_id);
    AddCastId(builder, cast_id);
    AddUnitRefid(builder, unit_refid);
    AddActionBaseid(builder, action_baseid);
    return EndFrameUpdateResAttack(builder);
  }

  /// <summary>
  /// For building field by field: call this, then the Add methods, then EndFrameUpdateResAttack.
  /// </summary>
  public static void StartFrameUpdateResAttack(FlatBufferBuilder builder) { builder.StartObject(6); }
  public static void AddUnitRefid(FlatBufferBuilder builder, int unitRefid) { builder.AddInt(0, unitRefid, 0); }
  public static void AddCastId(FlatBufferBuilder builder, int castId) { builder.AddInt(1, castId, 0); }
  public static void AddSkillId(FlatBufferBuilder builder, int skillId) { builder.AddInt(2, skillId, 0); }
  public static void AddPosX(FlatBufferBuilder builder, int posX) { builder.AddInt(3, posX, 0); }
  public static void AddPosZ(FlatBufferBuilder builder, int posZ) { builder.AddInt(4, posZ, 0); }
  public static void AddActionBaseid(FlatBufferBuilder builder, short actionBaseid) { builder.AddShort(5, actionBaseid, 0); }
  public static Offset<FrameUpdateResAttack> EndFrameUpdateResAttack(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResAttack>(o);
  }
};


}

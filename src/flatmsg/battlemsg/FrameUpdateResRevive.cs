/*
 * Describes a revive event as a three-field table: an int UnitRefid, an sbyte ReviveType and an
 * int ShengMing, each defaulting to 0. Readers obtain it with GetRootAsFrameUpdateResRevive or
 * through __init from a parent. Writers use CreateFrameUpdateResRevive, or the Start, Add and End
 * sequence on one builder.
 */
namespace flatmsg.battlemsg
{
using FlatBuffers;

public sealed class FrameUpdateResRevive : Table {
  public static FrameUpdateResRevive GetRootAsFrameUpdateResRevive(ByteBuffer _bb) { return GetRootAsFrameUpdateResRevive(_bb, new FrameUpdateResRevive()); }
  public static FrameUpdateResRevive GetRootAsFrameUpdateResRevive(ByteBuffer _bb, FrameUpdateResRevive obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResRevive __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public int UnitRefid { get { int o = __offset(4); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// <summary>
  /// A zero ReviveType is not stored, so a reader cannot tell it apart from a table written without
  /// one.
  /// </summary>
  public sbyte ReviveType { get { int o = __offset(6); return o != 0 ? bb.GetSbyte(o + bb_pos) : (sbyte)0; } }
  /// <summary>
  /// ShengMing lives in vtable slot 2 (byte offset 8), even though the create method adds it first.
  /// </summary>
  public int ShengMing { get { int o = __offset(8); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }

  public static Offset<FrameUpdateResRevive> CreateFrameUpdateResRevive(FlatBufferBuilder builder,
      int unit_refid = 0,
      sbyte revive_type = 0,
      int sheng_ming = 0) {
    builder.StartObject(3);
    // The call order only affects where bytes land in the buffer. Any order decodes the same,
    // because each Add records its slot index.
    FrameUpdateResRevive.AddShengMing(builder, sheng_ming);
    FrameUpdateResRevive.AddUnitRefid(builder, unit_refid);
    FrameUpdateResRevive.AddReviveType(builder, revive_type);
    return FrameUpdateResRevive.EndFrameUpdateResRevive(builder);
  }

  public static void StartFrameUpdateResRevive(FlatBufferBuilder builder) { builder.StartObject(3); }
  public static void AddUnitRefid(FlatBufferBuilder builder, int unitRefid) { builder.AddInt(0, unitRefid, 0); }
  public static void AddReviveType(FlatBufferBuilder builder, sbyte reviveType) { builder.AddSbyte(1, reviveType, 0); }
  public static void AddShengMing(FlatBufferBuilder builder, int shengMing) { builder.AddInt(2, shengMing, 0); }
  public static Offset<FrameUpdateResRevive> EndFrameUpdateResRevive(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResRevive>(o);
  }
};


}

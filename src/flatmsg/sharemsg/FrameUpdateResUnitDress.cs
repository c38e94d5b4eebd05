/*
 * Reads and writes a small FlatBuffers table pairing a one-byte slot code with a model string. The
 * string must be built on the same builder first, and its offset is then stored in the table.
 * Readers get null for a missing string and 0 for a missing code.
 */
namespace flatmsg.sharemsg
{

using global::System;
using global::System.Collections.Generic;
using global::FlatBuffers;

public sealed class FrameUpdateResUnitDress : Table {
  public static FrameUpdateResUnitDress GetRootAsFrameUpdateResUnitDress(ByteBuffer _bb) { return GetRootAsFrameUpdateResUnitDress(_bb, new FrameUpdateResUnitDress()); }
  public static FrameUpdateResUnitDress GetRootAsFrameUpdateResUnitDress(ByteBuffer _bb, FrameUpdateResUnitDress obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResUnitDress __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// 部位
  public sbyte BuWei { get { int o = __offset(4); return o != 0 ? bb.GetSbyte(o + bb_pos) : (sbyte)0; } }
  /// 模型
  public string Model { get { int o = __offset(6); return o != 0 ? __string(o + bb_pos) : null; } }

  public static Offset<FrameUpdateResUnitDress> CreateFrameUpdateResUnitDress(FlatBufferBuilder builder,
      sbyte bu_wei = 0,
      StringOffset model = default(StringOffset)) {
    // model must have been created on this builder before StartObject, because a string cannot be
    // written while a table is open. default(StringOffset) has Value 0, which equals AddModel's
    // default, so the field is left out and Model reads null.
    builder.StartObject(2);
    // The 4-byte string offset is added before the one-byte BuWei to keep padding low.
    FrameUpdateResUnitDress.AddModel(builder, model);
    FrameUpdateResUnitDress.AddBuWei(builder, bu_wei);
    return FrameUpdateResUnitDress.EndFrameUpdateResUnitDress(builder);
  }

  public static void StartFrameUpdateResUnitDress(FlatBufferBuilder builder) { builder.StartObject(2); }
  public static void AddBuWei(FlatBufferBuilder builder, sbyte buWei) { builder.AddSbyte(0, buWei, 0); }
  public static void AddModel(FlatBufferBuilder builder, StringOffset modelOffset) { builder.AddOffset(1, modelOffset.Value, 0); }
  public static Offset<FrameUpdateResUnitDress> EndFrameUpdateResUnitDress(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResUnitDress>(o);
  }
};


}

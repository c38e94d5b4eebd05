/*
 * Reads and writes a FlatBuffers table of three optional strings for an NPC: Talk, Function and
 * FuncArgs. Every field is an offset to a string created earlier on the same builder. Each getter
 * returns null when its string was not written.
 */
namespace flatmsg.sharemsg
{

using global::System;
using global::System.Collections.Generic;
using global::FlatBuffers;

public sealed class FrameUpdateResUnitNpc : Table {
  public static FrameUpdateResUnitNpc GetRootAsFrameUpdateResUnitNpc(ByteBuffer _bb) { return GetRootAsFrameUpdateResUnitNpc(_bb, new FrameUpdateResUnitNpc()); }
  public static FrameUpdateResUnitNpc GetRootAsFrameUpdateResUnitNpc(ByteBuffer _bb, FrameUpdateResUnitNpc obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResUnitNpc __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// __offset(4) checks slot 0 in the vtable. A result of 0 means the string was left out, and the
  /// getter returns null.
  /// </summary>
  public string Talk { get { int o = __offset(4); return o != 0 ? __string(o + bb_pos) : null; } }
  public string Function { get { int o = __offset(6); return o != 0 ? __string(o + bb_pos) : null; } }
  public string FuncArgs { get { int o = __offset(8); return o != 0 ? __string(o + bb_pos) : null; } }

  /// <summary>
  /// Each string must be built with this builder before calling this method, since no string can be
  /// created once StartObject has run. Default arguments have Value 0, equal to the Add methods'
  /// default, so those fields are dropped.
  /// </summary>
  public static Offset<FrameUpdateResUnitNpc> CreateFrameUpdateResUnitNpc(FlatBufferBuilder builder,
      StringOffset talk = default(StringOffset),
      StringOffset function = default(StringOffset),
      StringOffset func_args = default(StringOffset)) {
    // All three fields are 4-byte offsets, so the order only reverses the slots, 2 then 1 then 0.
    // It has no effect on padding.
    builder.StartObject(3);
    FrameUpdateResUnitNpc.AddFuncArgs(builder, func_args);
    FrameUpdateResUnitNpc.AddFunction(builder, function);
    FrameUpdateResUnitNpc.AddTalk(builder, talk);
    return FrameUpdateResUnitNpc.EndFrameUpdateResUnitNpc(builder);
  }

  public static void StartFrameUpdateResUnitNpc(FlatBufferBuilder builder) { builder.StartObject(3); }
  /// <summary>
  /// Slots 0, 1 and 2 map to vtable offsets 4, 6 and 8, which the getters read.
  /// </summary>
  public static void AddTalk(FlatBufferBuilder builder, StringOffset talkOffset) { builder.AddOffset(0, talkOffset.Value, 0); }
  public static void AddFunction(FlatBufferBuilder builder, StringOffset functionOffset) { builder.AddOffset(1, functionOffset.Value, 0); }
  public static void AddFuncArgs(FlatBufferBuilder builder, StringOffset funcArgsOffset) { builder.AddOffset(2, funcArgsOffset.Value, 0); }
  /// <summary>
  /// EndObject writes this table's vtable. The returned offset is valid only inside this builder.
  /// </summary>
  public static Offset<FrameUpdateResUnitNpc> EndFrameUpdateResUnitNpc(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResUnitNpc>(o);
  }
};


}

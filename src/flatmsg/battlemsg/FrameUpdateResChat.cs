/*
 * Reads and builds a FlatBuffers chat table holding a sender ref id, a message string and a
 * one-byte time field. The string has to be created with the builder before
 * CreateFrameUpdateResChat or StartFrameUpdateResChat, because the builder cannot nest objects.
 */
namespace flatmsg.battlemsg
{

using global::System;
using global::FlatBuffers;

public sealed class FrameUpdateResChat : Table {
  public static FrameUpdateResChat GetRootAsFrameUpdateResChat(ByteBuffer _bb) { return GetRootAsFrameUpdateResChat(_bb, new FrameUpdateResChat()); }
  public static FrameUpdateResChat GetRootAsFrameUpdateResChat(ByteBuffer _bb, FrameUpdateResChat obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResChat __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public int Refid { get { int o = __offset(4); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// <summary>
  /// The string is reached through an offset, and an absent field returns null rather than an empty
  /// string.
  /// </summary>
  public string Msg { get { int o = __offset(6); return o != 0 ? __string(o + bb_pos) : null; } }
  /// 0：低驕똥，1：쒸駕똥
  public sbyte Time { get { int o = __offset(8); return o != 0 ? bb.GetSbyte(o + bb_pos) : (sbyte)0; } }

  /// <summary>
  /// The default StringOffset has Value 0, which equals the default AddOffset skips, so leaving msg
  /// out means Msg reads null.
  /// </summary>
  public static Offset<FrameUpdateResChat> CreateFrameUpdateResChat(FlatBufferBuilder builder,
      int refid = 0,
      StringOffset msg = default(StringOffset),
      sbyte time = 0) {
    builder.StartObject(3);
    // The 4-byte msg offset and refid go in before the 1-byte time, which avoids padding.
    AddMsg(builder, msg);
    AddRefid(builder, refid);
    AddTime(builder, time);
    return EndFrameUpdateResChat(builder);
  }

  /// <summary>
  /// Three slots for field indices 0-2.
  /// </summary>
  public static void StartFrameUpdateResChat(FlatBufferBuilder builder) { builder.StartObject(3); }
  public static void AddRefid(FlatBufferBuilder builder, int refid) { builder.AddInt(0, refid, 0); }
  public static void AddMsg(FlatBufferBuilder builder, StringOffset msgOffset) { builder.AddOffset(1, msgOffset.Value, 0); }
  public static void AddTime(FlatBufferBuilder builder, sbyte time) { builder.AddSbyte(2, time, 0); }
  /// <summary>
  /// Closes the open table and returns its offset for use in a parent vector or in builder.Finish.
  /// </summary>
  public static Offset<FrameUpdateResChat> EndFrameUpdateResChat(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResChat>(o);
  }
};


}

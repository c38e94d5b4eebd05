/*
 * Reads and builds a FlatBuffers block table holding an id, a one-byte state, two int times and an
 * inline center position struct. Because a struct has to be written inline while the table is
 * open, this table has no one-call create helper. Building therefore runs
 * StartFrameUpdateResBlock, then the Add calls, with the CenterPos struct created right before
 * AddCenterPos, then EndFrameUpdateResBlock.
 */
namespace flatmsg.battlemsg
{

using global::System;
using global::FlatBuffers;

public sealed class FrameUpdateResBlock : Table {
  public static FrameUpdateResBlock GetRootAsFrameUpdateResBlock(ByteBuffer _bb) { return GetRootAsFrameUpdateResBlock(_bb, new FrameUpdateResBlock()); }
  public static FrameUpdateResBlock GetRootAsFrameUpdateResBlock(ByteBuffer _bb, FrameUpdateResBlock obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResBlock __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// Absent fields read as 0, the same value the builder omits by default.
  /// </summary>
  public int Baseid { get { int o = __offset(4); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// 0=교體 1뜩橄昑
  public sbyte BlockState { get { int o = __offset(6); return o != 0 ? bb.GetSbyte(o + bb_pos) : (sbyte)0; } }
  /// 삿혤珂쇌
  public int ActivateTime { get { int o = __offset(8); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// 눈잿珂쇌(봤봤븐橄昑珂쇌)
  public int DurationTime { get { int o = __offset(10); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// 둘생離貫腳맡離竟
  public FrameUpdateResBlockCenterPos CenterPos { get { return GetCenterPos(new FrameUpdateResBlockCenterPos()); } }
  /// <summary>
  /// CenterPos is inline, so the accessor starts at the field location with no __indirect; it
  /// returns null when the field was not written.
  /// </summary>
  public FrameUpdateResBlockCenterPos GetCenterPos(FrameUpdateResBlockCenterPos obj) { int o = __offset(12); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }

  /// <summary>
  /// Opens five slots, for field indices 0-4.
  /// </summary>
  public static void StartFrameUpdateResBlock(FlatBufferBuilder builder) { builder.StartObject(5); }
  public static void AddBaseid(FlatBufferBuilder builder, int baseid) { builder.AddInt(0, baseid, 0); }
  /// <summary>
  /// BlockState is a signed byte, so only values from -128 to 127 fit.
  /// </summary>
  public static void AddBlockState(FlatBufferBuilder builder, sbyte blockState) { builder.AddSbyte(1, blockState, 0); }
  public static void AddActivateTime(FlatBufferBuilder builder, int activateTime) { builder.AddInt(2, activateTime, 0); }
  public static void AddDurationTime(FlatBufferBuilder builder, int durationTime) { builder.AddInt(3, durationTime, 0); }
  public static void AddCenterPos(FlatBufferBuilder builder, Offset<FrameUpdateResBlockCenterPos> centerPosOffset) { builder.AddStruct(4, centerPosOffset.Value, 0); }
  public static Offset<FrameUpdateResBlock> EndFrameUpdateResBlock(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResBlock>(o);
  }
};


}

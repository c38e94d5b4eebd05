/*
 * Reads and writes a FlatBuffers table for unit travel: a unit ID, a target position, a speed, a
 * float scale, a one-byte action flag and a stop frame number. Getters look each field up through
 * the vtable and return 0 when a field is absent. Building follows the same Start, Add, End
 * sequence on one builder, which CreateFrameUpdateResTravel wraps.
 */
namespace flatmsg.sharemsg
{

using global::System;
using global::System.Collections.Generic;
using global::FlatBuffers;

public sealed class FrameUpdateResTravel : Table {
  public static FrameUpdateResTravel GetRootAsFrameUpdateResTravel(ByteBuffer _bb) { return GetRootAsFrameUpdateResTravel(_bb, new FrameUpdateResTravel()); }
  public static FrameUpdateResTravel GetRootAsFrameUpdateResTravel(ByteBuffer _bb, FrameUpdateResTravel obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResTravel __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  ///唯一ID
  public int UnitRefid { get { int o = __offset(4); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// 目标位置
  public int PosX { get { int o = __offset(6); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int PosZ { get { int o = __offset(8); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  ///速度
  public int Speed { get { int o = __offset(10); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  ///缩放
  public float Scale { get { int o = __offset(12); return o != 0 ? bb.GetFloat(o + bb_pos) : (float)0; } }
  /// <summary>
  /// The flag is stored as a single signed byte in the range -128 to 127. It reads as 0 when
  /// absent.
  /// </summary>
  public sbyte ActionFlag { get { int o = __offset(14); return o != 0 ? bb.GetSbyte(o + bb_pos) : (sbyte)0; } }
  ///停止时的帧
  public int StopFrameno { get { int o = __offset(16); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }

  public static Offset<FrameUpdateResTravel> CreateFrameUpdateResTravel(FlatBufferBuilder builder,
      int unit_refid = 0,
      int pos_x = 0,
      int pos_z = 0,
      int speed = 0,
      float scale = 0,
      sbyte action_flag = 0,
      int stop_frameno = 0) {
    // The six 4-byte fields (five ints and the float) are added first, in reverse slot order. The
    // one-byte ActionFlag is added last so its padding does not fall between the wider fields.
    builder.StartObject(7);
    FrameUpdateResTravel.AddStopFrameno(builder, stop_frameno);
    FrameUpdateResTravel.AddScale(builder, scale);
    FrameUpdateResTravel.AddSpeed(builder, speed);
    FrameUpdateResTravel.AddPosZ(builder, pos_z);
    FrameUpdateResTravel.AddPosX(builder, pos_x);
    FrameUpdateResTravel.AddUnitRefid(builder, unit_refid);
    FrameUpdateResTravel.AddActionFlag(builder, action_flag);
    return FrameUpdateResTravel.EndFrameUpdateResTravel(builder);
  }

  public static void StartFrameUpdateResTravel(FlatBufferBuilder builder) { builder.StartObject(7); }
  /// <summary>
  /// Slots 0 to 6 correspond to vtable offsets 4 to 16 used by the getters. For example,
  /// AddStopFrameno's slot 6 gives offset 4 + 2 × 6 = 16.
  /// </summary>
  public static void AddUnitRefid(FlatBufferBuilder builder, int unitRefid) { builder.AddInt(0, unitRefid, 0); }
  public static void AddPosX(FlatBufferBuilder builder, int posX) { builder.AddInt(1, posX, 0); }
  public static void AddPosZ(FlatBufferBuilder builder, int posZ) { builder.AddInt(2, posZ, 0); }
  public static void AddSpeed(FlatBufferBuilder builder, int speed) { builder.AddInt(3, speed, 0); }
  public static void AddScale(FlatBufferBuilder builder, float scale) { builder.AddFloat(4, scale, 0); }
  public static void AddActionFlag(FlatBufferBuilder builder, sbyte actionFlag) { builder.AddSbyte(5, actionFlag, 0); }
  public static void AddStopFrameno(FlatBufferBuilder builder, int stopFrameno) { builder.AddInt(6, stopFrameno, 0); }
  /// <summary>
  /// EndObject writes the vtable and closes the table. The returned offset is only valid within
  /// this builder and must be given to a parent table, a vector or the builder's finish step.
  /// </summary>
  public static Offset<FrameUpdateResTravel> EndFrameUpdateResTravel(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResTravel>(o);
  }
};


}

/*
 * Reads and writes the game-time table that FrameUpdateRes points to: a signed-byte Type and four
 * ints (LeftTime, Daytime, Nightfall, Night), each reading 0 when absent. Build it with
 * CreateFrameUpdateResGameTime or with Start, the Add calls and End. Pass the resulting offset to
 * FrameUpdateRes.AddGametime or to the gametime argument of CreateFrameUpdateRes.
 */
namespace flatmsg.sharemsg
{

using System;
using FlatBuffers;

public sealed class FrameUpdateResGameTime : Table {
  public static FrameUpdateResGameTime GetRootAsFrameUpdateResGameTime(ByteBuffer _bb) { return GetRootAsFrameUpdateResGameTime(_bb, new FrameUpdateResGameTime()); }
  public static FrameUpdateResGameTime GetRootAsFrameUpdateResGameTime(ByteBuffer _bb, FrameUpdateResGameTime obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResGameTime __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// The value is read as signed, so a stored byte 0xFF comes back as -1.
  /// </summary>
  public sbyte Type { get { int o = __offset(4); return o != 0 ? bb.GetSbyte(o + bb_pos) : (sbyte)0; } }
  public int LeftTime { get { int o = __offset(6); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int Daytime { get { int o = __offset(8); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int Nightfall { get { int o = __offset(10); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int Night { get { int o = __offset(12); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }

  public static Offset<FrameUpdateResGameTime> CreateFrameUpdateResGameTime(FlatBufferBuilder builder,
      sbyte type = 0,
      int left_time = 0,
      int daytime = 0,
      int nightfall = 0,
      int night = 0) {
    builder.StartObject(5);
    // The ints are added from the last slot down, with the one-byte Type last, so padding stays
    // small. The slot ids keep each value where its getter looks.
    AddNight(builder, night);
    AddNightfall(builder, nightfall);
    AddDaytime(builder, daytime);
    AddLeftTime(builder, left_time);
    AddType(builder, type);
    return EndFrameUpdateResGameTime(builder);
  }

  public static void StartFrameUpdateResGameTime(FlatBufferBuilder builder) { builder.StartObject(5); }
  public static void AddType(FlatBufferBuilder builder, sbyte type) { builder.AddSbyte(0, type, 0); }
  public static void AddLeftTime(FlatBufferBuilder builder, int leftTime) { builder.AddInt(1, leftTime, 0); }
  public static void AddDaytime(FlatBufferBuilder builder, int daytime) { builder.AddInt(2, daytime, 0); }
  public static void AddNightfall(FlatBufferBuilder builder, int nightfall) { builder.AddInt(3, nightfall, 0); }
  public static void AddNight(FlatBufferBuilder builder, int night) { builder.AddInt(4, night, 0); }
  public static Offset<FrameUpdateResGameTime> EndFrameUpdateResGameTime(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResGameTime>(o);
  }
};


}

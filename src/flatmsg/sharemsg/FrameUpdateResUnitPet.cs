/*
 * Reads and writes a FlatBuffers table of five single-byte values: red, green, blue and alpha
 * colour channels plus a variation number. Each getter looks its slot up through the vtable and
 * returns 0 when the field was not written. Building goes through CreateFrameUpdateResUnitPet or
 * through Start, Add and End on one builder.
 */
namespace flatmsg.sharemsg
{

using global::System;
using global::System.Collections.Generic;
using global::FlatBuffers;

public sealed class FrameUpdateResUnitPet : Table {
  public static FrameUpdateResUnitPet GetRootAsFrameUpdateResUnitPet(ByteBuffer _bb) { return GetRootAsFrameUpdateResUnitPet(_bb, new FrameUpdateResUnitPet()); }
  public static FrameUpdateResUnitPet GetRootAsFrameUpdateResUnitPet(ByteBuffer _bb, FrameUpdateResUnitPet obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResUnitPet __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// The channel is an unsigned byte from 0 to 255. A stored 0 and a missing field both read as 0,
  /// because the Add methods leave out values equal to 0.
  /// </summary>
  public byte ColorR { get { int o = __offset(4); return o != 0 ? bb.Get(o + bb_pos) : (byte)0; } }
  public byte ColorG { get { int o = __offset(6); return o != 0 ? bb.Get(o + bb_pos) : (byte)0; } }
  public byte ColorB { get { int o = __offset(8); return o != 0 ? bb.Get(o + bb_pos) : (byte)0; } }
  public byte ColorA { get { int o = __offset(10); return o != 0 ? bb.Get(o + bb_pos) : (byte)0; } }
  public byte Variation { get { int o = __offset(12); return o != 0 ? bb.Get(o + bb_pos) : (byte)0; } }

  public static Offset<FrameUpdateResUnitPet> CreateFrameUpdateResUnitPet(FlatBufferBuilder builder,
      byte color_r = 0,
      byte color_g = 0,
      byte color_b = 0,
      byte color_a = 0,
      byte variation = 0) {
    // All five fields are one byte wide, so the add order has no effect on padding. They are
    // simply added in reverse slot order, 4 down to 0.
    builder.StartObject(5);
    FrameUpdateResUnitPet.AddVariation(builder, variation);
    FrameUpdateResUnitPet.AddColorA(builder, color_a);
    FrameUpdateResUnitPet.AddColorB(builder, color_b);
    FrameUpdateResUnitPet.AddColorG(builder, color_g);
    FrameUpdateResUnitPet.AddColorR(builder, color_r);
    return FrameUpdateResUnitPet.EndFrameUpdateResUnitPet(builder);
  }

  public static void StartFrameUpdateResUnitPet(FlatBufferBuilder builder) { builder.StartObject(5); }
  /// <summary>
  /// Slots 0 to 4 map to vtable offsets 4 to 12. For example, AddColorA's slot 3 gives 4 + 2 × 3 =
  /// 10, the offset ColorA checks.
  /// </summary>
  public static void AddColorR(FlatBufferBuilder builder, byte colorR) { builder.AddByte(0, colorR, 0); }
  public static void AddColorG(FlatBufferBuilder builder, byte colorG) { builder.AddByte(1, colorG, 0); }
  public static void AddColorB(FlatBufferBuilder builder, byte colorB) { builder.AddByte(2, colorB, 0); }
  public static void AddColorA(FlatBufferBuilder builder, byte colorA) { builder.AddByte(3, colorA, 0); }
  public static void AddVariation(FlatBufferBuilder builder, byte variation) { builder.AddByte(4, variation, 0); }
  /// <summary>
  /// EndObject closes the table and writes its vtable. The table stays empty of data, with only a
  /// vtable, when every value passed was 0.
  /// </summary>
  public static Offset<FrameUpdateResUnitPet> EndFrameUpdateResUnitPet(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResUnitPet>(o);
  }
};


}

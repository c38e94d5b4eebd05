/*
 * Reads and writes a FlatBuffers table for a unit move: a unit ID, a target position on X and Z, a
 * direction on X and Z, and an integer type. Readers wrap a buffer through a GetRootAs overload or
 * __init, and each property finds its field through the table's vtable. Writers either call
 * CreateFrameUpdateResMove in one step, or call StartFrameUpdateResMove, then any of the Add
 * methods, then EndFrameUpdateResMove, all on the same builder.
 */
namespace flatmsg.sharemsg
{

using global::System;
using global::System.Collections.Generic;
using global::FlatBuffers;

public sealed class FrameUpdateResMove : Table {
  public static FrameUpdateResMove GetRootAsFrameUpdateResMove(ByteBuffer _bb) { return GetRootAsFrameUpdateResMove(_bb, new FrameUpdateResMove()); }
  /// <summary>
  /// The four bytes at the buffer's Position hold the root table's offset relative to Position. A
  /// stored 12 at Position 0 puts the table at byte 12. Passing obj lets a caller reuse one
  /// instance instead of allocating a new one.
  /// </summary>
  public static FrameUpdateResMove GetRootAsFrameUpdateResMove(ByteBuffer _bb, FrameUpdateResMove obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResMove __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// 唯一ID
  public int UnitRefid { get { int o = __offset(4); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// 目标位置
  public int PosX { get { int o = __offset(6); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int PosZ { get { int o = __offset(8); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// 方向
  public short DirX { get { int o = __offset(10); return o != 0 ? bb.GetShort(o + bb_pos) : (short)0; } }
  /// <summary>
  /// __offset returns 0 when the field was not stored, so the getter falls back to 1000. AddDirZ
  /// uses the same default and leaves the field out when the value is 1000, so a written 1000 still
  /// reads back as 1000.
  /// </summary>
  public short DirZ { get { int o = __offset(12); return o != 0 ? bb.GetShort(o + bb_pos) : (short)1000; } }
  public int Type { get { int o = __offset(14); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }

  public static Offset<FrameUpdateResMove> CreateFrameUpdateResMove(FlatBufferBuilder builder,
      int unit_refid = 0,
      int pos_x = 0,
      int pos_z = 0,
      short dir_x = 0,
      short dir_z = 1000,
      int type = 0) {
    // The builder writes backward, and the four int fields are added before the two shorts so the
    // wider values are packed first with less alignment padding. The call order never changes
    // which slot a field lands in.
    builder.StartObject(6);
    FrameUpdateResMove.AddType(builder, type);
    FrameUpdateResMove.AddPosZ(builder, pos_z);
    FrameUpdateResMove.AddPosX(builder, pos_x);
    FrameUpdateResMove.AddUnitRefid(builder, unit_refid);
    FrameUpdateResMove.AddDirZ(builder, dir_z);
    FrameUpdateResMove.AddDirX(builder, dir_x);
    return FrameUpdateResMove.EndFrameUpdateResMove(builder);
  }

  public static void StartFrameUpdateResMove(FlatBufferBuilder builder) { builder.StartObject(6); }
  /// <summary>
  /// Slots 0 to 5 map to vtable offsets 4 to 14 (4 + 2 × slot), the numbers the getters pass to
  /// __offset. A value equal to the given default is not written.
  /// </summary>
  public static void AddUnitRefid(FlatBufferBuilder builder, int unitRefid) { builder.AddInt(0, unitRefid, 0); }
  public static void AddPosX(FlatBufferBuilder builder, int posX) { builder.AddInt(1, posX, 0); }
  public static void AddPosZ(FlatBufferBuilder builder, int posZ) { builder.AddInt(2, posZ, 0); }
  public static void AddDirX(FlatBufferBuilder builder, short dirX) { builder.AddShort(3, dirX, 0); }
  public static void AddDirZ(FlatBufferBuilder builder, short dirZ) { builder.AddShort(4, dirZ, 1000); }
  public static void AddType(FlatBufferBuilder builder, int type) { builder.AddInt(5, type, 0); }
  public static Offset<FrameUpdateResMove> EndFrameUpdateResMove(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResMove>(o);
  }
};


}

/*
 * Describes one emit event as an eight-field FlatBuffers table of ints and shorts. DirZ defaults
 * to 1000 and every other field to 0. Readers get a view over a ByteBuffer from
 * GetRootAsFrameUpdateResEmit, or through __init from a parent, and each field is read lazily
 * through the vtable. Writers use CreateFrameUpdateResEmit, or StartFrameUpdateResEmit, any of the
 * Add methods and EndFrameUpdateResEmit on one builder, with no other object opened between Start
 * and End.
 */
namespace flatmsg.battlemsg
{
using FlatBuffers;

public sealed class FrameUpdateResEmit : Table {
  public static FrameUpdateResEmit GetRootAsFrameUpdateResEmit(ByteBuffer _bb) { return GetRootAsFrameUpdateResEmit(_bb, new FrameUpdateResEmit()); }
  public static FrameUpdateResEmit GetRootAsFrameUpdateResEmit(ByteBuffer _bb, FrameUpdateResEmit obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResEmit __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public int UnitRefid { get { int o = __offset(4); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int CastId { get { int o = __offset(6); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public short EmiterBaseid { get { int o = __offset(8); return o != 0 ? bb.GetShort(o + bb_pos) : (short)0; } }
  public short BulletIndex { get { int o = __offset(10); return o != 0 ? bb.GetShort(o + bb_pos) : (short)0; } }
  public int PosX { get { int o = __offset(12); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int PosZ { get { int o = __offset(14); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public short DirX { get { int o = __offset(16); return o != 0 ? bb.GetShort(o + bb_pos) : (short)0; } }
  /// <summary>
  /// An absent DirZ reads as 1000, not 0, so an omitted direction decodes as (0, 1000). This value
  /// must match the default in AddDirZ. If the reader default were 0, AddDirZ(1000) would store
  /// nothing and read back as 0.
  /// </summary>
  public short DirZ { get { int o = __offset(18); return o != 0 ? bb.GetShort(o + bb_pos) : (short)1000; } }

  public static Offset<FrameUpdateResEmit> CreateFrameUpdateResEmit(FlatBufferBuilder builder,
      int unit_refid = 0,
      int cast_id = 0,
      short emiter_baseid = 0,
      short bullet_index = 0,
      int pos_x = 0,
      int pos_z = 0,
      short dir_x = 0,
      short dir_z = 1000) {
    // Ints are added before shorts, and each Add aligns to its own field size. The slot numbers,
    // not the call order, tie values to accessors.
    builder.StartObject(8);
    FrameUpdateResEmit.AddPosZ(builder, pos_z);
    FrameUpdateResEmit.AddPosX(builder, pos_x);
    FrameUpdateResEmit.AddCastId(builder, cast_id);
    FrameUpdateResEmit.AddUnitRefid(builder, unit_refid);
    FrameUpdateResEmit.AddDirZ(builder, dir_z);
    FrameUpdateResEmit.AddDirX(builder, dir_x);
    FrameUpdateResEmit.AddBulletIndex(builder, bullet_index);
    FrameUpdateResEmit.AddEmiterBaseid(builder, emiter_baseid);
    return FrameUpdateResEmit.EndFrameUpdateResEmit(builder);
  }

  public static void StartFrameUpdateResEmit(FlatBufferBuilder builder) { builder.StartObject(8); }
  /// <summary>
  /// Slot indices 0..7 map to the vtable byte offsets 4..18 that the properties read; for example,
  /// slot 6 (DirX) is offset 4 + 2 * 6 = 16.
  /// </summary>
  public static void AddUnitRefid(FlatBufferBuilder builder, int unitRefid) { builder.AddInt(0, unitRefid, 0); }
  public static void AddCastId(FlatBufferBuilder builder, int castId) { builder.AddInt(1, castId, 0); }
  public static void AddEmiterBaseid(FlatBufferBuilder builder, short emiterBaseid) { builder.AddShort(2, emiterBaseid, 0); }
  public static void AddBulletIndex(FlatBufferBuilder builder, short bulletIndex) { builder.AddShort(3, bulletIndex, 0); }
  public static void AddPosX(FlatBufferBuilder builder, int posX) { builder.AddInt(4, posX, 0); }
  public static void AddPosZ(FlatBufferBuilder builder, int posZ) { builder.AddInt(5, posZ, 0); }
  public static void AddDirX(FlatBufferBuilder builder, short dirX) { builder.AddShort(6, dirX, 0); }
  /// <summary>
  /// Passing 1000 stores nothing unless defaults are forced. Passing 0 does store a value, because
  /// 0 differs from this field's default.
  /// </summary>
  public static void AddDirZ(FlatBufferBuilder builder, short dirZ) { builder.AddShort(7, dirZ, 1000); }
  public static Offset<FrameUpdateResEmit> EndFrameUpdateResEmit(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResEmit>(o);
  }
};


}

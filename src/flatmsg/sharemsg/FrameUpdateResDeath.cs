/*
 * Reads and writes a FlatBuffers table for one unit's death: a reference id and two signed-byte
 * type codes, each reading 0 when absent. With no child objects to finish first,
 * CreateFrameUpdateResDeath can build it in a single call.
 */
namespace flatmsg.sharemsg
{
using FlatBuffers;

public sealed class FrameUpdateResDeath : Table {
  public static FrameUpdateResDeath GetRootAsFrameUpdateResDeath(ByteBuffer _bb) { return GetRootAsFrameUpdateResDeath(_bb, new FrameUpdateResDeath()); }
  public static FrameUpdateResDeath GetRootAsFrameUpdateResDeath(ByteBuffer _bb, FrameUpdateResDeath obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResDeath __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public int UnitRefid { get { int o = __offset(4); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public sbyte DeathType1 { get { int o = __offset(6); return o != 0 ? bb.GetSbyte(o + bb_pos) : (sbyte)0; } }
  public sbyte DeathType2 { get { int o = __offset(8); return o != 0 ? bb.GetSbyte(o + bb_pos) : (sbyte)0; } }

  public static Offset<FrameUpdateResDeath> CreateFrameUpdateResDeath(FlatBufferBuilder builder,
      int unit_refid = 0,
      sbyte death_type1 = 0,
      sbyte death_type2 = 0) {
    builder.StartObject(3);
    AddUnitRefid(builder, unit_refid);
    // The int goes first and the two bytes after it to keep padding small. Adding DeathType2
    // before DeathType1 changes only the byte layout, since getters read by slot id.
    AddDeathType2(builder, death_type2);
    AddDeathType1(builder, death_type1);
    return EndFrameUpdateResDeath(builder);
  }

  public static void StartFrameUpdateResDeath(FlatBufferBuilder builder) { builder.StartObject(3); }
  public static void AddUnitRefid(FlatBufferBuilder builder, int unitRefid) { builder.AddInt(0, unitRefid, 0); }
  public static void AddDeathType1(FlatBufferBuilder builder, sbyte deathType1) { builder.AddSbyte(1, deathType1, 0); }
  public static void AddDeathType2(FlatBufferBuilder builder, sbyte deathType2) { builder.AddSbyte(2, deathType2, 0); }
  public static Offset<FrameUpdateResDeath> EndFrameUpdateResDeath(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResDeath>(o);
  }
};


}

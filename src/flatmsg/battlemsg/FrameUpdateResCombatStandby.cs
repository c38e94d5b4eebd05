/*
 * Encodes and decodes a two-field FlatBuffers table holding an int Refid and an sbyte Time, both
 * defaulting to 0. Each property read goes back to the wrapped ByteBuffer through the table's
 * vtable. Writing opens a two-slot table with StartObject(2), fills slots 0 and 1 with the Add
 * methods, then closes it with End. The offset that End returns is meaningful only inside the same
 * builder.
 */
namespace flatmsg.battlemsg
{
using FlatBuffers;

public sealed class FrameUpdateResCombatStandby : Table {
  public static FrameUpdateResCombatStandby GetRootAsFrameUpdateResCombatStandby(ByteBuffer _bb) { return GetRootAsFrameUpdateResCombatStandby(_bb, new FrameUpdateResCombatStandby()); }
  public static FrameUpdateResCombatStandby GetRootAsFrameUpdateResCombatStandby(ByteBuffer _bb, FrameUpdateResCombatStandby obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResCombatStandby __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// Vtable byte offset 4 is slot 0, which matches AddRefid's slot index; offset = 4 + 2 * slot.
  /// </summary>
  public int Refid { get { int o = __offset(4); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// <summary>
  /// Signed byte, so the range is -128..127. An absent field and a stored 0 read the same.
  /// </summary>
  public sbyte Time { get { int o = __offset(6); return o != 0 ? bb.GetSbyte(o + bb_pos) : (sbyte)0; } }

  public static Offset<FrameUpdateResCombatStandby> CreateFrameUpdateResCombatStandby(FlatBufferBuilder builder,
      int refid = 0,
      sbyte time = 0) {
    // Slots may be added in any order between StartObject and EndObject, because each Add aligns
    // to its own size. Only the slot index decides which accessor sees which value.
    builder.StartObject(2);
    FrameUpdateResCombatStandby.AddRefid(builder, refid);
    FrameUpdateResCombatStandby.AddTime(builder, time);
    return FrameUpdateResCombatStandby.EndFrameUpdateResCombatStandby(builder);
  }

  public static void StartFrameUpdateResCombatStandby(FlatBufferBuilder builder) { builder.StartObject(2); }
  public static void AddRefid(FlatBufferBuilder builder, int refid) { builder.AddInt(0, refid, 0); }
  public static void AddTime(FlatBufferBuilder builder, sbyte time) { builder.AddSbyte(1, time, 0); }
  public static Offset<FrameUpdateResCombatStandby> EndFrameUpdateResCombatStandby(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResCombatStandby>(o);
  }
};


}

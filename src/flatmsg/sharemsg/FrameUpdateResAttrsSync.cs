/*
 * Reads and writes a FlatBuffers table that syncs one unit's reference id, level, inline attribute
 * struct and an offset to a player table. To build it, finish the Player table before
 * StartFrameUpdateResAttrsSync. Create the UnitAttr struct immediately before AddUnitAttr, then
 * close with EndFrameUpdateResAttrsSync.
 */
namespace flatmsg.sharemsg
{
using FlatBuffers;

public sealed class FrameUpdateResAttrsSync : Table {
  public static FrameUpdateResAttrsSync GetRootAsFrameUpdateResAttrsSync(ByteBuffer _bb) { return GetRootAsFrameUpdateResAttrsSync(_bb, new FrameUpdateResAttrsSync()); }
  public static FrameUpdateResAttrsSync GetRootAsFrameUpdateResAttrsSync(ByteBuffer _bb, FrameUpdateResAttrsSync obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResAttrsSync __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public int UnitRefid { get { int o = __offset(4); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// <summary>
  /// The level defaults to 1 on both sides. AddUnitLevel skips a value of 1, and this getter
  /// returns 1 when the slot is absent, so a level of 1 takes no bytes while 0 is stored
  /// explicitly.
  /// </summary>
  public short UnitLevel { get { int o = __offset(6); return o != 0 ? bb.GetShort(o + bb_pos) : (short)1; } }
  public FrameUpdateResUnitAttr UnitAttr { get { return GetUnitAttr(new FrameUpdateResUnitAttr()); } }
  /// <summary>
  /// The struct's bytes start at the field itself, with no indirection; it is null when no UnitAttr
  /// was added.
  /// </summary>
  public FrameUpdateResUnitAttr GetUnitAttr(FrameUpdateResUnitAttr obj) { int o = __offset(8); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }
  public FrameUpdateResUnitPlayer Player { get { return GetPlayer(new FrameUpdateResUnitPlayer()); } }
  public FrameUpdateResUnitPlayer GetPlayer(FrameUpdateResUnitPlayer obj) { int o = __offset(10); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }

  public static void StartFrameUpdateResAttrsSync(FlatBufferBuilder builder) { builder.StartObject(4); }
  public static void AddUnitRefid(FlatBufferBuilder builder, int unitRefid) { builder.AddInt(0, unitRefid, 0); }
  public static void AddUnitLevel(FlatBufferBuilder builder, short unitLevel) { builder.AddShort(1, unitLevel, 1); }
  public static void AddUnitAttr(FlatBufferBuilder builder, Offset<FrameUpdateResUnitAttr> unitAttrOffset) { builder.AddStruct(2, unitAttrOffset.Value, 0); }
  public static void AddPlayer(FlatBufferBuilder builder, Offset<FrameUpdateResUnitPlayer> playerOffset) { builder.AddOffset(3, playerOffset.Value, 0); }
  public static Offset<FrameUpdateResAttrsSync> EndFrameUpdateResAttrsSync(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResAttrsSync>(o);
  }
};


}

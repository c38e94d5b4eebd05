/*
 * Reads and writes a 72-byte FlatBuffers struct describing a unit: identity and type codes, a team
 * ID, model IDs, position, direction, scale and two state flags. It is stored inline with no
 * vtable, so fields sit at fixed offsets, and explicit padding keeps the long field 8-byte
 * aligned. The creator writes fields back to front to match the getters' layout.
 */
namespace flatmsg.sharemsg
{

using global::System;
using global::System.Collections.Generic;
using global::FlatBuffers;

public sealed class FrameUpdateResUnitData : Struct {
  public FrameUpdateResUnitData __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }
  public int Baseid { get { return bb.GetInt(bb_pos + 0); } }
  public short Basetype { get { return bb.GetShort(bb_pos + 4); } }
  public short Abilitytype { get { return bb.GetShort(bb_pos + 6); } }
  public short Campid { get { return bb.GetShort(bb_pos + 8); } }
  public short Level { get { return bb.GetShort(bb_pos + 10); } }
  /// <summary>
  /// Teamid is at 16, not 12, because the 8-byte long needs 8-byte alignment. Bytes 12 to 15 are
  /// padding.
  /// </summary>
  public long Teamid { get { return bb.GetLong(bb_pos + 16); } }
  public int Classid { get { return bb.GetInt(bb_pos + 24); } }
  public int Avatarid { get { return bb.GetInt(bb_pos + 28); } }
  public int ModelJichu { get { return bb.GetInt(bb_pos + 32); } }
  public int ModelToubu { get { return bb.GetInt(bb_pos + 36); } }
  public int ModelShenti { get { return bb.GetInt(bb_pos + 40); } }
  public int ModelWuqi { get { return bb.GetInt(bb_pos + 44); } }
  public int PosX { get { return bb.GetInt(bb_pos + 48); } }
  public int PosZ { get { return bb.GetInt(bb_pos + 52); } }
  public short DirX { get { return bb.GetShort(bb_pos + 56); } }
  public short DirZ { get { return bb.GetShort(bb_pos + 58); } }
  public float Scale { get { return bb.GetFloat(bb_pos + 60); } }
  /// <summary>
  /// Each flag occupies one byte, and any nonzero byte reads as true.
  /// </summary>
  public bool IsDead { get { return 0!=bb.Get(bb_pos + 64); } }
  public bool IsNewborn { get { return 0!=bb.Get(bb_pos + 65); } }

  public static Offset<FrameUpdateResUnitData> CreateFrameUpdateResUnitData(FlatBufferBuilder builder, int Baseid, short Basetype, short Abilitytype, short Campid, short Level, long Teamid, int Classid, int Avatarid, int ModelJichu, int ModelToubu, int ModelShenti, int ModelWuqi, int PosX, int PosZ, short DirX, short DirZ, float Scale, bool IsDead, bool IsNewborn) {
    // The struct aligns to 8 because of Teamid. Its size is 72: 66 bytes of fields plus 6 bytes of
    // trailing padding.
    builder.Prep(8, 72);
    // These 6 bytes are written first and land at offsets 66 to 71, after the two bools at 64 and
    // 65. They round the size up to a multiple of 8.
    builder.Pad(6);
    builder.PutBool(IsNewborn);
    builder.PutBool(IsDead);
    builder.PutFloat(Scale);
    builder.PutShort(DirZ);
    builder.PutShort(DirX);
    builder.PutInt(PosZ);
    builder.PutInt(PosX);
    builder.PutInt(ModelWuqi);
    builder.PutInt(ModelShenti);
    builder.PutInt(ModelToubu);
    builder.PutInt(ModelJichu);
    builder.PutInt(Avatarid);
    builder.PutInt(Classid);
    builder.PutLong(Teamid);
    // These 4 bytes fill offsets 12 to 15, between Level at 10 and Teamid at 16.
    builder.Pad(4);
    builder.PutShort(Level);
    builder.PutShort(Campid);
    builder.PutShort(Abilitytype);
    builder.PutShort(Basetype);
    builder.PutInt(Baseid);
    return new Offset<FrameUpdateResUnitData>(builder.Offset);
  }
};


}

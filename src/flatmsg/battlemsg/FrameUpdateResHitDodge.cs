/*
 * Four-byte inline struct holding a single int, UnitRefid. It is the element type of
 * FrameUpdateResHit's dodges vector, whose elements sit 4 bytes apart.
 */
namespace flatmsg.battlemsg
{
using FlatBuffers;

public sealed class FrameUpdateResHitDodge : Struct {
  public FrameUpdateResHitDodge __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public int UnitRefid { get { return bb.GetInt(bb_pos + 0); } }

  public static Offset<FrameUpdateResHitDodge> CreateFrameUpdateResHitDodge(FlatBufferBuilder builder, int UnitRefid) {
    builder.Prep(4, 4);
    builder.PutInt(UnitRefid);
    return new Offset<FrameUpdateResHitDodge>(builder.Offset);
  }
};


}

/*
 * Fixed 16-byte inline struct used as the element of FrameUpdateResHit's damages vector. Three
 * ints sit at offsets 0, 4 and 8 and a short at 12, and 2 trailing padding bytes round the size to
 * 16.
 */
namespace flatmsg.battlemsg
{
using FlatBuffers;

public sealed class FrameUpdateResHitDamage : Struct {
  public FrameUpdateResHitDamage __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public int UnitRefid { get { return bb.GetInt(bb_pos + 0); } }
  public int Abs1Value { get { return bb.GetInt(bb_pos + 4); } }
  public int Dmg1Value { get { return bb.GetInt(bb_pos + 8); } }
  public short Dmg1Factor { get { return bb.GetShort(bb_pos + 12); } }

  public static Offset<FrameUpdateResHitDamage> CreateFrameUpdateResHitDamage(FlatBufferBuilder builder, int UnitRefid, int Abs1Value, int Dmg1Value, short Dmg1Factor) {
    // Written back to front: the padding first, then Dmg1Factor, then the ints in reverse order,
    // so that UnitRefid ends up at offset 0.
    builder.Prep(4, 16);
    builder.Pad(2);
    builder.PutShort(Dmg1Factor);
    builder.PutInt(Dmg1Value);
    builder.PutInt(Abs1Value);
    builder.PutInt(UnitRefid);
    return new Offset<FrameUpdateResHitDamage>(builder.Offset);
  }
};


}

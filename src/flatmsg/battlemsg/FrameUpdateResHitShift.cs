/*
 * Fixed 20-byte inline struct of five ints, used as the element type of FrameUpdateResHit's shifts
 * vector. The accessors read offsets 0 through 16 directly with no vtable, so every field is
 * always present.
 */
namespace flatmsg.battlemsg
{
using FlatBuffers;

public sealed class FrameUpdateResHitShift : Struct {
  public FrameUpdateResHitShift __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public int UnitRefid { get { return bb.GetInt(bb_pos + 0); } }
  public int PosX { get { return bb.GetInt(bb_pos + 4); } }
  public int PosZ { get { return bb.GetInt(bb_pos + 8); } }
  public int DstX { get { return bb.GetInt(bb_pos + 12); } }
  public int DstZ { get { return bb.GetInt(bb_pos + 16); } }

  public static Offset<FrameUpdateResHitShift> CreateFrameUpdateResHitShift(FlatBufferBuilder builder, int UnitRefid, int PosX, int PosZ, int DstX, int DstZ) {
    // The ints are put in reverse order, DstZ first, because the builder grows downward. This
    // leaves UnitRefid at offset 0, where the accessor reads it.
    builder.Prep(4, 20);
    builder.PutInt(DstZ);
    builder.PutInt(DstX);
    builder.PutInt(PosZ);
    builder.PutInt(PosX);
    builder.PutInt(UnitRefid);
    return new Offset<FrameUpdateResHitShift>(builder.Offset);
  }
};


}

/*
 * Fixed-layout FlatBuffers struct of 12 bytes stored inline in its parent. FrameNo sits at offset
 * 0, ShowType at 4 and Period at 8, with no vtable, so every field is always present and none has
 * a default.
 */
namespace flatmsg.battlemsg
{
using FlatBuffers;

public sealed class FrameUpdateResCountDown : Struct {
  public FrameUpdateResCountDown __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public int FrameNo { get { return bb.GetInt(bb_pos + 0); } }
  public sbyte ShowType { get { return bb.GetSbyte(bb_pos + 4); } }
  public int Period { get { return bb.GetInt(bb_pos + 8); } }

  public static Offset<FrameUpdateResCountDown> CreateFrameUpdateResCountDown(FlatBufferBuilder builder, int FrameNo, sbyte ShowType, int Period) {
    // Fields are written back to front. Period goes first, then 3 padding bytes so that ShowType
    // lands at 4 and Period at 8, then FrameNo. Prep(4, 12) aligns the whole struct to 4 bytes.
    builder.Prep(4, 12);
    builder.PutInt(Period);
    builder.Pad(3);
    builder.PutSbyte(ShowType);
    builder.PutInt(FrameNo);
    return new Offset<FrameUpdateResCountDown>(builder.Offset);
  }
};


}

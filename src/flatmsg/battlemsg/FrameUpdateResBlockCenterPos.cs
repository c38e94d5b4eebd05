/*
 * A 12-byte FlatBuffers struct of three floats at byte offsets 0, 4 and 8. It has to be created
 * inline, immediately before the table Add call that stores it.
 */
namespace flatmsg.battlemsg
{

using global::System;
using global::FlatBuffers;

public sealed class FrameUpdateResBlockCenterPos : Struct {
  public FrameUpdateResBlockCenterPos __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public float PosX { get { return bb.GetFloat(bb_pos + 0); } }
  public float PosY { get { return bb.GetFloat(bb_pos + 4); } }
  public float PosZ { get { return bb.GetFloat(bb_pos + 8); } }

  public static Offset<FrameUpdateResBlockCenterPos> CreateFrameUpdateResBlockCenterPos(FlatBufferBuilder builder, float PosX, float PosY, float PosZ) {
    // Aligns to 4 and reserves 12 bytes. The floats go in Z, Y, X because the builder grows
    // backwards, which leaves X at offset 0.
    builder.Prep(4, 12);
    builder.PutFloat(PosZ);
    builder.PutFloat(PosY);
    builder.PutFloat(PosX);
    return new Offset<FrameUpdateResBlockCenterPos>(builder.Offset);
  }
};


}

/*
 * A two-field table pairing an int Refid with an sbyte Status, both defaulting to 0. Reading needs
 * only a ByteBuffer whose current position points at the root offset. Writing uses
 * CreateFrameUpdateResTowerStatus, or Start, AddRefid and AddStatus, then End on one builder, and
 * the returned offset is meaningful only inside that builder's buffer.
 */
namespace flatmsg.battlemsg
{
using FlatBuffers;

public sealed class FrameUpdateResTowerStatus : Table {
  public static FrameUpdateResTowerStatus GetRootAsFrameUpdateResTowerStatus(ByteBuffer _bb) { return GetRootAsFrameUpdateResTowerStatus(_bb, new FrameUpdateResTowerStatus()); }
  /// <summary>
  /// Reinitialises obj in place, so any earlier view held through it now reads the new buffer.
  /// </summary>
  public static FrameUpdateResTowerStatus GetRootAsFrameUpdateResTowerStatus(ByteBuffer _bb, FrameUpdateResTowerStatus obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResTowerStatus __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public int Refid { get { int o = __offset(4); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// <summary>
  /// The range is -128..127. The property reads 0 both when 0 was written and when the field is
  /// absent.
  /// </summary>
  public sbyte Status { get { int o = __offset(6); return o != 0 ? bb.GetSbyte(o + bb_pos) : (sbyte)0; } }

  public static Offset<FrameUpdateResTowerStatus> CreateFrameUpdateResTowerStatus(FlatBufferBuilder builder,
      int refid = 0,
      sbyte status = 0) {
    builder.StartObject(2);
    // Refid is added before Status. Because each Add carries its own slot index, swapping the two
    // calls would not change what readers see.
    FrameUpdateResTowerStatus.AddRefid(builder, refid);
    FrameUpdateResTowerStatus.AddStatus(builder, status);
    return FrameUpdateResTowerStatus.EndFrameUpdateResTowerStatus(builder);
  }

  public static void StartFrameUpdateResTowerStatus(FlatBufferBuilder builder) { builder.StartObject(2); }
  public static void AddRefid(FlatBufferBuilder builder, int refid) { builder.AddInt(0, refid, 0); }
  public static void AddStatus(FlatBufferBuilder builder, sbyte status) { builder.AddSbyte(1, status, 0); }
  public static Offset<FrameUpdateResTowerStatus> EndFrameUpdateResTowerStatus(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResTowerStatus>(o);
  }
};


}

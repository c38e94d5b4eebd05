/*
 * Reads and writes a FlatBuffers table with one signed-byte field, Failed. Readers call
 * GetRootAsFrameUpdateResClose on a finished buffer. Writers either call
 * CreateFrameUpdateResClose, or call StartFrameUpdateResClose, AddFailed and
 * EndFrameUpdateResClose in that order on the same builder.
 */
namespace flatmsg.battlemsg
{
using FlatBuffers;

public sealed class FrameUpdateResClose : Table {
  public static FrameUpdateResClose GetRootAsFrameUpdateResClose(ByteBuffer _bb) { return GetRootAsFrameUpdateResClose(_bb, new FrameUpdateResClose()); }
  /// <summary>
  /// The root is found by reading the int at the buffer's current position as a relative offset.
  /// For example, if Position is 0 and the int there is 12, the table starts at byte 12.
  /// </summary>
  public static FrameUpdateResClose GetRootAsFrameUpdateResClose(ByteBuffer _bb, FrameUpdateResClose obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResClose __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// Byte 4 of the vtable is its first field slot. When the field was left out, __offset returns 0
  /// and the property returns 0.
  /// </summary>
  public sbyte Failed { get { int o = __offset(4); return o != 0 ? bb.GetSbyte(o + bb_pos) : (sbyte)0; } }

  public static Offset<FrameUpdateResClose> CreateFrameUpdateResClose(FlatBufferBuilder builder,
      sbyte failed = 0) {
    builder.StartObject(1);
    FrameUpdateResClose.AddFailed(builder, failed);
    return FrameUpdateResClose.EndFrameUpdateResClose(builder);
  }

  public static void StartFrameUpdateResClose(FlatBufferBuilder builder) { builder.StartObject(1); }
  /// <summary>
  /// A value equal to the default 0 is not stored unless the builder forces defaults, and a reader
  /// then yields 0 anyway.
  /// </summary>
  public static void AddFailed(FlatBufferBuilder builder, sbyte failed) { builder.AddSbyte(0, failed, 0); }
  public static Offset<FrameUpdateResClose> EndFrameUpdateResClose(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResClose>(o);
  }
};


}

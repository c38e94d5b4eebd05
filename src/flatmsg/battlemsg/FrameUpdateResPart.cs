/*
 * Wraps one member of the FrameUpdateResAny union. SpecType names which table the Spec slot points
 * to, and GetSpec reads that table into an object the caller supplies. The spec table must be
 * built and ended before StartFrameUpdateResPart, and its offset is passed to AddSpec as a plain
 * int.
 */
namespace flatmsg.battlemsg
{
using FlatBuffers;

public sealed class FrameUpdateResPart : Table {
  public static FrameUpdateResPart GetRootAsFrameUpdateResPart(ByteBuffer _bb) { return GetRootAsFrameUpdateResPart(_bb, new FrameUpdateResPart()); }
  public static FrameUpdateResPart GetRootAsFrameUpdateResPart(ByteBuffer _bb, FrameUpdateResPart obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResPart __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// A missing type byte reads as 0, and that raw byte is cast to FrameUpdateResAny.
  /// </summary>
  public FrameUpdateResAny SpecType { get { int o = __offset(4); return (FrameUpdateResAny)(o != 0 ? bb.Get(o + bb_pos) : (byte)0); } }
  /// <summary>
  /// The caller must choose TTable to match SpecType, because GetSpec does not check it. Passing
  /// the wrong table type reads the bytes with the wrong layout. Returns null when no spec was
  /// written.
  /// </summary>
  public TTable GetSpec<TTable>(TTable obj) where TTable : Table { int o = __offset(6); return o != 0 ? __union(obj, o) : null; }

  public static Offset<FrameUpdateResPart> CreateFrameUpdateResPart(FlatBufferBuilder builder,
      FrameUpdateResAny spec_type = FrameUpdateResAny.NONE,
      int spec = 0) {
    builder.StartObject(2);
    // The 4-byte spec offset is added before the one-byte type, both into the same open table.
    FrameUpdateResPart.AddSpec(builder, spec);
    FrameUpdateResPart.AddSpecType(builder, spec_type);
    return FrameUpdateResPart.EndFrameUpdateResPart(builder);
  }

  public static void StartFrameUpdateResPart(FlatBufferBuilder builder) { builder.StartObject(2); }
  public static void AddSpecType(FlatBufferBuilder builder, FrameUpdateResAny specType) { builder.AddByte(0, (byte)specType, 0); }
  /// <summary>
  /// An offset of 0 equals the default and is not stored, so the spec then reads as null.
  /// </summary>
  public static void AddSpec(FlatBufferBuilder builder, int specOffset) { builder.AddOffset(1, specOffset, 0); }
  public static Offset<FrameUpdateResPart> EndFrameUpdateResPart(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResPart>(o);
  }
};


}

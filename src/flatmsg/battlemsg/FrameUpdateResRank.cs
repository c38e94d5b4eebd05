/*
 * Carries a ranking as a FlatBuffers table with a title string and a vector of
 * FrameUpdateResRankRank tables. Unlike the struct vectors in FrameUpdateResHit, each element here
 * is a 4-byte offset to a separate table, so reads go through __indirect. The title string, every
 * row table and the row vector must all be finished before StartFrameUpdateResRank is called.
 */
namespace flatmsg.battlemsg
{
using FlatBuffers;

public sealed class FrameUpdateResRank : Table {
  public static FrameUpdateResRank GetRootAsFrameUpdateResRank(ByteBuffer _bb) { return GetRootAsFrameUpdateResRank(_bb, new FrameUpdateResRank()); }
  public static FrameUpdateResRank GetRootAsFrameUpdateResRank(ByteBuffer _bb, FrameUpdateResRank obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResRank __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// Returns null when the title is absent. Each read decodes the string from the buffer again.
  /// </summary>
  public string RankTitle { get { int o = __offset(4); return o != 0 ? __string(o + bb_pos) : null; } }
  public FrameUpdateResRankRank GetRank(int j) { return GetRank(new FrameUpdateResRankRank(), j); }
  /// <summary>
  /// Slot j holds a relative offset at the vector start plus j * 4, and __indirect follows it to
  /// the row table. For example, j = 1 reads the offset 4 bytes into the vector.
  /// </summary>
  public FrameUpdateResRankRank GetRank(FrameUpdateResRankRank obj, int j) { int o = __offset(6); return o != 0 ? obj.__init(__indirect(__vector(o) + j * 4), bb) : null; }
  public int RankLength { get { int o = __offset(6); return o != 0 ? __vector_len(o) : 0; } }

  public static Offset<FrameUpdateResRank> CreateFrameUpdateResRank(FlatBufferBuilder builder,
      StringOffset rank_title = default(StringOffset),
      VectorOffset rank = default(VectorOffset)) {
    builder.StartObject(2);
    FrameUpdateResRank.AddRank(builder, rank);
    FrameUpdateResRank.AddRankTitle(builder, rank_title);
    return FrameUpdateResRank.EndFrameUpdateResRank(builder);
  }

  public static void StartFrameUpdateResRank(FlatBufferBuilder builder) { builder.StartObject(2); }
  public static void AddRankTitle(FlatBufferBuilder builder, StringOffset rankTitleOffset) { builder.AddOffset(0, rankTitleOffset.Value, 0); }
  public static void AddRank(FlatBufferBuilder builder, VectorOffset rankOffset) { builder.AddOffset(1, rankOffset.Value, 0); }
  /// <summary>
  /// Offsets are added from the last array element to the first because the builder writes
  /// downward, so data[0] becomes element 0. An empty array gives a stored zero-length vector.
  /// Leaving the field out also reads as RankLength 0.
  /// </summary>
  public static VectorOffset CreateRankVector(FlatBufferBuilder builder, Offset<FrameUpdateResRankRank>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  /// <summary>
  /// Use this when adding the offsets by hand. They must also be added from last to first, followed
  /// by EndVector.
  /// </summary>
  public static void StartRankVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static Offset<FrameUpdateResRank> EndFrameUpdateResRank(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResRank>(o);
  }
};


}

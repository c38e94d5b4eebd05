/*
 * One row of a ranking: a short Rank, a RoleName string and a float Output, all optional. Rows are
 * built as separate tables and their offsets collected into FrameUpdateResRank's vector. The
 * RoleName string must be created before StartFrameUpdateResRankRank, because the builder does not
 * allow a string to be created while a table is open.
 */
namespace flatmsg.battlemsg
{
using FlatBuffers;

public sealed class FrameUpdateResRankRank : Table {
  public static FrameUpdateResRankRank GetRootAsFrameUpdateResRankRank(ByteBuffer _bb) { return GetRootAsFrameUpdateResRankRank(_bb, new FrameUpdateResRankRank()); }
  public static FrameUpdateResRankRank GetRootAsFrameUpdateResRankRank(ByteBuffer _bb, FrameUpdateResRankRank obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResRankRank __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public short Rank { get { int o = __offset(4); return o != 0 ? bb.GetShort(o + bb_pos) : (short)0; } }
  /// <summary>
  /// Returns null when no string was added, so callers must check the result before using it.
  /// </summary>
  public string RoleName { get { int o = __offset(6); return o != 0 ? __string(o + bb_pos) : null; } }
  /// <summary>
  /// Reads as 0f when absent, and writing 0 also stores nothing, so an explicit zero and a missing
  /// value look the same.
  /// </summary>
  public float Output { get { int o = __offset(8); return o != 0 ? bb.GetFloat(o + bb_pos) : (float)0; } }

  public static Offset<FrameUpdateResRankRank> CreateFrameUpdateResRankRank(FlatBufferBuilder builder,
      short rank = 0,
      StringOffset role_name = default(StringOffset),
      float output = 0) {
    builder.StartObject(3);
    // The 4-byte float and string offset are added before the 2-byte short.
    FrameUpdateResRankRank.AddOutput(builder, output);
    FrameUpdateResRankRank.AddRoleName(builder, role_name);
    FrameUpdateResRankRank.AddRank(builder, rank);
    return FrameUpdateResRankRank.EndFrameUpdateResRankRank(builder);
  }

  public static void StartFrameUpdateResRankRank(FlatBufferBuilder builder) { builder.StartObject(3); }
  public static void AddRank(FlatBufferBuilder builder, short rank) { builder.AddShort(0, rank, 0); }
  /// <summary>
  /// A default StringOffset has Value 0, equal to the default here, so the name is left out and
  /// reads as null.
  /// </summary>
  public static void AddRoleName(FlatBufferBuilder builder, StringOffset roleNameOffset) { builder.AddOffset(1, roleNameOffset.Value, 0); }
  public static void AddOutput(FlatBufferBuilder builder, float output) { builder.AddFloat(2, output, 0); }
  public static Offset<FrameUpdateResRankRank> EndFrameUpdateResRankRank(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResRankRank>(o);
  }
};


}

/*
 * Reads and builds a FlatBuffers table carrying one battle frame update: a result, a frame number,
 * an inline countdown struct, a game time sub-table and four vectors of unit, part, block and rank
 * tables. Reading starts at GetRootAsFrameUpdateRes, and every accessor then resolves its field
 * through the table's vtable, giving 0 or null when the field was not written. Building has to
 * follow a fixed order: first create the child tables, the vectors and the game time table, then
 * call StartFrameUpdateRes. Next call the Add methods, writing the countdown struct right before
 * AddCountdown, and finish with EndFrameUpdateRes.
 */
namespace flatmsg.battlemsg
{

using global::System;
using global::FlatBuffers;

/// squad level msg
public sealed class FrameUpdateRes : Table {
  /// <summary>
  /// Allocates a new accessor each call; the overload below lets a reader reuse one object across
  /// buffers.
  /// </summary>
  public static FrameUpdateRes GetRootAsFrameUpdateRes(ByteBuffer _bb) { return GetRootAsFrameUpdateRes(_bb, new FrameUpdateRes()); }
  /// <summary>
  /// The 4 bytes at Position hold the root table's offset relative to Position; with Position 0 and
  /// a stored value of 12, the table starts at byte 12.
  /// </summary>
  public static FrameUpdateRes GetRootAsFrameUpdateRes(ByteBuffer _bb, FrameUpdateRes obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateRes __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// __offset(4) reads vtable slot 4, which belongs to field 0; slots go 4, 6, 8 for fields 0, 1,
  /// 2. It returns 0 when the field is absent, so a missing Result reads the same as a written 0.
  /// </summary>
  public short Result { get { int o = __offset(4); return o != 0 ? bb.GetShort(o + bb_pos) : (short)0; } }
  public int Frameno { get { int o = __offset(6); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// <summary>
  /// Each get allocates a new struct accessor; use GetCountdown with a reused object in tight
  /// loops.
  /// </summary>
  public FrameUpdateResCountDown Countdown { get { return GetCountdown(new FrameUpdateResCountDown()); } }
  /// <summary>
  /// Countdown is a struct stored inline, so its position is the field location itself with no
  /// __indirect.
  /// </summary>
  public FrameUpdateResCountDown GetCountdown(FrameUpdateResCountDown obj) { int o = __offset(8); return o != 0 ? obj.__init(o + bb_pos, bb) : null; }
  public flatmsg.sharemsg.FrameUpdateResGameTime Gametime { get { return GetGametime(new flatmsg.sharemsg.FrameUpdateResGameTime()); } }
  /// <summary>
  /// Gametime is a separate table, so the field holds a relative offset and __indirect follows it
  /// to that table.
  /// </summary>
  public flatmsg.sharemsg.FrameUpdateResGameTime GetGametime(flatmsg.sharemsg.FrameUpdateResGameTime obj) { int o = __offset(10); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }
  public FrameUpdateResUnit GetUnits(int j) { return GetUnits(new FrameUpdateResUnit(), j); }
  /// <summary>
  /// __vector gives the first element, and each element is a 4-byte offset, so element j sits at
  /// j*4 and is then dereferenced. There is no range check here, so callers keep j between 0 and
  /// UnitsLength - 1.
  /// </summary>
  public FrameUpdateResUnit GetUnits(FrameUpdateResUnit obj, int j) { int o = __offset(12); return o != 0 ? obj.__init(__indirect(__vector(o) + j * 4), bb) : null; }
  /// <summary>
  /// An absent vector reports length 0, so a loop up to UnitsLength runs zero times.
  /// </summary>
  public int UnitsLength { get { int o = __offset(12); return o != 0 ? __vector_len(o) : 0; } }
  public FrameUpdateResPart GetParts(int j) { return GetParts(new FrameUpdateResPart(), j); }
  public FrameUpdateResPart GetParts(FrameUpdateResPart obj, int j) { int o = __offset(14); return o != 0 ? obj.__init(__indirect(__vector(o) + j * 4), bb) : null; }
  public int PartsLength { get { int o = __offset(14); return o != 0 ? __vector_len(o) : 0; } }
  public FrameUpdateResBlock GetBlocks(int j) { return GetBlocks(new FrameUpdateResBlock(), j); }
  public FrameUpdateResBlock GetBlocks(FrameUpdateResBlock obj, int j) { int o = __offset(16); return o != 0 ? obj.__init(__indirect(__vector(o) + j * 4), bb) : null; }
  public int BlocksLength { get { int o = __offset(16); return o != 0 ? __vector_len(o) : 0; } }
  public FrameUpdateResRank GetRanks(int j) { return GetRanks(new FrameUpdateResRank(), j); }
  public FrameUpdateResRank GetRanks(FrameUpdateResRank obj, int j) { int o = __offset(18); return o != 0 ? obj.__init(__indirect(__vector(o) + j * 4), bb) : null; }
  public int RanksLength { get { int o = __offset(18); return o != 0 ? __vector_len(o) : 0; } }

  /// <summary>
  /// Opens a table with eight slots for field indices 0-7. Strings, vectors and child tables must
  /// already be finished, because the builder cannot nest objects.
  /// </summary>
  public static void StartFrameUpdateRes(FlatBufferBuilder builder) { builder.StartObject(8); }
  /// <summary>
  /// The builder drops a scalar equal to its default 0 unless defaults are forced, and readers
  /// still see 0.
  /// </summary>
  public static void AddResult(FlatBufferBuilder builder, short result) { builder.AddShort(0, result, 0); }
  public static void AddFrameno(FlatBufferBuilder builder, int frameno) { builder.AddInt(1, frameno, 0); }
  /// <summary>
  /// Structs live inline, so the CountDown struct must be written immediately before this call
  /// while the table is open.
  /// </summary>
  public static void AddCountdown(FlatBufferBuilder builder, Offset<FrameUpdateResCountDown> countdownOffset) { builder.AddStruct(2, countdownOffset.Value, 0); }
  public static void AddGametime(FlatBufferBuilder builder, Offset<flatmsg.sharemsg.FrameUpdateResGameTime> gametimeOffset) { builder.AddOffset(3, gametimeOffset.Value, 0); }
  public static void AddUnits(FlatBufferBuilder builder, VectorOffset unitsOffset) { builder.AddOffset(4, unitsOffset.Value, 0); }
  /// <summary>
  /// Offsets are added from last to first because the builder writes backwards, which leaves
  /// data[0] as element 0. The arguments 4, length, 4 mean 4-byte elements aligned to 4.
  /// </summary>
  public static VectorOffset CreateUnitsVector(FlatBufferBuilder builder, Offset<FrameUpdateResUnit>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  /// <summary>
  /// For manual filling: after this, add numElems offsets in reverse order, then call
  /// builder.EndVector and pass the result to AddUnits.
  /// </summary>
  public static void StartUnitsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static void AddParts(FlatBufferBuilder builder, VectorOffset partsOffset) { builder.AddOffset(5, partsOffset.Value, 0); }
  public static VectorOffset CreatePartsVector(FlatBufferBuilder builder, Offset<FrameUpdateResPart>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  public static void StartPartsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static void AddBlocks(FlatBufferBuilder builder, VectorOffset blocksOffset) { builder.AddOffset(6, blocksOffset.Value, 0); }
  public static VectorOffset CreateBlocksVector(FlatBufferBuilder builder, Offset<FrameUpdateResBlock>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  public static void StartBlocksVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static void AddRanks(FlatBufferBuilder builder, VectorOffset ranksOffset) { builder.AddOffset(7, ranksOffset.Value, 0); }
  public static VectorOffset CreateRanksVector(FlatBufferBuilder builder, Offset<FrameUpdateResRank>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  public static void StartRanksVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  /// <summary>
  /// Closes the table opened by StartFrameUpdateRes and writes its vtable. When this is the root
  /// message, the returned offset goes to builder.Finish.
  /// </summary>
  public static Offset<FrameUpdateRes> EndFrameUpdateRes(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateRes>(o);
  }
};


}

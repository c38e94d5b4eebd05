// automatically generated, do not modify

namespace flatmsg.sharemsg
{
using FlatBuffers;

/// <summary>
/// A read-only view of a player table inside a FlatBuffers ByteBuffer. Each accessor looks up its
/// field's vtable slot and reads the value in place. The static methods build such a table with a
/// FlatBufferBuilder.
/// </summary>
public sealed class FrameUpdateResUnitPlayer : Table {
  public static FrameUpdateResUnitPlayer GetRootAsFrameUpdateResUnitPlayer(ByteBuffer _bb) { return GetRootAsFrameUpdateResUnitPlayer(_bb, new FrameUpdateResUnitPlayer()); }
  /// <summary>
  /// The root table starts at the int stored at the buffer's Position plus that Position. Passing
  /// obj lets a caller reuse one instance instead of allocating.
  /// </summary>
  public static FrameUpdateResUnitPlayer GetRootAsFrameUpdateResUnitPlayer(ByteBuffer _bb, FrameUpdateResUnitPlayer obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  /// <summary>
  /// __init only rebinds this view to a new position and buffer and returns it, so one instance can
  /// be pointed at different tables.
  /// </summary>
  public FrameUpdateResUnitPlayer __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// Vtable slots go 4, 6, 8 and so on, one per field in declaration order. __offset returns 0 for
  /// an absent field, which reads as the default 0.
  /// </summary>
  public sbyte VipLevel { get { int o = __offset(4); return o != 0 ? bb.GetSbyte(o + bb_pos) : (sbyte)0; } }
  public sbyte Camp { get { int o = __offset(6); return o != 0 ? bb.GetSbyte(o + bb_pos) : (sbyte)0; } }
  /// <summary>
  /// Absent string fields read as null, not as an empty string.
  /// </summary>
  public string CampPos { get { int o = __offset(8); return o != 0 ? __string(o + bb_pos) : null; } }
  public string FabaoMoxing { get { int o = __offset(10); return o != 0 ? __string(o + bb_pos) : null; } }
  public short FabaoPinjie { get { int o = __offset(12); return o != 0 ? bb.GetShort(o + bb_pos) : (short)0; } }
  /// <summary>
  /// This property allocates a new wrapper on every read; GetGuild with a reused object avoids
  /// that.
  /// </summary>
  public FrameUpdateResUnitGuild Guild { get { return GetGuild(new FrameUpdateResUnitGuild()); } }
  public FrameUpdateResUnitGuild GetGuild(FrameUpdateResUnitGuild obj) { int o = __offset(14); return o != 0 ? obj.__init(__indirect(o + bb_pos), bb) : null; }
  public FrameUpdateResUnitTitle GetTitles(int j) { return GetTitles(new FrameUpdateResUnitTitle(), j); }
  /// <summary>
  /// Element j is found at __vector(o) + j * 4, and __indirect follows that stored relative offset.
  /// No bounds check is made, so j must stay below TitlesLength.
  /// </summary>
  public FrameUpdateResUnitTitle GetTitles(FrameUpdateResUnitTitle obj, int j) { int o = __offset(16); return o != 0 ? obj.__init(__indirect(__vector(o) + j * 4), bb) : null; }
  public int TitlesLength { get { int o = __offset(16); return o != 0 ? __vector_len(o) : 0; } }
  public FrameUpdateResUnitDress GetDresses(int j) { return GetDresses(new FrameUpdateResUnitDress(), j); }
  public FrameUpdateResUnitDress GetDresses(FrameUpdateResUnitDress obj, int j) { int o = __offset(18); return o != 0 ? obj.__init(__indirect(__vector(o) + j * 4), bb) : null; }
  public int DressesLength { get { int o = __offset(18); return o != 0 ? __vector_len(o) : 0; } }

  /// <summary>
  /// Strings, the guild table and both vectors must already be built and passed in as offsets,
  /// because the builder cannot nest one object inside another while building it. Fields are added
  /// widest first to keep alignment padding small.
  /// </summary>
  public static Offset<FrameUpdateResUnitPlayer> CreateFrameUpdateResUnitPlayer(FlatBufferBuilder builder,
      sbyte vip_level = 0,
      sbyte camp = 0,
      StringOffset camp_posOffset = default(StringOffset),
      StringOffset fabao_moxingOffset = default(StringOffset),
      short fabao_pinjie = 0,
      Offset<FrameUpdateResUnitGuild> guildOffset = default(Offset<FrameUpdateResUnitGuild>),
      VectorOffset titlesOffset = default(VectorOffset),
      VectorOffset dressesOffset = default(VectorOffset)) {
    // 8 is the number of field slots this table has.
    builder.StartObject(8);
    FrameUpdateResUnitPlayer.AddDresses(builder, dressesOffset);
    FrameUpdateResUnitPlayer.AddTitles(builder, titlesOffset);
    FrameUpdateResUnitPlayer.AddGuild(builder, guildOffset);
    FrameUpdateResUnitPlayer.AddFabaoMoxing(builder, fabao_moxingOffset);
    FrameUpdateResUnitPlayer.AddCampPos(builder, camp_posOffset);
    FrameUpdateResUnitPlayer.AddFabaoPinjie(builder, fabao_pinjie);
    FrameUpdateResUnitPlayer.AddCamp(builder, camp);
    FrameUpdateResUnitPlayer.AddVipLevel(builder, vip_level);
    return FrameUpdateResUnitPlayer.EndFrameUpdateResUnitPlayer(builder);
  }

  public static void StartFrameUpdateResUnitPlayer(FlatBufferBuilder builder) { builder.StartObject(8); }
  /// <summary>
  /// Slot 0 takes vip_level. The last argument is the default: a value equal to 0 is not written,
  /// and the reader gives back 0 for it anyway.
  /// </summary>
  public static void AddVipLevel(FlatBufferBuilder builder, sbyte vipLevel) { builder.AddSbyte(0, vipLevel, 0); }
  public static void AddCamp(FlatBufferBuilder builder, sbyte camp) { builder.AddSbyte(1, camp, 0); }
  public static void AddCampPos(FlatBufferBuilder builder, StringOffset campPosOffset) { builder.AddOffset(2, campPosOffset.Value, 0); }
  public static void AddFabaoMoxing(FlatBufferBuilder builder, StringOffset fabaoMoxingOffset) { builder.AddOffset(3, fabaoMoxingOffset.Value, 0); }
  public static void AddFabaoPinjie(FlatBufferBuilder builder, short fabaoPinjie) { builder.AddShort(4, fabaoPinjie, 0); }
  /// <summary>
  /// Each offset field stores the position of its object; a default offset of 0 leaves the field
  /// out.
  /// </summary>
  public static void AddGuild(FlatBufferBuilder builder, Offset<FrameUpdateResUnitGuild> guildOffset) { builder.AddOffset(5, guildOffset.Value, 0); }
  public static void AddTitles(FlatBufferBuilder builder, VectorOffset titlesOffset) { builder.AddOffset(6, titlesOffset.Value, 0); }
  /// <summary>
  /// The builder writes from the back of the buffer, so offsets are added from the last to the
  /// first element; this keeps index 0 first when read. The arguments give 4-byte elements with
  /// 4-byte alignment.
  /// </summary>
  public static VectorOffset CreateTitlesVector(FlatBufferBuilder builder, Offset<FrameUpdateResUnitTitle>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  /// <summary>
  /// This is the manual path: after this call the caller adds numElems offsets in reverse order and
  /// then calls EndVector.
  /// </summary>
  public static void StartTitlesVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static void AddDresses(FlatBufferBuilder builder, VectorOffset dressesOffset) { builder.AddOffset(7, dressesOffset.Value, 0); }
  public static VectorOffset CreateDressesVector(FlatBufferBuilder builder, Offset<FrameUpdateResUnitDress>[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddOffset(data[i].Value); return builder.EndVector(); }
  public static void StartDressesVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  /// <summary>
  /// EndObject writes the vtable and returns the table's offset, which a parent table or a finished
  /// buffer can then refer to.
  /// </summary>
  public static Offset<FrameUpdateResUnitPlayer> EndFrameUpdateResUnitPlayer(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResUnitPlayer>(o);
  }
};

/// <summary>
/// A two-field table, Name at slot 0 and Icon at slot 1; both read as null when absent.
/// </summary>
public sealed class FrameUpdateResUnitTitle : Table {
  public static FrameUpdateResUnitTitle GetRootAsFrameUpdateResUnitTitle(ByteBuffer _bb) { return GetRootAsFrameUpdateResUnitTitle(_bb, new FrameUpdateResUnitTitle()); }
  public static FrameUpdateResUnitTitle GetRootAsFrameUpdateResUnitTitle(ByteBuffer _bb, FrameUpdateResUnitTitle obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResUnitTitle __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public string Name { get { int o = __offset(4); return o != 0 ? __string(o + bb_pos) : null; } }
  public string Icon { get { int o = __offset(6); return o != 0 ? __string(o + bb_pos) : null; } }

  public static Offset<FrameUpdateResUnitTitle> CreateFrameUpdateResUnitTitle(FlatBufferBuilder builder,
      StringOffset nameOffset = default(StringOffset),
      StringOffset iconOffset = default(StringOffset)) {
    builder.StartObject(2);
    FrameUpdateResUnitTitle.AddIcon(builder, iconOffset);
    FrameUpdateResUnitTitle.AddName(builder, nameOffset);
    return FrameUpdateResUnitTitle.EndFrameUpdateResUnitTitle(builder);
  }

  public static void StartFrameUpdateResUnitTitle(FlatBufferBuilder builder) { builder.StartObject(2); }
  public static void AddName(FlatBufferBuilder builder, StringOffset nameOffset) { builder.AddOffset(0, nameOffset.Value, 0); }
  public static void AddIcon(FlatBufferBuilder builder, StringOffset iconOffset) { builder.AddOffset(1, iconOffset.Value, 0); }
  public static Offset<FrameUpdateResUnitTitle> EndFrameUpdateResUnitTitle(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResUnitTitle>(o);
  }
};

/// <summary>
/// A table with a single int vector, refids; reading it follows the same root and slot lookup as
/// the player table.
/// </summary>
public sealed class FrameUpdateResUnitsSync : Table {
  public static FrameUpdateResUnitsSync GetRootAsFrameUpdateResUnitsSync(ByteBuffer _bb) { return GetRootAsFrameUpdateResUnitsSync(_bb, new FrameUpdateResUnitsSync()); }
  public static FrameUpdateResUnitsSync GetRootAsFrameUpdateResUnitsSync(ByteBuffer _bb, FrameUpdateResUnitsSync obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResUnitsSync __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  /// <summary>
  /// An absent refids field gives 0 for any j. A present one reads the int in place, with no check
  /// of j against RefidsLength.
  /// </summary>
  public int GetRefids(int j) { int o = __offset(4); return o != 0 ? bb.GetInt(__vector(o) + j * 4) : (int)0; }
  public int RefidsLength { get { int o = __offset(4); return o != 0 ? __vector_len(o) : 0; } }

  public static Offset<FrameUpdateResUnitsSync> CreateFrameUpdateResUnitsSync(FlatBufferBuilder builder,
      VectorOffset refidsOffset = default(VectorOffset)) {
    builder.StartObject(1);
    FrameUpdateResUnitsSync.AddRefids(builder, refidsOffset);
    return FrameUpdateResUnitsSync.EndFrameUpdateResUnitsSync(builder);
  }

  public static void StartFrameUpdateResUnitsSync(FlatBufferBuilder builder) { builder.StartObject(1); }
  public static void AddRefids(FlatBufferBuilder builder, VectorOffset refidsOffset) { builder.AddOffset(0, refidsOffset.Value, 0); }
  /// <summary>
  /// The ints are written last to first so they read back in array order.
  /// </summary>
  public static VectorOffset CreateRefidsVector(FlatBufferBuilder builder, int[] data) { builder.StartVector(4, data.Length, 4); for (int i = data.Length - 1; i >= 0; i--) builder.AddInt(data[i]); return builder.EndVector(); }
  public static void StartRefidsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static Offset<FrameUpdateResUnitsSync> EndFrameUpdateResUnitsSync(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResUnitsSync>(o);
  }
};

}

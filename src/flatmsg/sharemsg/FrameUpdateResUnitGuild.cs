/*
 * Reads and writes a FlatBuffers table of guild data: a 64-bit guild ID, a guild name, a post
 * name, a banner ID and a banner icon string. The three strings must be created on the builder
 * before the table starts. The table holds their offsets, and each getter returns null or 0 when
 * its field is absent.
 */
namespace flatmsg.sharemsg
{

using global::System;
using global::System.Collections.Generic;
using global::FlatBuffers;

public sealed class FrameUpdateResUnitGuild : Table {
  public static FrameUpdateResUnitGuild GetRootAsFrameUpdateResUnitGuild(ByteBuffer _bb) { return GetRootAsFrameUpdateResUnitGuild(_bb, new FrameUpdateResUnitGuild()); }
  public static FrameUpdateResUnitGuild GetRootAsFrameUpdateResUnitGuild(ByteBuffer _bb, FrameUpdateResUnitGuild obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResUnitGuild __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  ///帮派ID
  public long GuildId { get { int o = __offset(4); return o != 0 ? bb.GetLong(o + bb_pos) : (long)0; } }
  /// 帮派名称
  public string GuildName { get { int o = __offset(6); return o != 0 ? __string(o + bb_pos) : null; } }
  ///帮派职务
  public string ZhiweiName { get { int o = __offset(8); return o != 0 ? __string(o + bb_pos) : null; } }
  /// 战旗
  public int ZhanqiId { get { int o = __offset(10); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// <summary>
  /// When ZhanqiIcon was not written, this returns null, not an empty string.
  /// </summary>
  public string ZhanqiIcon { get { int o = __offset(12); return o != 0 ? __string(o + bb_pos) : null; } }

  /// <summary>
  /// Each StringOffset argument must come from strings already built on this builder. Any left at
  /// default has Value 0 and is omitted, so its getter returns null.
  /// </summary>
  public static Offset<FrameUpdateResUnitGuild> CreateFrameUpdateResUnitGuild(FlatBufferBuilder builder,
      long guild_id = 0,
      StringOffset guild_name = default(StringOffset),
      StringOffset zhiwei_name = default(StringOffset),
      int zhanqi_id = 0,
      StringOffset zhanqi_icon = default(StringOffset)) {
    // The 8-byte GuildId is added first. The 4-byte string offsets and ZhanqiId follow in reverse
    // slot order, from slot 4 down to slot 1.
    builder.StartObject(5);
    FrameUpdateResUnitGuild.AddGuildId(builder, guild_id);
    FrameUpdateResUnitGuild.AddZhanqiIcon(builder, zhanqi_icon);
    FrameUpdateResUnitGuild.AddZhanqiId(builder, zhanqi_id);
    FrameUpdateResUnitGuild.AddZhiweiName(builder, zhiwei_name);
    FrameUpdateResUnitGuild.AddGuildName(builder, guild_name);
    return FrameUpdateResUnitGuild.EndFrameUpdateResUnitGuild(builder);
  }

  public static void StartFrameUpdateResUnitGuild(FlatBufferBuilder builder) { builder.StartObject(5); }
  public static void AddGuildId(FlatBufferBuilder builder, long guildId) { builder.AddLong(0, guildId, 0); }
  /// <summary>
  /// Slots 0 to 4 map to vtable offsets 4 to 12. For example, GuildName's slot 1 gives 4 + 2 × 1 =
  /// 6, the offset its getter checks.
  /// </summary>
  public static void AddGuildName(FlatBufferBuilder builder, StringOffset guildNameOffset) { builder.AddOffset(1, guildNameOffset.Value, 0); }
  public static void AddZhiweiName(FlatBufferBuilder builder, StringOffset zhiweiNameOffset) { builder.AddOffset(2, zhiweiNameOffset.Value, 0); }
  public static void AddZhanqiId(FlatBufferBuilder builder, int zhanqiId) { builder.AddInt(3, zhanqiId, 0); }
  public static void AddZhanqiIcon(FlatBufferBuilder builder, StringOffset zhanqiIconOffset) { builder.AddOffset(4, zhanqiIconOffset.Value, 0); }
  public static Offset<FrameUpdateResUnitGuild> EndFrameUpdateResUnitGuild(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResUnitGuild>(o);
  }
};


}

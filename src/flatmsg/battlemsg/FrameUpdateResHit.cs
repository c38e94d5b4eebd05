/*
 * Describes a hit event as a FlatBuffers table with five scalar fields and three vectors of inline
 * structs: damages (16 bytes each), shifts (20 bytes each) and dodges (4 bytes each). Each vector
 * must be fully built before StartFrameUpdateResHit, because the builder does not allow a vector
 * to be started while a table is open. To build one, the caller starts the vector, creates the
 * structs from last to first, calls EndVector and passes the VectorOffset to the matching Add
 * method. Readers check the Length property before calling Get, which returns null only when the
 * whole vector is absent.
 */
namespace flatmsg.battlemsg
{
using FlatBuffers;

public sealed class FrameUpdateResHit : Table {
  public static FrameUpdateResHit GetRootAsFrameUpdateResHit(ByteBuffer _bb) { return GetRootAsFrameUpdateResHit(_bb, new FrameUpdateResHit()); }
  public static FrameUpdateResHit GetRootAsFrameUpdateResHit(ByteBuffer _bb, FrameUpdateResHit obj) { return (obj.__init(_bb.GetInt(_bb.Position) + _bb.Position, _bb)); }
  public FrameUpdateResHit __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }

  public int UnitRefid { get { int o = __offset(4); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public int CastId { get { int o = __offset(6); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  public short EmiterBaseid { get { int o = __offset(8); return o != 0 ? bb.GetShort(o + bb_pos) : (short)0; } }
  public short BulletIndex { get { int o = __offset(10); return o != 0 ? bb.GetShort(o + bb_pos) : (short)0; } }
  public int EnergyRegain { get { int o = __offset(12); return o != 0 ? bb.GetInt(o + bb_pos) : (int)0; } }
  /// <summary>
  /// Allocates a new wrapper on each call. The two-argument overload lets a caller reuse one object
  /// across a loop.
  /// </summary>
  public FrameUpdateResHitDamage GetDamages(int j) { return GetDamages(new FrameUpdateResHitDamage(), j); }
  /// <summary>
  /// Element j starts at the vector's data start plus j * 16, matching FrameUpdateResHitDamage's
  /// 16-byte size; for example, j = 2 reads from 32 bytes in. j is not checked against
  /// DamagesLength, so callers must keep it below that length.
  /// </summary>
  public FrameUpdateResHitDamage GetDamages(FrameUpdateResHitDamage obj, int j) { int o = __offset(14); return o != 0 ? obj.__init(__vector(o) + j * 16, bb) : null; }
  /// <summary>
  /// Returns 0 when the field is absent, so a loop bounded by this never calls GetDamages on a
  /// missing vector.
  /// </summary>
  public int DamagesLength { get { int o = __offset(14); return o != 0 ? __vector_len(o) : 0; } }
  public FrameUpdateResHitShift GetShifts(int j) { return GetShifts(new FrameUpdateResHitShift(), j); }
  /// <summary>
  /// The stride of 20 matches FrameUpdateResHitShift's five 4-byte ints.
  /// </summary>
  public FrameUpdateResHitShift GetShifts(FrameUpdateResHitShift obj, int j) { int o = __offset(16); return o != 0 ? obj.__init(__vector(o) + j * 20, bb) : null; }
  public int ShiftsLength { get { int o = __offset(16); return o != 0 ? __vector_len(o) : 0; } }
  public FrameUpdateResHitDodge GetDodges(int j) { return GetDodges(new FrameUpdateResHitDodge(), j); }
  /// <summary>
  /// The stride of 4 matches FrameUpdateResHitDodge's single int.
  /// </summary>
  public FrameUpdateResHitDodge GetDodges(FrameUpdateResHitDodge obj, int j) { int o = __offset(18); return o != 0 ? obj.__init(__vector(o) + j * 4, bb) : null; }
  public int DodgesLength { get { int o = __offset(18); return o != 0 ? __vector_len(o) : 0; } }

  public static Offset<FrameUpdateResHit> CreateFrameUpdateResHit(FlatBufferBuilder builder,
      int unit_refid = 0,
      int cast_id = 0,
      short emiter_baseid = 0,
      short bullet_index = 0,
      int energy_regain = 0,
      VectorOffset damages = default(VectorOffset),
      VectorOffset shifts = default(VectorOffset),
      VectorOffset dodges = default(VectorOffset)) {
    // Vector offsets are added first, then the ints, then the shorts. The vectors must already
    // have been built in this same builder.
    builder.StartObject(8);
    FrameUpdateResHit.AddDodges(builder, dodges);
    FrameUpdateResHit.AddShifts(builder, shifts);
    FrameUpdateResHit.AddDamages(builder, damages);
    FrameUpdateResHit.AddEnergyRegain(builder, energy_regain);
    FrameUpdateResHit.AddCastId(builder, cast_id);
    FrameUpdateResHit.AddUnitRefid(builder, unit_refid);
    FrameUpdateResHit.AddBulletIndex(builder, bullet_index);
    FrameUpdateResHit.AddEmiterBaseid(builder, emiter_baseid);
    return FrameUpdateResHit.EndFrameUpdateResHit(builder);
  }

  public static void StartFrameUpdateResHit(FlatBufferBuilder builder) { builder.StartObject(8); }
  public static void AddUnitRefid(FlatBufferBuilder builder, int unitRefid) { builder.AddInt(0, unitRefid, 0); }
  public static void AddCastId(FlatBufferBuilder builder, int castId) { builder.AddInt(1, castId, 0); }
  public static void AddEmiterBaseid(FlatBufferBuilder builder, short emiterBaseid) { builder.AddShort(2, emiterBaseid, 0); }
  public static void AddBulletIndex(FlatBufferBuilder builder, short bulletIndex) { builder.AddShort(3, bulletIndex, 0); }
  public static void AddEnergyRegain(FlatBufferBuilder builder, int energyRegain) { builder.AddInt(4, energyRegain, 0); }
  /// <summary>
  /// A default VectorOffset has Value 0, which equals the default passed here. An unset vector is
  /// therefore normally omitted, and it reads back with length 0 and null elements.
  /// </summary>
  public static void AddDamages(FlatBufferBuilder builder, VectorOffset damagesOffset) { builder.AddOffset(5, damagesOffset.Value, 0); }
  /// <summary>
  /// Elements are 16 bytes with 4-byte alignment. After this call, write numElems
  /// FrameUpdateResHitDamage structs from last to first, then call EndVector to get the offset for
  /// AddDamages.
  /// </summary>
  public static void StartDamagesVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(16, numElems, 4); }
  public static void AddShifts(FlatBufferBuilder builder, VectorOffset shiftsOffset) { builder.AddOffset(6, shiftsOffset.Value, 0); }
  /// <summary>
  /// Elements are 20 bytes. Write numElems shift structs in reverse order before calling EndVector.
  /// </summary>
  public static void StartShiftsVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(20, numElems, 4); }
  public static void AddDodges(FlatBufferBuilder builder, VectorOffset dodgesOffset) { builder.AddOffset(7, dodgesOffset.Value, 0); }
  /// <summary>
  /// Elements are 4 bytes, one int per dodge. They follow the same reverse-order rule as the other
  /// vectors.
  /// </summary>
  public static void StartDodgesVector(FlatBufferBuilder builder, int numElems) { builder.StartVector(4, numElems, 4); }
  public static Offset<FrameUpdateResHit> EndFrameUpdateResHit(FlatBufferBuilder builder) {
    int o = builder.EndObject();
    return new Offset<FrameUpdateResHit>(o);
  }
};


}

/*
 * Reads and writes a fixed-size FlatBuffers struct of 45 signed 32-bit unit attribute values. The
 * struct is stored inline in its parent, with no vtable, so every field is always present and no
 * defaults apply. Getters read at fixed byte offsets from bb_pos, four bytes apart.
 * CreateFrameUpdateResUnitAttr writes all 45 values in one pass, in the exact reverse of that
 * layout.
 */
namespace flatmsg.sharemsg
{

using global::System;
using global::System.Collections.Generic;
using global::FlatBuffers;

public sealed class FrameUpdateResUnitAttr : Struct {
  /// <summary>
  /// __init only records where the struct begins. A struct has no root offset of its own, so the
  /// position must come from whatever table or vector holds it.
  /// </summary>
  public FrameUpdateResUnitAttr __init(int _i, ByteBuffer _bb) { bb_pos = _i; bb = _bb; return this; }
  /// <summary>
  /// Field n sits at bb_pos + 4n in declaration order. ShengMing is at 0, and the last field,
  /// JichuZhanliBuchang, is at 176, so the struct spans 180 bytes.
  /// </summary>
  public int ShengMing { get { return bb.GetInt(bb_pos + 0); } }
  public int NengLiang { get { return bb.GetInt(bb_pos + 4); } }
  public int MaxShengming { get { return bb.GetInt(bb_pos + 8); } }
  public int MaxNengliang { get { return bb.GetInt(bb_pos + 12); } }
  public int GongJi { get { return bb.GetInt(bb_pos + 16); } }
  public int FangYu { get { return bb.GetInt(bb_pos + 20); } }
  public int PoFang { get { return bb.GetInt(bb_pos + 24); } }
  public int BaoJi { get { return bb.GetInt(bb_pos + 28); } }
  public int RenXing { get { return bb.GetInt(bb_pos + 32); } }
  public int MingZhong { get { return bb.GetInt(bb_pos + 36); } }
  public int ShanBi { get { return bb.GetInt(bb_pos + 40); } }
  public int YidongSudu { get { return bb.GetInt(bb_pos + 44); } }
  public int ShengmingHuifu { get { return bb.GetInt(bb_pos + 48); } }
  public int NengliangHuifu { get { return bb.GetInt(bb_pos + 52); } }
  public int GongjiXixue { get { return bb.GetInt(bb_pos + 56); } }
  public int GongjiJuneng { get { return bb.GetInt(bb_pos + 60); } }
  public int BaojiShanghai { get { return bb.GetInt(bb_pos + 64); } }
  public int ShanghaiJiacheng { get { return bb.GetInt(bb_pos + 68); } }
  public int ShanghaiJianmian { get { return bb.GetInt(bb_pos + 72); } }
  public int JinengLengque { get { return bb.GetInt(bb_pos + 76); } }
  public int GongjiPinlv { get { return bb.GetInt(bb_pos + 80); } }
  public int ZhanliBuchang { get { return bb.GetInt(bb_pos + 84); } }
  /// <summary>
  /// Offsets 0 to 96 hold the first 25 values. Offsets 100 to 176, starting at JichuShengming, hold
  /// the 20 Jichu-prefixed ones.
  /// </summary>
  public int FangyuXuqiu { get { return bb.GetInt(bb_pos + 88); } }
  public int BaojiXuqiu { get { return bb.GetInt(bb_pos + 92); } }
  public int ShanbiXuqiu { get { return bb.GetInt(bb_pos + 96); } }
  public int JichuShengming { get { return bb.GetInt(bb_pos + 100); } }
  public int JichuNengliang { get { return bb.GetInt(bb_pos + 104); } }
  public int JichuGongji { get { return bb.GetInt(bb_pos + 108); } }
  public int JichuFangyu { get { return bb.GetInt(bb_pos + 112); } }
  public int JichuPofang { get { return bb.GetInt(bb_pos + 116); } }
  public int JichuBaoji { get { return bb.GetInt(bb_pos + 120); } }
  public int JichuRenxing { get { return bb.GetInt(bb_pos + 124); } }
  public int JichuMingzhong { get { return bb.GetInt(bb_pos + 128); } }
  public int JichuShanbi { get { return bb.GetInt(bb_pos + 132); } }
  public int JichuYidongSudu { get { return bb.GetInt(bb_pos + 136); } }
  public int JichuShengmingHuifu { get { return bb.GetInt(bb_pos + 140); } }
  public int JichuNengliangHuifu { get { return bb.GetInt(bb_pos + 144); } }
  public int JichuGongjiXixue { get { return bb.GetInt(bb_pos + 148); } }
  public int JichuGongjiJuneng { get { return bb.GetInt(bb_pos + 152); } }
  public int JichuBaojiShanghai { get { return bb.GetInt(bb_pos + 156); } }
  public int JichuShanghaiJiacheng { get { return bb.GetInt(bb_pos + 160); } }
  public int JichuShanghaiJianmian { get { return bb.GetInt(bb_pos + 164); } }
  public int JichuJinengLengque { get { return bb.GetInt(bb_pos + 168); } }
  public int JichuGongjiPinlv { get { return bb.GetInt(bb_pos + 172); } }
  public int JichuZhanliBuchang { get { return bb.GetInt(bb_pos + 176); } }

  /// <summary>
  /// All 45 values are required arguments with no defaults, because a struct has no vtable slots
  /// that could be left out.
  /// </summary>
  public static Offset<FrameUpdateResUnitAttr> CreateFrameUpdateResUnitAttr(FlatBufferBuilder builder, int ShengMing, int NengLiang, int MaxShengming, int MaxNengliang, int GongJi, int FangYu, int PoFang, int BaoJi, int RenXing, int MingZhong, int ShanBi, int YidongSudu, int ShengmingHuifu, int NengliangHuifu, int GongjiXixue, int GongjiJuneng, int BaojiShanghai, int ShanghaiJiacheng, int ShanghaiJianmian, int JinengLengque, int GongjiPinlv, int ZhanliBuchang, int FangyuXuqiu, int BaojiXuqiu, int ShanbiXuqiu, int JichuShengming, int JichuNengliang, int JichuGongji, int JichuFangyu, int JichuPofang, int JichuBaoji, int JichuRenxing, int JichuMingzhong, int JichuShanbi, int JichuYidongSudu, int JichuShengmingHuifu, int JichuNengliangHuifu, int JichuGongjiXixue, int JichuGongjiJuneng, int JichuBaojiShanghai, int JichuShanghaiJiacheng, int JichuShanghaiJianmian, int JichuJinengLengque, int JichuGongjiPinlv, int JichuZhanliBuchang) {
    // Prep aligns the builder to 4 bytes and reserves 180 bytes (45 × 4), so the whole block is
    // contiguous with no padding between fields.
    builder.Prep(4, 180);
    // The builder grows backward, so the field at offset 176 is put first and ShengMing, at offset
    // 0, last. Swapping any two of these calls would make two getters return each other's values.
    builder.PutInt(JichuZhanliBuchang);
    builder.PutInt(JichuGongjiPinlv);
    builder.PutInt(JichuJinengLengque);
    builder.PutInt(JichuShanghaiJianmian);
    builder.PutInt(JichuShanghaiJiacheng);
    builder.PutInt(JichuBaojiShanghai);
    builder.PutInt(JichuGongjiJuneng);
    builder.PutInt(JichuGongjiXixue);
    builder.PutInt(JichuNengliangHuifu);
    builder.PutInt(JichuShengmingHuifu);
    builder.PutInt(JichuYidongSudu);
    builder.PutInt(JichuShanbi);
    builder.PutInt(JichuMingzhong);
    builder.PutInt(JichuRenxing);
    builder.PutInt(JichuBaoji);
    builder.PutInt(JichuPofang);
    builder.PutInt(JichuFangyu);
    builder.PutInt(JichuGongji);
    builder.PutInt(JichuNengliang);
    builder.PutInt(JichuShengming);
    builder.PutInt(ShanbiXuqiu);
    builder.PutInt(BaojiXuqiu);
    builder.PutInt(FangyuXuqiu);
    builder.PutInt(ZhanliBuchang);
    builder.PutInt(GongjiPinlv);
    builder.PutInt(JinengLengque);
    builder.PutInt(ShanghaiJianmian);
    builder.PutInt(ShanghaiJiacheng);
    builder.PutInt(BaojiShanghai);
    builder.PutInt(GongjiJuneng);
    builder.PutInt(GongjiXixue);
    builder.PutInt(NengliangHuifu);
    builder.PutInt(ShengmingHuifu);
    builder.PutInt(YidongSudu);
    builder.PutInt(ShanBi);
    builder.PutInt(MingZhong);
    builder.PutInt(RenXing);
    builder.PutInt(BaoJi);
    builder.PutInt(PoFang);
    builder.PutInt(FangYu);
    builder.PutInt(GongJi);
    builder.PutInt(MaxNengliang);
    builder.PutInt(MaxShengming);
    builder.PutInt(NengLiang);
    builder.PutInt(ShengMing);
    // builder.Offset now points at the struct's first byte, offset 0. Structs are serialized
    // inline, so this offset should go straight to the parent's add call before anything else is
    // written.
    return new Offset<FrameUpdateResUnitAttr>(builder.Offset);
  }
};


}

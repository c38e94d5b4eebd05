/// <summary>
/// Plain data holder of public numeric and text fields with no behavior.
/// </summary>
class Kaifang
{
    public int id;
    public short xu_hao;
    public string str_xitong_mingcheng;
    public byte type;
    public short xianshi_dengji;
    public short kaifang_dengji;
    public string str_picture;
    public string str_des;
    public string str_jiangli_des;
    public string str_detail_des;
}

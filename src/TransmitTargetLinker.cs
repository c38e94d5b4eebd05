/*
 * A priced link to a target transmit point. target_point is assigned once linked.
 */
using UnityEngine;

public class TransmitTargetLinker
{
    //唯一ID
    public int id;
    //传送点ID
    public int target_id;
    //传送花费类型
    public byte cost_type;
    //传送花费数量
    public int cost_count;
    //目标传送点，建立链接后可用，查询直接从Dictionary里面找
    public TransmitPoint target_point;
}

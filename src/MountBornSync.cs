/*
 * Builds the spawn data for a mount from a message and sets bigType to EPet, so the inherited
 * OnCharacterLoad handles it in the pet branch.
 */
using UnityEngine;

public class MountBornSync : MilitaryBornSync
{
    public long lBrushCast;             //坐骑出口的时间
    public byte aiType;                 //不可乘状态
    public string strAllBlindBoneName;  //所有特效挂载节点
    public string strBlindBoneName;     //正在特效挂载节点
    public Vector3 blindPos;          
    public Vector3 blindDir;
    public float fSpeed;

    public MountBornSync(Message reMsg)
    {
        bigType = ComponentEngine.EUnitType.EPet;

        // Reads a long and then a byte, so this order must match the message layout.
        lBrushCast = reMsg.GetLong();

        aiType = reMsg.GetByte();
    }
}

/*
 * Plain data for one dropped item: loot, donor and owner ids, item id and count, name, icon,
 * quality, level, description, model and world position. DropAssetEvent reads pos, bIdType and
 * bPinZhi to place the model and choose its effect.
 */
using UnityEngine;

/**
 * 掉落物品
 */
public class Drop
{
    public bool isShowCase; //宝箱需求
    public long lLootRefid;
    public int iDonorRefid;
    public int iOwnerRefid;
    public int iFrameNumber;
    public int iAddtionCount = 0;    //多余的物品数量

    public byte bIdType;
    public int iItemId;
    public int iItemCount;
    public string strItemName;
    public string strItemIcon;
    public byte bPinZhi;
    public int iLevel;
    public string strDes;
    public string strModel;
    public Vector3 pos;

    public byte bigType;
    public byte smallType;
    public byte bPos;
    public byte bPro;

    public Drop()
    {
    }
}

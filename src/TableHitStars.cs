/*
 * Loads three binary tables for the star feature: base attributes per equipment position, a
 * multiplier per quality, and one row per star level. CalulateHitStarsAttr multiplies a position's
 * base values by the quality and star-level rates, and CheckCanHitStars tests the next level's
 * requirements against the player and the package. Both methods return null or false when a table
 * is empty or a key is missing. The constructor runs InitTable, so the tables are ready before
 * either method is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableHitStars {
    /// <summary>
    /// Keyed by quality byte, with the multiplier used by CalulateHitStarsAttr.
    /// </summary>
    private Dictionary<int, float> dicQualityRate;       //各品质对应的系数
    /// <summary>
    /// Position maps to a dictionary of attribute id to base value. Only positive values from the
    /// file are kept, so an inner dictionary may be empty.
    /// </summary>
    private Dictionary<int, Dictionary<int, float>> dicPositionBaseAttr; //各部位对应的基础属性

    /// <summary>
    /// One row of the star-level table. pCostPros is not filled by InitTable.
    /// </summary>
    public class EquipHitStarsLevel
    {
        public int iStarsLevel;//打星等级
        public int iNeedPlayerLevel;//等级需求
        public Props pCostPros;//消耗道具
        public int iCostPropsID;            //消耗道具ID
        public int iCostPropsNum;           //消耗道具数量
        public float fFaildAddRate;         //失败后提示率
        public float fSuccessRate;          //成功率
        public float fAttrRate;             //属性系数

        public int iCostYinBi;      //银币消耗
    }

    /// <summary>
    /// Keyed by iStarsLevel. CheckCanHitStars looks up the current level plus one.
    /// </summary>
    public Dictionary<int, EquipHitStarsLevel> dicStarsLevel;

    public TableHitStars()
    {
        InitTable();
    }

    /// <summary>
    /// Each table loads only while its dictionary is null. A failed file check leaves it empty, and
    /// both public methods treat an empty table as missing.
    /// </summary>
    public void InitTable()
    {
        //1.打星基础属性
        if (dicPositionBaseAttr == null)
        {
            dicPositionBaseAttr = new Dictionary<int, Dictionary<int, float>>();
            FileIO file_read = new FileIO("ti_xinghen_jishu.dat", true);
            

            if (file_read.CheckFile())
            {
                // Each record is a position byte followed by two floats.
                int count = file_read.GetShort();
                Debuger.Log("InitTable【打星基础属性表】Len = " + count);
                for (int i = 0; i < count; i++)
                {
                    Dictionary<int, float> attr = new Dictionary<int, float>();

                    int iPosition = file_read.GetByte();                        //位置
                    float fHpMax = file_read.GetFloat();                        //血量
                    float fExp = file_read.GetFloat();                          //经验
                    // Values of zero or below are left out, so that attribute gets no entry for
                    // the position.
                    if (fHpMax > 0)
                    {
                        attr.Add((int)EnumBaseAttr.BASE_ATTR_HPMAXPER, fHpMax);
                    }
                    if (fExp > 0)
                    {
                        attr.Add((int)EnumBaseAttr.BASE_ATTR_HPMAXSTAREXP, fExp);
                    }

                    // A repeated position makes Dictionary.Add throw.
                    dicPositionBaseAttr.Add(iPosition, attr);
                }
            }

            file_read.Close();
        }

        //2.打星品质
        if (dicQualityRate == null)
        {
            dicQualityRate = new Dictionary<int, float>();
            FileIO file_read = new FileIO("ti_xinghen_pinzhi.dat", true);

            if (file_read.CheckFile())
            {
                int count = file_read.GetShort();
                Debuger.Log("InitTable【星等品质系数表】Len = " + count);
                for (int i = 0; i < count; i++)
                {
                    byte quality = file_read.GetByte();
                    float fRate = file_read.GetFloat();

                    dicQualityRate.Add(quality, fRate);
                }
            }

            file_read.Close();
        }

        //3.打星等级
        if (dicStarsLevel == null)
        {
            dicStarsLevel = new Dictionary<int, EquipHitStarsLevel>();
            FileIO file_read = new FileIO("ti_xinghen_dengji.dat", true);

            if (file_read.CheckFile())
            {
                int count = file_read.GetShort();
                Debuger.Log("InitTable【星等表】Len = " + count);
                for (int i = 0; i < count; i++)
                {
                    EquipHitStarsLevel pStar = new EquipHitStarsLevel();

                    // The read order (byte, four ints, three floats) must match the file layout
                    // exactly, because each field is read from the current stream offset.
                    pStar.iStarsLevel = file_read.GetByte();
                    pStar.iNeedPlayerLevel = file_read.GetInt();
                    pStar.iCostPropsID = file_read.GetInt();
                    pStar.iCostPropsNum = file_read.GetInt();
                    pStar.iCostYinBi = file_read.GetInt();
                    pStar.fFaildAddRate = file_read.GetFloat();
                    pStar.fSuccessRate = file_read.GetFloat();
                    pStar.fAttrRate = file_read.GetFloat();

                    // A repeated star level makes Dictionary.Add throw.
                    dicStarsLevel.Add(pStar.iStarsLevel, pStar);
                }
            }

            file_read.Close();
        }
    }

    //计算二次属性加成
    public Dictionary<int, int> CalulateHitStarsAttr(int iPosition, int iQuality, int iStarsLevel)
    {
        //各属性获取
        if (dicPositionBaseAttr == null || dicPositionBaseAttr.Count <= 0)
        {
            return null;
        }

        if (dicStarsLevel == null || dicStarsLevel.Count <= 0)
        {
            return null;
        }

        if (dicQualityRate == null || dicQualityRate.Count <= 0)
        {
            return null;
        }

        // All three lookups must succeed. The result has the same attribute keys as the position's
        // base dictionary.
        Dictionary<int, float> dicAttr = null;
        // -1 marks "not found". A rate stored as exactly -1 would also be treated as missing.
        float fQualityRate = -1;
        float fStarAttrRate = -1;
        if (dicPositionBaseAttr.ContainsKey(iPosition))
        {
            dicAttr = dicPositionBaseAttr[iPosition];
        }
        if (dicQualityRate.ContainsKey(iQuality))
        {
            fQualityRate = dicQualityRate[iQuality];
        }
        if (dicStarsLevel.ContainsKey(iStarsLevel))
        {
            fStarAttrRate = dicStarsLevel[iStarsLevel].fAttrRate;
        }

        if (dicAttr == null || fQualityRate == -1 || fStarAttrRate == -1)
        {
            return null;
        }

        Dictionary<int, int> dicAttrNew = new Dictionary<int, int>();
        foreach (KeyValuePair<int, float> pAttr in dicAttr)
        {
            // Ceil rounds any fraction up. Example: base 10, quality rate 1.5 and star rate 1.1
            // give 16.5, stored as 17.
            int k = (int)Mathf.Ceil(pAttr.Value * fQualityRate * fStarAttrRate);
            dicAttrNew.Add(pAttr.Key, k);
        }

        return dicAttrNew;
    }

    //检测是否可以打星
    public bool CheckCanHitStars(int iCurStarsLevel)
    {
        // The check concerns the level to be reached: a current level of 0 looks up row 1. At the
        // top level no row exists and the result is false.
        iCurStarsLevel++;
        if (dicStarsLevel == null || dicStarsLevel.Count <= 0)
        {
            return false;
        }

        if (!dicStarsLevel.ContainsKey(iCurStarsLevel))
        {
            return false;
        }

        int iNeedPlayerLevel = dicStarsLevel[iCurStarsLevel].iNeedPlayerLevel;
        int iNeedYinBi = dicStarsLevel[iCurStarsLevel].iCostYinBi;
        
        bool isSatisfyProps = false;
        // With no package props at all, the item requirement fails, even if the row asks for zero
        // items.
        if (PackageManager.PackageProps != null
            && PackageManager.PackageProps.Length > 0)
        {
            if (Control.packageManager.GetPropsNumByID(dicStarsLevel[iCurStarsLevel].iCostPropsID,1) >= dicStarsLevel[iCurStarsLevel].iCostPropsNum)
            {
                isSatisfyProps = true;
            }
        }

        // All three conditions are needed: player level, iYinBi and item count.
        if (PlayerManager.player.iLevel >= iNeedPlayerLevel 
            && PlayerManager.player.iYinBi >= iNeedYinBi
            && isSatisfyProps)
        {
            return true;
        }

        return false;
    }
}

/*
 * Loads three binary tables for strengthening: base attribute gains per equipment level and
 * position, a multiplier per quality, and per-level requirements. CalulateStrengAttr scales a
 * matching row's base gains by strengthen level and quality rate. CheckCanStreng tests the next
 * level's player level and iYinBi cost against PlayerManager.player. The constructor runs
 * InitTable first, and empty tables make both methods return null or false.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableStrengthen {

    /// <summary>
    /// One row of the base table. dicAttr holds only the attributes whose file value was positive.
    /// </summary>
    public class EquipStrengAdd
    {
        public int iEquipLevel;     //装备等级
        public int iPosition;       //部位

        public Dictionary<int, int> dicAttr;    //强化基础属性
    }

    /// <summary>
    /// A list, not a dictionary, because rows are matched on two fields. Lookup is linear and the
    /// first match wins.
    /// </summary>
    private List<EquipStrengAdd> listStrengAdd;

    /// <summary>
    /// Keyed by quality byte, with the multiplier used in CalulateStrengAttr.
    /// </summary>
    private Dictionary<int, float> dicQualityRate;       //各品质对应的系数

    public class EquipStrengLevel
    {
        public int iStrengLevel;    //强化等级
        public int iNeedPlayerLevel;//需求玩家等级

        public int iCostYinBi;      //银币消耗
    }

    /// <summary>
    /// Keyed by iStrengLevel. CheckCanStreng reads the entry one above the current level.
    /// </summary>
    public Dictionary<int, EquipStrengLevel> dicStrengLevel;

    public TableStrengthen()
    {
        InitTable();
    }

    /// <summary>
    /// Each table loads only while its field is null, so repeated calls do not reload and a missing
    /// file is not retried.
    /// </summary>
    public void InitTable()
    {
        //1.强化基数属性表
        if (listStrengAdd == null)
        {
            listStrengAdd = new List<EquipStrengAdd>();
            FileIO file_read = new FileIO("ti_qianghua_shuxing.dat", true);


            if (file_read.CheckFile())
            {
                int count = file_read.GetShort();
                Debuger.Log("InitTable【强化基数属性表】Len = " + count);
                for (int i = 0; i < count; i++)
                {
                    EquipStrengAdd pAdd = new EquipStrengAdd();

                    // Record layout: int equipment level, byte position, then three int gains,
                    // read in this order.
                    pAdd.iEquipLevel = file_read.GetInt();
                    pAdd.iPosition = file_read.GetByte();
                    pAdd.dicAttr = new Dictionary<int, int>();
                    int iAttackAdd = file_read.GetInt();                         //攻击加成
                    int iMagicAddc = file_read.GetInt();                         //法攻加成
                    int iSuffleHppAdd = file_read.GetInt();                      //血量加成

                    // Zero or negative gains get no entry.
                    if (iAttackAdd > 0)
                    {
                        pAdd.dicAttr.Add((int)EnumBaseAttr.BASE_ATTR_ATTACK, iAttackAdd);
                    }
                    if (iMagicAddc > 0)
                    {
                        pAdd.dicAttr.Add((int)EnumBaseAttr.BASE_ATTR_MAGIC, iMagicAddc);
                    }
                    if (iSuffleHppAdd > 0)
                    {
                        pAdd.dicAttr.Add((int)EnumBaseAttr.BASE_ATTR_HPMAXPER, iSuffleHppAdd);
                    }

                    // Repeated level and position pairs are allowed here, but only the first is
                    // ever found.
                    listStrengAdd.Add(pAdd);
                }
            }

            file_read.Close();
        }

        //2.强化品质表
        if (dicQualityRate == null)
        {
            dicQualityRate = new Dictionary<int, float>();
            FileIO file_read = new FileIO("ti_qianghua_pinzhi.dat", true);

            if (file_read.CheckFile())
            {
                int count = file_read.GetShort();
                Debuger.Log("InitTable【强化品质系数表】Len = " + count);
                for (int i = 0; i < count; i++)
                {
                    byte quality = file_read.GetByte();
                    float fRate = file_read.GetFloat();

                    dicQualityRate.Add(quality, fRate);
                }
            }

            file_read.Close();
        }

        //3.强化等级表
        if (dicStrengLevel == null)
        {
            dicStrengLevel = new Dictionary<int, EquipStrengLevel>();
            FileIO file_read = new FileIO("ti_qianghua.dat", true);

            if (file_read.CheckFile())
            {
                int count = file_read.GetShort();
                Debuger.Log("InitTable【强化等级表】Len = " + count);
                for (int i = 0; i < count; i++)
                {
                    EquipStrengLevel pLevel = new EquipStrengLevel();

                    pLevel.iStrengLevel = file_read.GetByte();
                    pLevel.iNeedPlayerLevel = file_read.GetInt();
                    pLevel.iCostYinBi = file_read.GetInt();

                    // A repeated strengthen level makes Dictionary.Add throw.
                    dicStrengLevel.Add(pLevel.iStrengLevel, pLevel);
                }
            }

            file_read.Close();
        }
    }

    //计算二次属性加成
    public Dictionary<int, int> CalulateStrengAttr(int iEquipLevel, int iPosition, int iQuality, int iStrengLevel)
    {
        //各属性获取
        if (listStrengAdd == null || listStrengAdd.Count <= 0)
        {
            return null;
        }

        if (dicQualityRate == null || dicQualityRate.Count <= 0)
        {
            return null;
        }

        // Returns null unless a row matches both equipment level and position and the quality has
        // a rate. -1 serves as the not-found marker for the rate.
        Dictionary<int, int> dicAttr = null;
        float fQualityRate = -1;
        for (int i = 0; i < listStrengAdd.Count; i++)
        {
            if (listStrengAdd[i].iEquipLevel == iEquipLevel && listStrengAdd[i].iPosition == iPosition)
            {
                dicAttr = listStrengAdd[i].dicAttr;
                break;
            }
        }
        if (dicQualityRate.ContainsKey(iQuality))
        {
            fQualityRate = dicQualityRate[iQuality];
        }

        if (dicAttr == null || fQualityRate == -1)
        {
            return null;
        }

        Dictionary<int, int> dicAttrNew = new Dictionary<int, int>();
        foreach (KeyValuePair<int, int> pAttr in dicAttr)
        {
            // Gain equals base × level × rate, rounded up. Example: base 50, level 3 and rate 1.2
            // give 180. Level 0 gives 0 for every key.
            int k = (int)Mathf.Ceil(pAttr.Value * (float)iStrengLevel * fQualityRate);
            dicAttrNew.Add(pAttr.Key, k);
        }

        return dicAttrNew;
    }

    //检测是否可以强化
    public bool CheckCanStreng(int iCurStreng)
    {
        // Looks up the target level: current 4 reads row 5. At max level no row exists and false
        // is returned.
        iCurStreng++;
        if (dicStrengLevel == null || dicStrengLevel.Count <= 0)
        {
            return false;
        }

        if (!dicStrengLevel.ContainsKey(iCurStreng))
        {
            return false;
        }

        int iNeedPlayerLevel = dicStrengLevel[iCurStreng].iNeedPlayerLevel;
        int iNeedYinBi = dicStrengLevel[iCurStreng].iCostYinBi;

        if (PlayerManager.player.iLevel >= iNeedPlayerLevel
            && PlayerManager.player.iYinBi >= iNeedYinBi)
        {
            return true;
        }

        return false;
    }
}

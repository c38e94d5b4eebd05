/*
 * Loads two binary tables into dictionaries and uses them, with the player's level and currencies,
 * to decide whether any attribute of an equipped item slot can be levelled up or refreshed. The
 * constructor calls InitTable, so each table is read once per instance. CheckCanFengLing reads the
 * slot's attribute array from EquipmentManager and writes an isCanLevelUp flag back onto each
 * attribute it inspects. Slot 0 of that array is not a candidate itself; only its iType is read.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableFengLing {

    /// <summary>
    /// Keyed by the quality byte from the quality file, with that quality's required amount as the
    /// value; CheckCanFengLing does not read it.
    /// </summary>
    public Dictionary<int, int> dicQualityLingQi;       //各品质对应的需求的灵气
    /// <summary>
    /// Filled in the same loop as dicNeedLingQi, so both hold the same level keys.
    /// </summary>
    public Dictionary<int, int> dicNeedLevel;       //各等级对应的需求等级
    public Dictionary<int, int> dicNeedLingQi;              //各等级对应的需求灵气


    public TableFengLing()
    {
        InitTable();
    }

    /// <summary>
    /// Each table loads only while its dictionary is null. A missing file still leaves an empty,
    /// non-null dictionary, so a later call does not retry it.
    /// </summary>
    public void InitTable()
    {
        //1.封灵品质表
        if (dicQualityLingQi == null)
        {
            dicQualityLingQi = new Dictionary<int, int>();
            FileIO file_read = new FileIO("ti_fengling_pinzhi.dat", true);

            if (file_read.CheckFile())
            {
                // Each record has a fixed layout of byte, float, int, int. Fields that are not
                // stored must still be read to keep the stream aligned for the next record.
                int count = file_read.GetShort();
                Debuger.Log("InitTable【封灵品质系数表】Len = " + count);
                for (int i = 0; i < count; i++)
                {
                    byte quality = file_read.GetByte();
                    float fRate = file_read.GetFloat();
                    int iNeedLingQi = file_read.GetInt();
                    int iRefreshNeedLevel = file_read.GetInt();

                    // Dictionary.Add throws on a repeated quality value, so the file must not list
                    // a quality twice.
                    dicQualityLingQi.Add(quality, iNeedLingQi);
                }
            }

            file_read.Close();
        }

        //2.封灵等级表
        if (dicNeedLevel == null)
        {
            dicNeedLevel = new Dictionary<int, int>();
            // dicNeedLingQi is created only inside the dicNeedLevel null check, so the two are
            // always built together.
            dicNeedLingQi = new Dictionary<int, int>();
            FileIO file_read = new FileIO("ti_fengling_dengji.dat", true);

            if (file_read.CheckFile())
            {
                int count = file_read.GetShort();
                Debuger.Log("InitTable【封灵等级表】Len = " + count);
                for (int i = 0; i < count; i++)
                {
                    
                    // The level is read as one byte, so levels range from 0 to 255.
                    int iLevel = file_read.GetByte();
                    float fUpRate = file_read.GetFloat();
                    int iNeedLingQi = file_read.GetInt();
                    int iPlayerLevel = file_read.GetInt();

                    dicNeedLevel .Add(iLevel,iPlayerLevel);
                    dicNeedLingQi.Add(iLevel, iNeedLingQi);
                }
            }

            file_read.Close();
        }
    }

    //判断是否可以洗练
    public bool CheckCanFengLing(int iPosition)
    {
        // A position at or past the end of the array gives false rather than an index error.
        if (EquipmentManager.DressEquipDevelop == null
            || EquipmentManager.DressEquipDevelop.Length <= iPosition)
        {
            return false;
        }

        // At least two entries are needed because the loop below starts at index 1.
        if (EquipmentManager.DressEquipDevelop[iPosition].aFengLingAttr == null
            || EquipmentManager.DressEquipDevelop[iPosition].aFengLingAttr.Length <= 1)
        {
            return false;
        }

        bool isCanLevelUp = false;
        bool isCanReFresh = false;
        for (int i = 1; i < EquipmentManager.DressEquipDevelop[iPosition].aFengLingAttr.Length; i++)
        {
            if (EquipmentManager.DressEquipDevelop[iPosition].aFengLingAttr[i] == null)
            {
                continue;
            }

            int iCurLevel = EquipmentManager.DressEquipDevelop[iPosition].aFengLingAttr[i].iLevel;
            // The flag is cleared first, so a stale true from an earlier call never survives.
            EquipmentManager.DressEquipDevelop[iPosition].aFengLingAttr[i].isCanLevelUp = false;

            // Level 0 attributes are skipped for level-up. Example: if level 3 needs player level
            // 40 and 500 of iLingQi, a player at 45 with 600 passes.
            if (iCurLevel > 0)
            {
                if (dicNeedLevel != null && dicNeedLevel.ContainsKey(iCurLevel)
                    && dicNeedLingQi != null && dicNeedLingQi.ContainsKey(iCurLevel))
                {
                    if (PlayerManager.player.iLevel >= dicNeedLevel[iCurLevel]
                        && PlayerManager.player.iLingQi >= dicNeedLingQi[iCurLevel])
                    {
                        EquipmentManager.DressEquipDevelop[iPosition].aFengLingAttr[i].isCanLevelUp = true;
                        isCanLevelUp = true;
                    }
                }
            }

            // An attribute with iType 0 counts as refreshable when the player has enough iJinBi or
            // slot 0's iType is above 0.
            if (EquipmentManager.DressEquipDevelop[iPosition].aFengLingAttr[i].iType == 0)
            {
                //金币足够或已激活
                if (PlayerManager.player.iJinBi >= EquipmentManager.iJuLingJinBi
                    || EquipmentManager.DressEquipDevelop[iPosition].aFengLingAttr[0].iType > 0)
                {
                    isCanReFresh = true;
                }
            }
        }

        // The loop does not stop early, so every attribute's flag is set before the result is
        // returned.
        if (isCanLevelUp)
        {
            return true;
        }

        if (isCanReFresh)
        {
            return true;
        }

        return false;
    }
}

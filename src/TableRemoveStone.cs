/*
 * Loads the stone-removal cost table keyed by stone level, and separately tells whether an
 * equipped slot has a free stone socket. CheckCanInsert reads only the player's level and
 * EquipmentManager, not the cost table.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableRemoveStone {
    /// <summary>
    /// One row of the removal table: the stone level, a currency type code and the amount.
    /// </summary>
    public class RemoveStoneCost
    {
        public int iStoneLevel;             //宝石等级
        public int iMoneyType;              //货币类型 1银币、2绑钻、3钻石
        public int iCost;                   //各需求
    }

    public Dictionary<int, RemoveStoneCost> dicRemoveCost;

    public TableRemoveStone()
    {
        InitTable();
    }

    public void InitTable()
    {
        if (dicRemoveCost == null)
        {
            // Built once, while null. A missing file leaves it empty.
            dicRemoveCost = new Dictionary<int, RemoveStoneCost>();

            FileIO file_read = new FileIO("ti_baoshi_zhaichu.dat", true);
            if (file_read.CheckFile())
            {
                int count = file_read.GetShort();
                Debuger.Log("InitTable【宝石摘除花费表】Len = " + count);
                for (int i = 0; i < count; i++)
                {
                    RemoveStoneCost pCost = new RemoveStoneCost();

                    pCost.iStoneLevel = file_read.GetByte();
                    pCost.iMoneyType = file_read.GetByte();
                    pCost.iCost = file_read.GetInt();

                    // A repeated stone level makes Dictionary.Add throw.
                    dicRemoveCost.Add(pCost.iStoneLevel, pCost);
                }
            }
            file_read.Close();
        }
    }

    /// <summary>
    /// Returns false below player level 15. Otherwise it returns true at the first non-null socket
    /// whose iPropsId is 0 or less, and skips null sockets.
    /// </summary>
    public bool CheckCanInsert(int iPosition)
    {
        if (PlayerManager.player.iLevel < 15)
        {
            return false;
        }

        if (EquipmentManager.DressEquipDevelop == null
            || EquipmentManager.DressEquipDevelop.Length <= iPosition)
        {
            return false;
        }

        if (EquipmentManager.DressEquipDevelop[iPosition].aStones == null
            || EquipmentManager.DressEquipDevelop[iPosition].aStones.Length <= 0)
        {
            return false;
        }

        for (int a = 0; a < EquipmentManager.DressEquipDevelop[iPosition].aStones.Length; a++)
        {
            if (EquipmentManager.DressEquipDevelop[iPosition].aStones[a] == null)
            {
                continue;
            }

            if (EquipmentManager.DressEquipDevelop[iPosition].aStones[a].iPropsId <= 0)
            {
                return true;
            }
        }

        return false;
    }
}

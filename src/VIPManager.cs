/*
 * Caches the player's VIP level, recharge progress, permission list and level rewards, all filled
 * from server replies. InitVipPermission and InitVipRewardData send a request when isReq is true
 * and parse the reply when false. GetVipReward claims a reward, then updates the cached flags and
 * the claimable-count badge on the fight screen. CheckPermisssion decides from the cached
 * permissions whether a feature is allowed, and otherwise shows a tip giving the requirement.
 * InitVipDes loads per-level names and costs from a local table. Reset drops the cached data and
 * marks both server data sets as needing a refresh.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// VIP管理器
/// </summary>
public class VIPManager
{
    private Control control;

    public static int iPlayerVIPLevel;              //玩家VIP等级    
    public static int iRechargedIngot;              //已经充值的元宝数
    public static int iUpdateIngot;                 //该等级升级需要的元宝

    /// <summary>
    /// Null until the first successful permission reply. CheckPermisssion treats a null or empty
    /// list as missing data.
    /// </summary>
    private List<VIPPermission> lVipPermission;     //玩家VIP特权列表
    /// <summary>
    /// Cleared after a successful permission reply, and set again by Reset or when CheckPermisssion
    /// finds no data.
    /// </summary>
    public static bool isNeedUpdateVipPermission = true;//是否需要更新玩家VIP特权数据
    /// <summary>
    /// Indexed by VIP level, not by record order. Slots for levels missing from the reply stay
    /// null.
    /// </summary>
    public static VipReward[] aVipLevelRewards;     //VIP等级奖励 
    public static bool isNeedUpdateVipReward = true;//是否需要更新玩家VIP奖励数据

    /// <summary>
    /// Counts the level rewards and today's daily reward that are marked claimable. This number
    /// drives the vip badge.
    /// </summary>
    private int iCanGetRewardCount;                 //可领取的VIP奖励个数
    public static string[] aVipDes;                 //vip等级对应的描述
    public static int[] aVipCost;                   //vip等级对应的花费

    public void CheckVIPSystemEnable()
    {
    }

    public void InitVipPermission(bool isReq = true, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message(1900);
            msg.Send();

            Debuger.Log(this + ":InitVipPermission:请初始化VIP特权数据...");
        }
        else
        {
            if (reMsg != null)
            {
                string tips = null;
                // With isReq false, reMsg is the reply and its first short is the result. A null
                // reply is ignored.
                short iSucess = reMsg.GetShort();

                Debuger.Log(this + ":InitVipPermission:【【【【" + iSucess + "】】】");

                switch (iSucess)
                {
                    case 0:
                        {
                            VIPManager.iPlayerVIPLevel = reMsg.GetByte();
                            iRechargedIngot = reMsg.GetInt();
                            iUpdateIngot = reMsg.GetInt();
                            // A non-positive upgrade requirement marks the top VIP level, and the
                            // recharged amount is used in its place. For example, 5000 recharged
                            // with 0 required gives 5000 of 5000.
                            if (iUpdateIngot <= 0)
                            {
                                iUpdateIngot = iRechargedIngot;
                                Debuger.Log("【满级VIP=============】");
                            }
                            Debuger.Log("vip等级：" + iPlayerVIPLevel + ",已充值：" + iRechargedIngot + "，升级需要：" + iUpdateIngot);
                            // Each permission record is read in fixed order: enum short, allow
                            // byte, total and remaining counts, VIP level byte, player level
                            // short, money type byte and cost int.
                            int len = reMsg.GetShort();

                            Debuger.Log("特权总数量：" + len);

                            // Each successful reply replaces the whole list.
                            lVipPermission = new List<VIPPermission>();

                            for (int i = 0; i < len; i++)
                            {
                                VIPPermission vp = new VIPPermission();
                                vp.iEnum = (EnumPermission)reMsg.GetShort();
                                int n = reMsg.GetByte();
                                bool isAllow = false;
                                // Only an allow byte of 1 counts as allowed; any other value means
                                // denied.
                                if (n == 1)
                                {
                                    isAllow = true;
                                }
                                vp.isAllow = isAllow;

                                vp.iTotalCount = reMsg.GetShort();
                                vp.iLeftCount = reMsg.GetShort();
                                vp.iVipLevel = reMsg.GetByte();
                                vp.iPlayerLevel = reMsg.GetShort();
                                vp.iMoneyType = reMsg.GetByte();
                                vp.iCostMoney = reMsg.GetInt();
                                lVipPermission.Add(vp);
                            }
                            // After parsing, the avatar's VIP display is refreshed, the NPC shop
                            // is flagged for reload, and an open VIP description window moves to
                            // the current level.
                            ChangeVipShow();
                            isNeedUpdateVipPermission = false;

                            BusinessManager.isNeedUpdateNPCSell = true;

                            VIPDesGUI gui = (VIPDesGUI)Control.guiManager.FindGUI(GUIDef.GUI_VIPDesGUI);
                            if (gui != null)
                            {
                                gui.SetCurShowLevel(iPlayerVIPLevel);
                            }
                            
                        }
                        break;
                    case -1:
                        {
                            tips = "初始化VIP特权数据，失败！（错误码：-1）";
                        }
                        break;
                    case -2:
                        {
                            tips = "初始化VIP特权数据，服务器错误！（错误码：-2）";
                        }
                        break;
                }

                // Failure tips appear only when FightGUI.isNeedShowVIP is set. On success, or on a
                // code with no case, tips stays null and nothing is shown.
                if (FightGUI.isNeedShowVIP)
                {
                    if (tips != null)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tips, CommonText.textColors[9], false));
                    }
                }
            }
        }
    }

    public void InitVipRewardData(bool isReq = true, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message(1901);
            msg.Send();

            Debuger.Log(this + ":InitVipRewardData:初始VIP奖励数据...");
        }
        else
        {
            if (reMsg != null)
            {
                string tips = null;
                short iSucess = reMsg.GetShort();

                Debuger.Log(this + ":InitVipRewardData:【【【【" + iSucess + "】】】");

                switch (iSucess)
                {
                    case 0:
                        {
                            // The reply carries the VIP level again and overwrites iPlayerVIPLevel
                            // before any flags are worked out, so the flags compare against this
                            // value.
                            iPlayerVIPLevel = reMsg.GetByte();
                            int iHasGotTodayVIPReward = reMsg.GetByte();
                            int len = reMsg.GetShort();
                            // Old rewards and the claimable count are discarded before parsing.
                            // With len 0, the array stays null and the count stays 0.
                            aVipLevelRewards = null;
                            iCanGetRewardCount = 0;

                            if (len > 0)
                            {
                                // Sized len + 1 because each entry is stored at index iVipLevel.
                                // For example, levels 1 to 10 sent as 10 records fill slots 1 to
                                // 10 and leave slot 0 empty.
                                aVipLevelRewards = new VipReward[len + 1];
                                for (int i = 0; i < len; i++)
                                {
                                    VipReward vr = new VipReward();
                                    vr.iVipLevel = reMsg.GetByte();
                                    int hadGotFlag = reMsg.GetByte();
                                    // Level reward flag: already claimed gives 0. Unclaimed and
                                    // above the player's level gives 2. Unclaimed at or below it
                                    // gives 1 and adds to the count. Example with player VIP 3: an
                                    // unclaimed level 2 gets 1, and an unclaimed level 5 gets 2.
                                    if (hadGotFlag == 0)
                                    {
                                        if (iPlayerVIPLevel < vr.iVipLevel)
                                        {
                                            vr.iFlag = 2;
                                        }
                                        else
                                        {
                                            vr.iFlag = 1;
                                            iCanGetRewardCount++;
                                        }
                                    }
                                    else
                                    {
                                        vr.iFlag = 0;
                                    }
                                    // Item rewards follow, each read as type byte, id, count,
                                    // name, icon, quality byte, player level short and
                                    // description. aRewards stays null when rlen is 0.
                                    int rlen = reMsg.GetShort();
                                    if (rlen > 0)
                                    {
                                        vr.aRewards = new Reward[rlen];
                                        for (int j = 0; j < rlen; j++)
                                        {
                                            vr.aRewards[j] = new Reward();
                                            vr.aRewards[j].iType = reMsg.GetByte();
                                            vr.aRewards[j].id = reMsg.GetInt();
                                            vr.aRewards[j].iNum = reMsg.GetInt();
                                            vr.aRewards[j].strName = reMsg.GetString();
                                            vr.aRewards[j].strIcon = reMsg.GetString();
                                            vr.aRewards[j].iQuality = reMsg.GetByte();
                                            vr.aRewards[j].iPlayerLevel = reMsg.GetShort();
                                            vr.aRewards[j].strDes = reMsg.GetString();
                                        }
                                    }

                                    int dlen = reMsg.GetShort();
                                    if (dlen > 0)
                                    {
                                        vr.dayReward = new VipReward();
                                        // The daily reward flag depends on level. Below the
                                        // player's level it is 0. At the same level it is 1 if not
                                        // taken today, which is counted, and 0 otherwise. Above it
                                        // is 2. So only the player's own level can hold a
                                        // claimable daily reward.
                                        if (vr.iVipLevel < iPlayerVIPLevel)
                                        {
                                            vr.dayReward.iFlag = 0;
                                        }
                                        else if (vr.iVipLevel == iPlayerVIPLevel)
                                        {
                                            if (iHasGotTodayVIPReward == 0)
                                            {
                                                vr.dayReward.iFlag = 1;
                                                iCanGetRewardCount++;
                                            }
                                            else
                                            {
                                                vr.dayReward.iFlag = 0;
                                            }
                                        }
                                        else
                                        {
                                            vr.dayReward.iFlag = 2;
                                        }
                                        vr.dayReward.aRewards = new Reward[dlen];
                                        for (int j = 0; j < dlen; j++)
                                        {
                                            vr.dayReward.aRewards[j] = new Reward();
                                            vr.dayReward.aRewards[j].iType = reMsg.GetByte();
                                            vr.dayReward.aRewards[j].id = reMsg.GetInt();
                                            vr.dayReward.aRewards[j].iNum = reMsg.GetInt();
                                            vr.dayReward.aRewards[j].strName = reMsg.GetString();
                                            vr.dayReward.aRewards[j].strIcon = reMsg.GetString();
                                            vr.dayReward.aRewards[j].iQuality = reMsg.GetByte();
                                            vr.dayReward.aRewards[j].iPlayerLevel = reMsg.GetShort();
                                            vr.dayReward.aRewards[j].strDes = reMsg.GetString();
                                        }
                                    }
                                    // Stored by its level; a repeated level overwrites the earlier
                                    // entry.
                                    aVipLevelRewards[vr.iVipLevel] = vr;
                                }
                            }

                            isNeedUpdateVipReward = false;

                            // Shows the new claimable count on the vip button of the fight screen.
                            Control.fightGUI.SetNotifyNum(BtnFunc.vip, 0, iCanGetRewardCount);

                        }
                        break;
                    case -1:
                        {
                            tips = "初始VIP奖励数据，失败！（错误码：-1）";
                        }
                        break;
                    case -2:
                        {
                            tips = "初始VIP奖励数据，服务器出错！（错误码：-2）";
                        }
                        break;
                }

                if (FightGUI.isNeedShowVIP)
                {
                    if (tips != null)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tips, CommonText.textColors[9], false));
                    }
                }

            }
        }
    }

    public void GetVipReward(bool isReq, int type = 0, Message reMsg = null)
    {
        // A type of 0 claims today's daily reward. Any other value is the VIP level whose level
        // reward is claimed. The reply echoes this back as req_type.
        if (isReq)
        {
            Message msg = new Message(1902);
            msg.PutByte((byte)type);
            msg.Send();
            MessageHandler.EnableSendingStatus(11902);
            Debuger.Log(this + ":GetVipReward:领取VIP奖励...type = " + type);
        }
        else
        {
            if (reMsg != null)
            {
                string tips = null;
                short iSucess = reMsg.GetShort();
                int req_type = reMsg.GetByte();
                Debuger.Log(this + ":GetVipReward:【【【【" + iSucess + "】】】req_type = " + req_type);

                switch (iSucess)
                {
                    case 0:
                        {
                            // A success reply carries a list of currency grants, each a type byte
                            // and an int amount added to the player.
                            short len = reMsg.GetShort();
                            if (len > 0)
                            {
                                for (int i = 0; i < len; i++)
                                {
                                    int vtype = reMsg.GetByte();
                                    int value = reMsg.GetInt();
                                    PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)vtype, value, 3);
                                }
                            }
                            if (aVipLevelRewards != null)
                            {
                                for (int i = 0; i < aVipLevelRewards.Length; i++)
                                {
                                    if (aVipLevelRewards[i] == null)
                                    {
                                        continue;
                                    }
                                    // Marks the claimed entry as taken in the cache. For type 0
                                    // that is the daily reward at the player's current level.
                                    // Otherwise it is the level reward whose level equals
                                    // req_type.
                                    if (req_type == 0)
                                    {
                                        if (aVipLevelRewards[i].iVipLevel == iPlayerVIPLevel)
                                        {
                                            aVipLevelRewards[i].dayReward.iFlag = 0;
                                        }
                                    }
                                    else
                                    {
                                        if (aVipLevelRewards[i].iVipLevel == req_type)
                                        {
                                            aVipLevelRewards[i].iFlag = 0;
                                        }
                                    }
                                }
                            }
                            // Lowers the badge count by one for the reward just claimed.
                            iCanGetRewardCount--;
                            Control.fightGUI.SetNotifyNum(BtnFunc.vip, 0, iCanGetRewardCount);
                        }
                        break;
                    case -1:
                        {
                            tips = "领取VIP奖励，失败！（错误码：-1）";
                        }
                        break;
                    case -2:
                        {
                            tips = "领取VIP奖励，服务器错误！（错误码：-2）";
                        }
                        break;
                    case -3:
                        {
                            tips = "包裹空间不足！";
                        }
                        break;
                    case -4:
                        {
                            // Code -4 means the reward was already claimed. The cache is marked
                            // taken and the count lowered exactly as on success, so the window
                            // stops offering it.
                            tips = "该奖励已领取！";
                            if (aVipLevelRewards != null)
                            {
                                for (int i = 0; i < aVipLevelRewards.Length; i++)
                                {
                                    if (aVipLevelRewards[i] == null)
                                    {
                                        continue;
                                    }
                                    if (req_type == 0)
                                    {
                                        if (aVipLevelRewards[i].iVipLevel == iPlayerVIPLevel)
                                        {
                                            aVipLevelRewards[i].dayReward.iFlag = 0;
                                        }
                                    }
                                    else
                                    {
                                        if (aVipLevelRewards[i].iVipLevel == req_type)
                                        {
                                            aVipLevelRewards[i].iFlag = 0;
                                        }
                                    }
                                }
                            }
                            iCanGetRewardCount--;
                            Control.fightGUI.SetNotifyNum(BtnFunc.vip, 0, iCanGetRewardCount);
                        }
                        break;
                    case -5:
                        {
                            tips = "您还不能领取该VIP等级的奖励！";
                        }
                        break;
                }
                // Unlike the two init replies, these tips are shown whatever the value of
                // FightGUI.isNeedShowVIP.
                if (tips != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tips, CommonText.textColors[9], false));
                }
            }
        }
    }

    public void InitVipDes(bool isInit)
    {
        // True loads names and costs from the local table; false releases both arrays.
        if (isInit)
        {
            FileIO pFile = new FileIO("ti_vip.dat", true);

            if (pFile.CheckFile())
            {
                int recordNum = pFile.GetShort();
                // Arrays are indexed by the level byte read from each record, so they hold recordNum + 1
                // slots. A level above recordNum goes out of range.
                aVipDes = new string[recordNum + 1];
                aVipCost = new int[recordNum + 1];
                for (int i = 0; i < recordNum; i++)
                {
                    // Each record is a level byte, a cost int, two more ints that are read but not
                    // stored, and then the name string.
                    short col = pFile.GetByte();
                    int cost = pFile.GetInt();
                    int iDailyCostBindIngot = pFile.GetInt();
                    int iUpdateGift = pFile.GetInt();
                    string name = pFile.GetString();

                    aVipDes[col] = name;
                    aVipCost[col] = cost;
                }
            }
            pFile.Close();
        }
        else
        {
            aVipDes = null;
            aVipCost = null;
        }
    }

    public VIPPermission GetPermissonBuyEnum(EnumPermission pm)
    {
        // Returns the first cached permission with the given enum, skipping null entries. Returns
        // null when the list is missing or nothing matches.
        if (lVipPermission == null)
        {
            return null;
        }
        for (int i = 0; i < lVipPermission.Count; i++)
        {
            if (lVipPermission[i] != null)
            {
                if (lVipPermission[i].iEnum == pm)
                {
                    return lVipPermission[i];
                }
            }
        }
        return null;
    }
    /**
     *   检查表示 是否符合条件
     * */
    public bool CheckPermisssion(EnumPermission pm)
    {
        // With no data, it shows a tip asking the player to open the VIP window and flags the
        // permission data for refresh.
        if (lVipPermission == null || lVipPermission.Count <= 0)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "获取玩家VIP数据出错，请打开vip特权界面进行更新！", CommonText.textColors[9], false));
            isNeedUpdateVipPermission = true;
            return false;
        }

        // Only the first entry with a matching enum is checked, and its outcome is final.
        for (int i = 0; i < lVipPermission.Count; i++)
        {         
            if (lVipPermission[i].iEnum == pm)
            {
                if (lVipPermission[i].isAllow)
                {
                    return true;
                }
                else
                {
                    // A denied permission that has a money cost goes to OpenQuestionGUI and shows
                    // no level tip.
                    if (lVipPermission[i].iCostMoney > 0)
                    {
                        OpenQuestionGUI(lVipPermission[i]);
                    }
                    else
                    {
                        string tipText;
                        string tips = "方可使用该功能！";
                        // If a player level is required and already reached, isAllow is cached as
                        // true. For example, a requirement of 40 with player level 45 returns
                        // true, and later calls take the isAllow path directly.
                        if (lVipPermission[i].iPlayerLevel > 0)
                        {
                            if (PlayerManager.player.iLevel >= lVipPermission[i].iPlayerLevel)
                            {
                                lVipPermission[i].isAllow = true;
                                return true;
                            }
                            // The tip lists the player level and, when set, the VIP level as an
                            // alternative way to unlock the feature.
                            if (lVipPermission[i].iVipLevel > 0)
                            {
                                tipText = string.Format("角色等级达到{0}级，或者VIP等级达到{1}级，{2}",
                                    lVipPermission[i].iPlayerLevel, lVipPermission[i].iVipLevel, tips);
                            }
                            else
                            {
                                tipText = string.Format("角色等级达到{0}级，{1}",
                                    lVipPermission[i].iPlayerLevel, tips);
                            }
                        }
                        else
                        {
                            if (lVipPermission[i].iVipLevel > 0)
                            {
                                tipText = string.Format("VIP等级达到{0}级，{1}",
                                    lVipPermission[i].iVipLevel, tips);
                            }
                            else
                            {
                                // Neither level is set, so the record gives no way to unlock the
                                // feature.
                                tipText = "读取VIP特权数据出错，填表有误！";
                            }
                        }
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, tipText, CommonText.textColors[9], false));
                    }
                    return false;
                }
            }
        }
        // Reached only when no cached entry has this enum.
        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, string.Format("查询该功能VIP特权数据出错！({0})", pm), CommonText.textColors[9], false));
        return false;
    }

    private void OpenQuestionGUI(VIPPermission pm)
    {
        EnumPermission ep = pm.iEnum;
    }

    public void ChangeVipShow()
    {
        // Pushes the VIP level to the player's draw state only when the level is above 0 and a
        // player state exists. Level 0 leaves the display unchanged.
        if (iPlayerVIPLevel > 0)
        {
            if (PlayerManager.playerState != null)
            {
                PlayerManager.playerState.Draw.ModifyVipLevel(iPlayerVIPLevel);
            }
        }
    }

    public void RefreshVIPdata()
    {
        // Sends both requests only. The replies are handled later through the isReq false paths.
        InitVipPermission(true, null);
        InitVipRewardData(true, null);
    }

    public void Reset()
    {
        // The VIP level and recharge values are kept. The badge is set to zero so the vip button
        // shows no pending rewards.
        lVipPermission = null;
        aVipLevelRewards = null;
        isNeedUpdateVipPermission = true;
        isNeedUpdateVipReward = true;
        aVipDes = null;
        aVipCost = null;
        iCanGetRewardCount = 0;

        Control.fightGUI.SetNotifyNum(BtnFunc.vip, 0, iCanGetRewardCount);
    }

    /// <summary>
    /// One VIP level's rewards: items for reaching that level, plus an optional nested daily reward
    /// that uses the same flag values.
    /// </summary>
    public class VipReward
    {
        public int iVipLevel;           //vip等级
        public int iFlag;               //0-已领取 1-可领取 2-不可领取
        /// <summary>
        /// Null when the record had no item rewards.
        /// </summary>
        public Reward[] aRewards;       //奖励
        /// <summary>
        /// Null when the record had no daily items. GetVipReward sets its flag for the player's
        /// current level.
        /// </summary>
        public VipReward dayReward;     //每日VIP奖励
    }

}

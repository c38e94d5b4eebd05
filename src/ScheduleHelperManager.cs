/*
 * Loads the schedule table from a local data file into schedulePs, and fills sys_time, cishu_list
 * and shijian_list from a server reply. The counts are then pushed into fightGUI flags and button
 * badges. Init links each entry to an entry of Control.fightGUI.kfs, so that dictionary must
 * already be filled; otherwise every entry gets a null kaifangMol. ActivityNotify works in two
 * phases: with isReq true it sends the request, and with false it parses the reply and then runs
 * UpdateCishu and UpdateShijian.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;

public class ScheduleHelperManager
{
    #region class
    public class ScheduleP
    {
        #region properity
        public int id;//id
        public string name;//活动名称
        public string des;//简介
        public string iconName;
        /// <summary>
        /// Init never sets this, so it stays null until something else assigns it.
        /// </summary>
        public Texture2D iconTex;
        public int xianshiLevel;//显示等级
        public int kaiqiLevel;//开启等级
        /// <summary>
        /// Split from one '|'-separated string, so "a|b" gives two names and an empty string gives
        /// one empty name.
        /// </summary>
        public string[] awardIconNames;//奖励物品名称
        /// <summary>
        /// Init sizes this to match awardIconNames, one slot per name, and leaves every slot null.
        /// </summary>
        public Texture2D[] awardIconTexs;
        /// <summary>
        /// Null when the table's kaifang id has no match in Control.fightGUI.kfs.
        /// </summary>
        internal Kaifang kaifangMol;//关联开放mol
        public string renwuType;//任务类型
        public string huodongDate;//活动日期
        public string startTime;//任务开始时间
        public string endTime;//任务结束时间
        #endregion
    }

    /// <summary>
    /// One remaining-count record from the server reply. UpdateCishu switches on id to decide which
    /// UI state the record drives.
    /// </summary>
    public class CiShu
    {
        public int id;
        public int shengyu_cishu;
        public int shengyu_goumai_cishu;
    }

    public class ShiJian
    {
        public int id;
        public ShiJianItem[] sji;
    }
    /// <summary>
    /// One time window from the reply, read as two ints in start-then-duration order. The units are
    /// whatever the server sends.
    /// </summary>
    public class ShiJianItem
    {
        public int kaishi_shijian;
        public int chixu_shijian;
    }
    #endregion
    #region system
    /// <summary>
    /// Set from the first int of a successful ActivityNotify reply.
    /// </summary>
    public int sys_time;

    #endregion

    #region data

    /// <summary>
    /// 日程组
    /// </summary>
    public List<ScheduleP> schedulePs = new List<ScheduleP>();
    /// <summary>
    /// 次数组开始为1结束
    /// </summary>
    public List<CiShu> cishu_list = new List<CiShu>();

    /// <summary>
    /// 时间 开始为1结束
    /// </summary>
    public List<ShiJian> shijian_list = new List<ShiJian>();
    /// <summary>
    /// 定时器
    /// </summary>
    public List<EventTimer> timer_list = new List<EventTimer>();
    #endregion

    /// <summary>
    /// 重置重置
    /// </summary>
    public void Reset()
    {
        // Clears only schedulePs; cishu_list, shijian_list and timer_list keep their entries.
        this.schedulePs.Clear();
    }

    /// <summary>
    /// 起服初始化
    /// </summary>
    public void Init()
    {
        // The file is checked before reading, and Close is called afterwards whether or not the
        // check passed.
        FileIO fileIO = new FileIO("ti_richeng_zhushou.dat", true);
        if (fileIO.CheckFile())
        {
            // Any read error ends the loop and is swallowed, and entries added before the error
            // stay in schedulePs.
            try
            {
                // Reset runs before reading, so calling Init again replaces the schedule list
                // instead of appending to it.
                Reset();
                // The record count is a short. Every record must then be read field by field in
                // exactly this order, because the reader has no markers to resync on.
                int itemsAmount = fileIO.GetShort();
                if (itemsAmount > 0)
                {
                    for (int i = 0; i < itemsAmount; i++)
                    {
                        int id = fileIO.GetInt();

                        string name = fileIO.GetString();
                        string des = fileIO.GetString();
                        string iconName = fileIO.GetString();
                        int xsLevel = fileIO.GetShort();
                        int kqLevel = fileIO.GetShort();
                        string rewardIconName = fileIO.GetString();
                        int kaifangId = fileIO.GetInt();

                        string renwuType = fileIO.GetString();
                        string huodongDate = fileIO.GetString();
                        string startTime = fileIO.GetString();
                        string endTime = fileIO.GetString();

                        // Both branches build the same entry and differ only in whether kaifangMol
                        // gets the found value or null.
                        Kaifang k;
                        if (Control.fightGUI.kfs.TryGetValue(kaifangId, out k) == false)
                        {
                            ScheduleP sch = new ScheduleP();
                            sch.id = id;
                            sch.name = name;
                            sch.des = des;
                            sch.iconName = iconName;
                            sch.xianshiLevel = xsLevel;
                            sch.kaiqiLevel = kqLevel;
                            string[] awardIconName = rewardIconName.Split('|');
                            sch.awardIconNames = awardIconName;
                            sch.awardIconTexs = new Texture2D[sch.awardIconNames.Length];
                            sch.renwuType = renwuType;
                            sch.huodongDate = huodongDate;
                            sch.startTime = startTime;
                            sch.endTime = endTime;
                            sch.kaifangMol = null;
                            schedulePs.Add(sch);
                        }
                        else
                        {
                            ScheduleP sch = new ScheduleP();
                            sch.id = id;
                            sch.name = name;
                            sch.des = des;
                            sch.iconName = iconName;
                            sch.xianshiLevel = xsLevel;
                            sch.kaiqiLevel = kqLevel;
                            string[] awardIconName = rewardIconName.Split('|');
                            sch.awardIconNames = awardIconName;
                            sch.awardIconTexs = new Texture2D[sch.awardIconNames.Length];
                            sch.renwuType = renwuType;
                            sch.huodongDate = huodongDate;
                            sch.startTime = startTime;
                            sch.endTime = endTime;
                            sch.kaifangMol = k;
                            schedulePs.Add(sch);
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
        fileIO.Close();

    }

    /// <summary>
    /// 请求监听
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="msg"></param>
    public void ActivityNotify(bool isReq, Message msg)
    {
        // With isReq true, msg is not read; only a message with id 4401 is sent.
        if (isReq == true)
        {
            Message pk = new Message(4401);
            pk.Send();
            pk = null;
        }
        else
        {
            // Reply layout: a result short, then on success sys_time, a count-prefixed list of
            // three-int records, and a count-prefixed list of an id followed by count-prefixed
            // start/duration pairs.
            short res = msg.GetShort();
            // 0 means success, -1 and -2 show red tips, and any other code does nothing.
            if (res == 0)
            {
                this.sys_time = msg.GetInt();
                short cishu_len = msg.GetShort();
                // Records are appended to the existing lists, and nothing here clears those lists
                // first.
                for (int i = 0; i < cishu_len; i++)
                {
                    CiShu cs = new CiShu();
                    cs.id = msg.GetInt();
                    cs.shengyu_cishu = msg.GetInt();
                    cs.shengyu_goumai_cishu = msg.GetInt();
                    cishu_list.Add(cs);
                }

                short shijian_len = msg.GetShort();
                for (int i = 0; i < shijian_len; i++)
                {
                    ShiJian s = new ShiJian();
                    s.id = msg.GetInt();
                    short current_len = msg.GetShort();
                    s.sji = new ShiJianItem[current_len];
                    for (int j = 0; j < current_len; j++)
                    {
                        ShiJianItem si = new ShiJianItem();
                        si.kaishi_shijian = msg.GetInt();
                        si.chixu_shijian = msg.GetInt();
                        s.sji[j] = si;
                    }
                    this.shijian_list.Add(s);
                }

                // Runs only on success, after both lists are filled.
                UpdateCishu();
                UpdateShijian();
            }
            else if (res == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "请求失败。", Color.red, false));
            }
            else if (res == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(1f, "服务器错误。", Color.red, false));
            }
        }
    }

    /// <summary>
    /// 更新剩余次数
    /// </summary>
    public void UpdateCishu()
    {
        // Each record is matched by id; ids 5 to 7 and any unlisted id have no effect.
        foreach (CiShu cs in this.cishu_list)
        {
            switch (cs.id)
            {
                case 1:
                    // Only 0 and 1 change the flag, so a count of 2 leaves hasYouhuika as it was.
                    if (cs.shengyu_cishu == 0)
                    {
                        Control.fightGUI.hasYouhuika = false;
                    }
                    else if (cs.shengyu_cishu == 1)
                    {
                        Control.fightGUI.hasYouhuika = true;
                    }
                    break;
                case 2:
                    if (cs.shengyu_cishu == 0)
                    {
                        Control.fightGUI.hasTouzika = false;
                    }
                    else if (cs.shengyu_cishu == 1)
                    {
                        Control.fightGUI.hasTouzika = true;
                    }
                    break;
                case 3://副本
                    // The badge is set only once the player's level reaches the open level of kfs
                    // entry 102. For example, with open level 30 and player level 29 the call is
                    // skipped and the badge keeps its old value.
                    if (Control.fightGUI.kfs[102].kaifang_dengji <= PlayerManager.player.iLevel)
                    {
                        Control.fightGUI.SetNotifyNum(BtnFunc.yongzheshilian, 0, cs.shengyu_cishu);
                    }
                    break;
                case 4://副本
                    // Same level gate, using kfs entry 101 for the zuduifuben button.
                    if (Control.fightGUI.kfs[101].kaifang_dengji <= PlayerManager.player.iLevel)
                    {
                        Control.fightGUI.SetNotifyNum(BtnFunc.zuduifuben, 0, cs.shengyu_cishu);
                    }
                    break;
                case 5:
                    break;
                case 6:
                    break;
                case 7:
                    break;
            }
        }
        // Called once after the loop, so the buttons refresh with every flag already set.
        Control.fightGUI.UpdateDynBtns();
    }

    /// <summary>
    /// Empty body, so the filled shijian_list is not read here.
    /// </summary>
    public void UpdateShijian()
    {

    }
}

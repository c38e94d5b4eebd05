/*
 * Presents newly gained items and newly opened systems to the player one at a time, and runs
 * follow-up checks after a level-up and on returning to the scene. Items are filtered when queued
 * in listPropsWaitToGuid and checked again when shown. The filter uses either table rules loaded
 * by InitGuidPropsData from ti_yindao_wupin.dat or a comparison with the gear already worn. Opened
 * systems wait in a first-in, first-out queue. Both queues and the table are static, and they are
 * shown through UsePropsGUI and OpenNewSystemGUI only while no other GUI is open and data is not
 * loading; each GUI close retries both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//<summary>
//==========自动操作==================
//==========打开帮助界面==============
//==========物品引导类================
//==========系统开放类================
//==========使用道具、打开界面========
//==========管理器====================
//==========任务提示====================
//</summary>

public class NoviceGuideManager
{
    //<summary>
    //===========角色死亡提示界面
    //</summary>
    public static bool isPlayerDeath = false;

    //<summary>
    //==========自动操作
    //</summary>
    public static int iShowAutoFightLevel = 5;          //至少几级才允许角色自动操作
    public static int iAutoOpenRewardGUILevel = 10;     //至少几级才允许主动打开帮助界面
    public static int iAutoOpenHelperGUILevel = 10;     //至少几级才允许自动开启帮助界面

    //<summary>
    //==========任务提示
    //</summary>
    public static int iShowMissionGuidLevel = 10;       //至少几级才允许显示任务引导

    /// <summary>
    /// Subscribes at construction, so Control.guiManager must already exist; from then on every
    /// closed GUI runs both queue checks again.
    /// </summary>
    public NoviceGuideManager()
    {
        Control.guiManager.OnGUIClosed += new GUIManager.GUIEventCallBack(GUIEventCallBack);
    }

    //<summary>
    //===========监听GUI的关闭事件，以便于进行触发检测
    //</summary>
    private void GUIEventCallBack(IGUI igui)
    {
        Debuger.Log("=========界面关闭，调用检测==============");
        // Both checks return early while any other GUI is still open, so the queues advance only
        // once the last window has closed.
        CheckTheNexGuidProps();
        CheckTheNextGuidSystem();
    }

    //<sumary>
    //==========物品引导类
    //</sumary>
    //物品引导类
    public static Dictionary<int, GuidProps> dicGuidPropsData;
    /// <summary>
    /// One row of the item guide table. iGuidLeftTimes starts equal to iGuidTimes at load and
    /// counts down each time the item is shown, so it holds the remaining count. A value of 0 in
    /// iGuidTimes, in either level bound, in the scene type or in the binding means no restriction.
    /// </summary>
    public class GuidProps
    {
        public int iPropsID;        //物品唯一ID号
        public byte iSceneType;     //出现场景
        public short iMinLevel;     //出现最低等级
        public short iMaxLevel;     //出现最高等级
        public byte iBinDing;       //物品是否需要绑定   0=所有绑定都可以出现      1=必须绑定才会出现
        public short iGuidTimes;    //提示次数
        public short iGuidLeftTimes;//已经显示的次数
        public int iJumpFuBenID;    //跳转副本UR的唯一ID号
        public int iJumpGUIID;      //跳转界面唯一ID号
        public int iJumpGUIParm;    //跳转界面的子项ID号
        public int iJumpNPCID;      //跳转NPC唯一ID号
    }

    //<summary>
    //===========读取物品引导数据表
    //</summary>
    public static void InitGuidPropsData()
    {
        // Loads once: a non-null table returns at once, and Reset sets it to null so it can be
        // loaded again. The table is created before the file is checked, so a missing file leaves
        // an empty table that is not reloaded. Fields are read in file order, and duplicate ids
        // keep the first row.
        Debuger.Log("======InitGuidProps : 读取物品引导数据表");
        if (dicGuidPropsData != null)
        {
            return;
        }
        dicGuidPropsData = new Dictionary<int, GuidProps>();
        FileIO fio = new FileIO("ti_yindao_wupin.dat", true);
        if (fio.CheckFile())
        {
            short counter = fio.GetShort();
            Debuger.Log("ti_yindao_wupin = " + counter);
            for (int i = 0; i < counter; i++)
            {
                GuidProps gp = new GuidProps();
                gp.iPropsID = fio.GetInt();
                gp.iSceneType = fio.GetByte();
                gp.iMinLevel = fio.GetShort();
                gp.iMaxLevel = fio.GetShort();
                gp.iBinDing = fio.GetByte();
                gp.iGuidTimes = fio.GetShort();
                // The remaining count starts full and lives only in memory, so a reload restarts
                // it.
                gp.iGuidLeftTimes = gp.iGuidTimes;
                gp.iJumpFuBenID = fio.GetInt();
                gp.iJumpGUIID = fio.GetInt();
                gp.iJumpGUIParm = fio.GetInt();
                gp.iJumpNPCID = fio.GetInt();
                if (!dicGuidPropsData.ContainsKey(gp.iPropsID))
                {
                    dicGuidPropsData.Add(gp.iPropsID, gp);
                }
            }
        }
        fio.Close();
    }

    //<summary>
    //=============取得临时准备引导的道具列表===============
    //</summary>
    public static List<Props> listPropsWaitToGuid;
    public static Props curGuidProps;
    /// <summary>
    /// Filters incoming items into the wait queue and then tries to show one. An item is skipped
    /// when it is null, has an id at or below 0, shares its iPropsId with a queued item, or does
    /// not fit the profession. Equipment (big types at indexes 1 and 4) is judged by
    /// CheckEquipNeedGuid and everything else by the table. A null list still creates the queue and
    /// triggers the check.
    /// </summary>
    public void SetGuidProps(List<Props> listProps)
    {
        if (listPropsWaitToGuid == null)
        {
            listPropsWaitToGuid = new List<Props>();
        }
        if (listProps != null)
        {
            for (int i = 0; i < listProps.Count; i++)
            {
                if ((listProps[i] == null) || (listProps[i].id <= 0))
                {
                    continue;
                }

                // The duplicate test uses iPropsId, the table key, not object identity, so two
                // copies of the same item are queued only once.
                bool isContansPro = false;
                foreach (Props pw in listPropsWaitToGuid)
                {
                    if (pw != null && pw.iPropsId > 0 &&
                        pw.iPropsId == listProps[i].iPropsId)
                    {
                        isContansPro = true;
                        break;
                    }
                }
                if (isContansPro)
                {
                    continue;
                }
                if (!Control.packageManager.CheckFitProfessor(listProps[i]))
                {
                    continue;
                }
                if (listProps[i].iBigType == EnumManager.iEnumPropsBigType[1] || listProps[i].iBigType == EnumManager.iEnumPropsBigType[4])   //装备类
                {
                    if (CheckEquipNeedGuid(listProps[i]))
                    {
                        if (!listPropsWaitToGuid.Contains(listProps[i]))
                        {
                            listPropsWaitToGuid.Add(listProps[i]);
                        }
                    }
                }
                else                //物品类
                {
                    if (CheckPropsNeedGuid(listProps[i]))
                    {
                        if (!listPropsWaitToGuid.Contains(listProps[i]))
                        {
                            listPropsWaitToGuid.Add(listProps[i]);
                        }
                    }
                }
            }
        }
        CheckTheNexGuidProps();
    }

    //<summary>
    //===========去除不需要引导的物品
    //</summary>
    private bool CheckPropsNeedGuid(Props p)
    {
        // For example, with iMinLevel 20 and iMaxLevel 0, a player at level 25 passes both level
        // checks; an iBinDing of 1 then requires the item's binding to be 1 as well.
        if ((p == null) || (dicGuidPropsData == null) || (!dicGuidPropsData.ContainsKey(p.iPropsId)))
        {
            return false;
        }
        GuidProps gp = dicGuidPropsData[p.iPropsId];
        if (gp.iMinLevel != 0)
        {
            if (PlayerManager.player.iLevel < gp.iMinLevel)
            {
                return false;
            }
        }
        if (gp.iMaxLevel != 0)
        {
            if (PlayerManager.player.iLevel > gp.iMaxLevel)
            {
                return false;
            }
        }
        if (gp.iBinDing != 0)
        {
            if (gp.iBinDing != (byte)p.iBinDing)
            {
                return false;
            }
        }
        if (gp.iGuidTimes != 0)
        {
            if (gp.iGuidLeftTimes <= 0)
            {
                return false;
            }
        }
        return true;
    }

    //<summary>
    //===========过滤需要提示的装备物品
    //==========1、为空装备栏位置提示===========等级、品质不限
    //==========2、50级以上的装备，品阶跟等级必须二者超越其中一个提示
    //===========3、50级以上的装备，品阶跟等级必须二者完全超越已装备的物品
    //===========4、50级以前的装备，品阶到了紫色(含)，则属性指数或者基础攻击力超越才会提示
    //===========5、格挡装备必须要有提示
    //</summary>
    private bool CheckEquipNeedGuid(Props p)
    {
        // Big type index 4 always qualifies. Otherwise, the first worn slot with the same
        // iPosition decides, and with no worn array or no matching slot the result is false.
        if (p.iBigType == EnumManager.iEnumPropsBigType[4])      //格挡类
        {
            return true;
        }
        if (EquipmentManager.DressEquip == null)
        {
            return false;
        }
        for (int i = 0; i < EquipmentManager.DressEquip.Length; i++)
        {
            if (EquipmentManager.DressEquip[i] != null)
            {
                if (EquipmentManager.DressEquip[i].iPosition == p.iPosition)
                {
                    // A worn entry with an id at or below 0 counts as an empty slot, so any item
                    // for that slot is shown.
                    if (EquipmentManager.DressEquip[i].id <= 0)
                    {
                        return true;
                    }
                    // Up to level 40, an item at or above quality index 2 qualifies only if its
                    // base attribute 4 beats the worn one; a missing attribute counts as 0.
                    if (p.iPropsLevel <= 40)
                    {
                        if (p.iQuality >= EnumManager.iEnumQuality[2])
                        {
                            int iMaxAtack = 0;
                            int iEquipAtack = 0;
                            if ((p.baseAttr != null) && p.baseAttr.ContainsKey(4))
                            {
                                iMaxAtack = p.baseAttr[4];
                            }
                            if ((EquipmentManager.DressEquip[i].baseAttr != null) && (EquipmentManager.DressEquip[i].baseAttr.ContainsKey(4)))
                            {
                                iEquipAtack = EquipmentManager.DressEquip[i].baseAttr[4];
                            }
                            if (iMaxAtack > iEquipAtack)
                            {
                                return true;
                            }
                        }
                    }
                    // From level 50, any one of three comparisons is enough: the same level with
                    // higher quality, the same quality with a higher level, or both higher. For
                    // example, level 60 quality 3 against worn level 55 quality 3 passes the
                    // second. Items at levels 41 to 49 pass none of these branches.
                    if (p.iPropsLevel >= 50)
                    {
                        if (p.iPropsLevel == EquipmentManager.DressEquip[i].iPropsLevel && p.iQuality > EquipmentManager.DressEquip[i].iQuality)
                        {
                            return true;
                        }
                        if (p.iQuality == EquipmentManager.DressEquip[i].iQuality && p.iPropsLevel > EquipmentManager.DressEquip[i].iPropsLevel)
                        {
                            return true;
                        }
                        if (p.iPropsLevel > EquipmentManager.DressEquip[i].iPropsLevel && p.iQuality > EquipmentManager.DressEquip[i].iQuality)
                        {
                            return true;
                        }
                    }
                    // Reached when the matching slot's item is not beaten; later slots are never
                    // examined.
                    return false;
                }
            }
        }
        return false;
    }

    //<summary>
    //===========检测是否要弹出提示装备界面
    //</summary>
    public void CheckTheNexGuidProps()
    {
        // Returns without change while the table or the queue is null, any GUI is open, or data is
        // loading.
        if ((dicGuidPropsData == null) || (listPropsWaitToGuid == null) || Control.guiManager.IsHaveOpenGUI() ||
            Control.gameStatus == Control.STATUS_LOADING_DATA)
        {
            return;
        }
        // A window still showing an item that remains in the pack keeps its place; a window whose
        // item has left the pack is closed so the next item can replace it.
        if (UsePropsGUI.Instance.CheckIfStillInPack())
        {
            if (UsePropsGUI.Instance.GetGUIData() != null)
            {
                if (UsePropsGUI.Instance.GetGUIData().isShow)
                {
                    return;
                }
            }
        }
        else
        {
            UsePropsGUI.Instance.Close();
        }
        if (listPropsWaitToGuid.Count <= 0)
        {
            UsePropsGUI.Instance.Close();
            return;
        }
        //==========取出与当前角色相符的道具
        Props p = null;
        GuidProps gp = null;
        List<Props> listDelete = new List<Props>();
        // Picks at most one item per call. Items no longer in the bag (package index 1) are
        // dropped, and so are table items whose level or count limits fail. Table items waiting on
        // their own iPlayerLevel or on another scene type stay queued for a later call.
        for (int i = 0; i < listPropsWaitToGuid.Count; i++)
        {
            if (Control.packageManager.GetPropsByGuid(listPropsWaitToGuid[i].id, EnumManager.iEnumPackage[1]) == null)    //不在背包里面的删除
            {
                listDelete.Add(listPropsWaitToGuid[i]);
                continue;
            }
            if (dicGuidPropsData.ContainsKey(listPropsWaitToGuid[i].iPropsId))  //要引导的物品
            {
                gp = dicGuidPropsData[listPropsWaitToGuid[i].iPropsId];
                if (((gp.iMinLevel != 0) && (PlayerManager.player.iLevel < gp.iMinLevel)) ||               //最低等级限制
                    ((gp.iMaxLevel != 0) && (PlayerManager.player.iLevel > gp.iMaxLevel)) ||               //最高等级限制
                    ((gp.iGuidTimes != 0) && (gp.iGuidLeftTimes <= 0)))                                    //剩余引导次数
                {
                    listDelete.Add(listPropsWaitToGuid[i]);
                    continue;
                }
                if (PlayerManager.player.iLevel >= listPropsWaitToGuid[i].iPlayerLevel)     //最低等级限制
                {
                    if ((gp.iSceneType == 0) || (gp.iSceneType == (int)SceneManager.sceneCore.eSceneType))    //场景限制
                    {
                        p = listPropsWaitToGuid[i];
                        listDelete.Add(listPropsWaitToGuid[i]);
                        break;
                    }
                }
            }
            else                //没有被引导的物品===    
            {
                // An item outside the table stays queued while the player is not in a scene or is
                // below the item's level. Equipment is shown if CheckEquipNeedGuid still passes
                // and dropped if it fails; other items stay queued.
                gp = null;
                if (!PlayerManager.isInScene)
                {
                    continue;
                }
                if (PlayerManager.player.iLevel < listPropsWaitToGuid[i].iPlayerLevel)      //最低等级限制
                {
                    continue;
                }
                if ((listPropsWaitToGuid[i].iBigType == EnumManager.iEnumPropsBigType[1]) || (listPropsWaitToGuid[i].iBigType == EnumManager.iEnumPropsBigType[4]))    //装备类物品
                {
                    if (CheckEquipNeedGuid(listPropsWaitToGuid[i]))
                    {
                        p = listPropsWaitToGuid[i];
                        listDelete.Add(listPropsWaitToGuid[i]);
                        break;
                    }
                    else
                    {
                        listDelete.Add(listPropsWaitToGuid[i]);
                    }
                }
            }

        }
        // Removals wait until here so the list is not changed while the loop indexes it.
        for (int i = 0; i < listDelete.Count; i++)
        {
            listPropsWaitToGuid.Remove(listDelete[i]);
        }
        if (p != null)
        {
            // gp holds the table row of this pick. It is cleared whenever an item that is not in
            // the table is looked at, so equipment that is not in the table and follows a skipped
            // table item is shown without a row.
            if ((gp != null) && (gp.iGuidTimes != 0))
            {
                // For example, a row with iGuidTimes 3 is shown at most three times; after the
                // third showing iGuidLeftTimes is 0, and the next check drops the item.
                gp.iGuidLeftTimes--;
            }
            UsePropsGUI.Instance.SetShowProps(gp, p);
        }
        else
        {
            UsePropsGUI.Instance.Close();
        }

    }

    //<summary>
    //=================系统开放类
    //</summary>
    public class GuidSysTem
    {
        /// <summary>
        /// Queue entry for an opened system: its icon, title, the button function it stands for,
        /// and a parameter.
        /// </summary>
        public Texture2D texIcon;         //道具 图标
        public string strTitle;           //道具名称
        public BtnFunc func;              //功能类型
        public int iPram = 0;             //功能参数
    }

    //<summary>
    //=============取得临时准备引导的功能系统列表===============
    //</summary>
    public static List<GuidSysTem> listSystemWaitToGuid;
    /// <summary>
    /// Appends to the end of the queue without a duplicate check, so a system queued twice is shown
    /// twice, then tries to show the head of the queue.
    /// </summary>
    public void SetOpenSystemInfo(Texture2D texIcon, string strTitle, BtnFunc func, int iPram = 0)
    {
        if (listSystemWaitToGuid == null)
        {
            listSystemWaitToGuid = new List<GuidSysTem>();
        }

        GuidSysTem os = new GuidSysTem();
        os.texIcon = texIcon;
        os.strTitle = strTitle;
        os.func = func;
        os.iPram = iPram;
        listSystemWaitToGuid.Add(os);

        CheckTheNextGuidSystem();
    }

    //<summary>
    //===========检测是否要弹出开放新系统的界面
    //</summary>
    private void CheckTheNextGuidSystem()
    {
        // Unlike the item check, this also requires the player to be in a scene and needs no
        // table. The head is removed before it is shown, so each entry is shown once; a null entry
        // is dropped and the window closed.
        Debuger.Log("有界面打开 ===  " + Control.guiManager.IsHaveOpenGUI());
        if ((listSystemWaitToGuid == null) || (Control.guiManager.IsHaveOpenGUI()) || (!PlayerManager.isInScene) ||
            Control.gameStatus == Control.STATUS_LOADING_DATA)
        {
            return;
        }
        if (OpenNewSystemGUI.Instance.GetGUIData() != null)
        {
            if (OpenNewSystemGUI.Instance.GetGUIData().isShow)
            {
                return;
            }
        }
        if (listSystemWaitToGuid.Count <= 0)
        {
            OpenNewSystemGUI.Instance.Close();
            return;
        }
        GuidSysTem os = listSystemWaitToGuid[0];
        listSystemWaitToGuid.Remove(os);
        if (os != null)
        {
            OpenNewSystemGUI.Instance.SetGuidData(os);
        }
        else
        {
            OpenNewSystemGUI.Instance.Close();
        }
    }

    //<summary>
    //==========升级监听
    //</summary>
    public void LevelUpChecking()
    {
        // Runs the equipment check and then the fashion development check after a level-up.
        Debuger.Log("---------LevelUpChecking = 装备系统");
        Control.equipmentManager.CheckWitchCanDevelop();             //装备系统 
        Debuger.Log("---------LevelUpChecking = 时装系统");
        Control.fashionManager.CheckWhichFashionCanDevelop();        //时装系统
    }

    //<summary>
    //==========返回主城检测监听
    //</summary>
    public void BackToSceneChecking()
    {
        // Refreshes pet, mount, fashion, equipment, skill, magic weapon and soul counts in that
        // order, then handles a pending death prompt.
        Debuger.Log("---------BackToSceneChecking = 宠物系统");
        PlayerManager.petManager.ModifyAllPropCount();                //宠物系统
        Debuger.Log("---------BackToSceneChecking = 坐骑系统");
        PlayerManager.mountManager.ModifyAllPropCount();              //坐骑系统
        Debuger.Log("---------BackToSceneChecking = 时装系统");
        Control.fashionManager.CheckWhichFashionCanDevelop();         //时装系统
        Debuger.Log("---------BackToSceneChecking = 装备系统");
        Control.equipmentManager.CheckWitchCanDevelop();              //装备系统
        Debuger.Log("---------BackToSceneChecking = 技能系统");
        Control.playerManager.CheckSkillCondition();                  //技能系统
        Debuger.Log("---------BackToSceneChecking = 法宝系统");
        MagicWeaponManager.CheckPieceCanFeed();                       //法宝系统
        Debuger.Log("---------BackToSceneChecking = 武魂系统");
        Control.heroSoulManager.CheckSwallowNumber(); //武魂系统
        if (isPlayerDeath)
        {
            // The flag is cleared before CheckIfNeedOpenGUI runs, so while a guide is running the
            // prompt is dropped, not deferred.
            isPlayerDeath = false;
            CheckIfNeedOpenGUI();
        }
    }

    //<summary>
    //============根据场景检测，是否气力为满的系统提示出来
    //</summary>
    private void CheckIfNeedOpenGUI()
    {
        // Skipped while a guide is running. Sums six notification counts from fightGUI: two bag
        // sub-module counts, then skill, pet, mount and magic weapon. For example, 2 bag, 0
        // resolve, 1 skill and the rest 0 give 3, so RaiseForceGUI opens with each count passed
        // separately; a total of 0 opens nothing.
        if (Control.myGuideManager.IsGuiding)
        {
            return;
        }
        int iPackageNotify = Control.fightGUI.GetSubModuleNotifyNum(BtnFunc.beibao, 0);
        int iPackageResolveNotify = Control.fightGUI.GetSubModuleNotifyNum(BtnFunc.beibao, 1);
        int iSkillNotify = Control.fightGUI.GetNotifyNum(BtnFunc.jineng);
        int iChongWuNotify = Control.fightGUI.GetNotifyNum(BtnFunc.chongwu);
        int iZuoQiNotify = Control.fightGUI.GetNotifyNum(BtnFunc.zuoqi);
        int iFaBaoNotify = Control.fightGUI.GetNotifyNum(BtnFunc.fabao);
        int iAllNotify = iPackageNotify + iPackageResolveNotify + iSkillNotify +
            iChongWuNotify + iZuoQiNotify + iFaBaoNotify;
        if (iAllNotify > 0)
        {
            Control.guiManager.OpenGUI(new RaiseForceGUI(iPackageNotify, iPackageResolveNotify, iSkillNotify,
            iChongWuNotify, iZuoQiNotify, iFaBaoNotify));
        }
    }

    //<summary>
    //==========引导节点触发
    //</summary>
    public void PackageChangeChecking(List<PackageManager.BroadCastTypes> lisTypes)
    {
        if ((lisTypes == null) || (lisTypes.Count <= 0))
        {
            return;
        }
    }
    public void EconomicChangeChecking(EnumManager.EnumEconomicValue iEconomicType)
    {

    }

    //<summary>
    //==========系统默认的引导箭头
    //</summary>
    public void DrawDefaultGuidArrow()
    {
        // Draws only when no guide is running and the player is at or below iShowMissionGuidLevel
        // (10). isMenuStatus_2 and Control.inputManager.GetState() must both be true. No GUI may
        // be open, neither the item window nor the new-system window may exist, and no navigation
        // path may be active.
        if (Control.myGuideManager.IsGuiding)
        {
            return;
        }
        if (PlayerManager.player.iLevel > iShowMissionGuidLevel)        //“XX级之前显示任务引导的箭头”
        {
            return;
        }
        if (!Control.fightGUI.isMenuStatus_2)
        {
            return;
        }
        if (!Control.inputManager.GetState())
        {
            return;
        }
        if (Control.guiManager.IsHaveOpenGUI())
        {
            return;
        }
        if (Control.guiManager.FindGUI(GUIDef.GUI_UsePropsGUI) != null || Control.guiManager.FindGUI(GUIDef.GUI_OpenNewSystemGUI) != null)
        {
            return;
        }
        if (PlayerManager.playerState.CurrNavPathPoint != null)
        {
            return;
        }

        // The arrow is a third of the frame texture, scaled like the fight GUI. For example, a 120
        // by 60 frame at scale 1.5 gives 59.4 by 29.7, drawn at (45, 495).
        float fWidth = CommonTexture2.GuidArrowFrame.width * 0.33f * Utils.fightGUIScale;
        float fHeight = CommonTexture2.GuidArrowFrame.height * 0.33f * Utils.fightGUIScale;
        Graphics.DrawGuidArrow(new Rect(30f * Utils.fightGUIScale, 330f * Utils.fightGUIScale, fWidth, fHeight), 0);
    }

    //<summary>
    //=========清空数据
    //</summary>
    public void Reset()
    {
        // Nulling the table lets InitGuidPropsData load it again, which refills every remaining
        // count. The queues are created again lazily by SetGuidProps and SetOpenSystemInfo. Both
        // windows are closed last.
        if (dicGuidPropsData != null)
        {
            dicGuidPropsData.Clear();
            dicGuidPropsData = null;
        }
        if (listPropsWaitToGuid != null)
        {
            listPropsWaitToGuid.Clear();
            listPropsWaitToGuid = null;
        }
        if (listSystemWaitToGuid != null)
        {
            listSystemWaitToGuid.Clear();
            listSystemWaitToGuid = null;
        }
        OpenNewSystemGUI.Instance.Close();
        UsePropsGUI.Instance.Close();
    }
}

/*
 * Keeps the client copy of the hero soul state and runs its server exchanges: opening the system,
 * assigning soul points to a slot, putting a skill into a slot, swallowing an equipment piece and
 * activating a suit. Each exchange method is called twice. With isReq true it builds and sends a
 * request, and with isReq false it parses the reply in reMsg. A successful Init reply creates
 * every cache: learned skills, effect texts, slots, and the attack and defence suit lists. The
 * other reply handlers index into these caches without creating them, so Init must succeed first.
 * Reset drops the caches so the next Init asks the server again, and the swallow-count methods
 * recount swallowable pieces in the package for the fight GUI badge.
 */
using UnityEngine;
using System.Collections.Generic;
using ComponentEngine;

/// <summary>
/// 武魂管理器
/// </summary>
public class HeroSoulManager
{
    #region Field

    /// <summary>
    /// Set only by a successful Init reply and cleared by Reset. While it is true, Init(true)
    /// reopens the window from the cached data and sends no new request.
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// 玩家当前的武魂点数
    /// </summary>
    public int soul_value = 0;

    /// <summary>
    /// 攻击资质等级
    /// </summary>
    public int gongji_level = 0;

    /// <summary>
    /// 防御资质等级
    /// </summary>
    public int fangyu_level = 0;

    /// <summary>
    /// 攻击力
    /// </summary>
    public int gongji = 0;

    /// <summary>
    /// 再注入一个武魂点能加多少攻击力
    /// </summary>
    public int next_gongji = 0;

    /// <summary>
    /// 防御力
    /// </summary>
    public int fangyu = 0;

    /// <summary>
    /// 再注入一个武魂点能加多少防御力
    /// </summary>
    public int next_fangyu = 0;

    /// <summary>
    /// 当前可吞噬武魂装备的数量（防御力部分）
    /// </summary>
    public int fangyu_swallow_num = 0;

    /// <summary>
    /// 当前可吞噬武魂装备的数量（攻击力部分）
    /// </summary>
    public int gongji_swallow_num = 0;

    /// <summary>
    /// 玩家已拥有的技能列表 Key：技能code  Value：技能数据
    /// </summary>
    public Dictionary<int, PlayerSkill> skillDic;

    /// <summary>
    /// 技能效果描述列表
    /// </summary>
    public Dictionary<int, string> skillEffectDesc;

    /// <summary>
    /// 技能槽
    /// </summary>
    public Dictionary<int, MySlot> slotDic;

    /// <summary>
    /// 攻击力套装
    /// </summary>
    public List<MySuits> suitList_gongji;

    /// <summary>
    /// 防御力套装
    /// </summary>
    public List<MySuits> suitList_fangyu;

    /// <summary>
    /// 默认选中的技能ID
    /// </summary>
    public static int iDefaultSelectSkillID = 0;

    #endregion Field

    #region Method

    /// <summary>
    /// 构造方法
    /// </summary>
    public HeroSoulManager()
    {

    }

    /// <summary>
    /// 点击武魂系统按钮
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="reMsg"></param>
    public void Init(bool isReq, Message reMsg = null)
    {
        // Both flags are tested so that a reply call (isReq false) still reaches the parsing
        // branch when data is already cached.
        if (isInit && isReq)
        {
            //已经收到过武魂数据了，可以直接打开界面
            if (Control.guiManager.FindGUI(GUIDef.GUI_HeroSoulGUI) != null)
            {
                // An open window is closed first and a new HeroSoulGUI is created in its place.
                // The success branch of the reply repeats the same close-then-open sequence.
                Control.guiManager.CloseGUI(GUIDef.GUI_HeroSoulGUI);
            }

            Control.guiManager.OpenGUI(new HeroSoulGUI());
        }
        else if (isReq)
        {
            // The reply below reads the skill list; outside a dungeon nothing has asked for it yet.
            Control.playerManager.CheckSkillData();
            //点击武魂按钮，发送请求消息，让服务器计算武魂数据
            Message msg = new Message(1600);
            msg.Send();
            msg = null;

            // The value passed is the request id plus 10000. Every request in this class follows
            // this pairing: 1600 and 11600 here, and 1601 to 1604 with 11601 to 11604 below.
            MessageHandler.EnableSendingStatus(11600);
        }
        else
        {
            //服务端回复武魂计算结果
            int iCode = reMsg.GetShort();

            // After the leading short code, the reads below consume the reply in sequence. Their
            // order and types must match the message layout, because moving or dropping one read
            // shifts every field after it.
            switch (iCode)
            {
                case 0://成功
                    // The flag is set as soon as the code is 0, before the body is read, so later
                    // Init(true) calls take the cached path.
                    isInit = true;

                    //获取已学技能列表
                    skillEffectDesc = new Dictionary<int, string>();
                    // Both maps are recreated on every successful reply, so entries from an
                    // earlier reply never survive.
                    skillDic = new Dictionary<int, PlayerSkill>();

                    //读取所有技能
                    for (int i = 1; i < PlayerManager.playerSkills.Length; i++)
                    {
                        // The loop starts at 1 and stops at 5, so it reads only playerSkills[1] to
                        // playerSkills[4]. Index 0 is never read and at most four skills enter the
                        // maps. For example, with an array length of 8 the loop reads indices 1,
                        // 2, 3 and 4, then breaks at 5.
                        if (i >= 5)//超过5个技能不添加进去
                            break;

                        PlayerSkill skill = PlayerManager.playerSkills[i];

                        //理论上不会有重复skillID，加入此判断为了过滤重复项
                        if (!skillDic.ContainsKey(skill.iRealSkill))
                        {
                            // Each learned skill starts with an empty effect text. The slot loop
                            // below fills in text only for skills that sit in a slot.
                            skillDic.Add(skill.iRealSkill, skill);
                            skillEffectDesc.Add(skill.iRealSkill, string.Empty);
                        }
                    }

                    //武魂数据
                    soul_value = reMsg.GetInt();
                    gongji_level = reMsg.GetInt();
                    fangyu_level = reMsg.GetInt();
                    gongji = reMsg.GetInt();
                    next_gongji = reMsg.GetInt();
                    fangyu = reMsg.GetInt();
                    next_fangyu = reMsg.GetInt();

                    //读取技能槽
                    short slotsNum = reMsg.GetShort();
                    slotDic = new Dictionary<int, MySlot>();

                    // slotsNum comes from the reply. A value of zero leaves slotDic empty, and
                    // later handlers that index it by slot id then have nothing to find.
                    for (int i = 0; i < slotsNum; i++)
                    {
                        MySlot slot = new MySlot();

                        slot.id = reMsg.GetByte();
                        slot.unlock_level = reMsg.GetShort();
                        slot.slotLock = reMsg.GetByte();
                        slot.skill_id = reMsg.GetInt();
                        slot.level = reMsg.GetShort();
                        slot.max_level = reMsg.GetShort();
                        slot.desc = reMsg.GetString();
                        slot.effect_desc = reMsg.GetString();

                        // A skill_id of -1 marks an empty slot, here and in every handler below.
                        // The indexer adds a new key when the slot's skill was not among the
                        // learned skills read above.
                        if (slot.skill_id != -1)
                        {
                            //技能效果描述
                            skillEffectDesc[slot.skill_id] = slot.effect_desc;
                        }

                        // Dictionary.Add throws on a repeated key, so the reply must not list the
                        // same slot id twice.
                        slotDic.Add(slot.id, slot);
                    }

                    //读取套装
                    short suitNum = reMsg.GetShort();
                    // Both suit lists are recreated on every successful reply, dropping
                    // equip_count values and hasEquipActive flags from before.
                    suitList_gongji = new List<MySuits>();
                    suitList_fangyu = new List<MySuits>();

                    for (int i = 0; i < suitNum; i++)
                    {
                        MySuits mySuit = new MySuits();

                        mySuit.type = reMsg.GetByte();
                        mySuit.id = reMsg.GetInt();
                        mySuit.name = reMsg.GetString();
                        mySuit.raise_level = reMsg.GetShort();
                        mySuit.activated = reMsg.GetByte();
                        mySuit.role_level = reMsg.GetShort();
                        mySuit.cost = reMsg.GetInt();

                        List<MyEquip> equip = new List<MyEquip>();//套装的各装备信息
                        // equip_count is filled with one 0 per piece, in the same order as equip.
                        // The two Update*EquipCount methods index it by the same position and
                        // overwrite the zeros with package counts.
                        List<int> equip_count = new List<int>();//各装备的背包中拥有的数量

                        short equipNum = reMsg.GetShort();

                        for (int j = 0; j < equipNum; j++)
                        {
                            MyEquip myEquip = new MyEquip();

                            myEquip.id = reMsg.GetInt();
                            myEquip.icon = reMsg.GetString();
                            myEquip.activated = reMsg.GetByte();

                            if (myEquip.activated == 1)
                            {
                                // all_activated_count starts as the number of pieces flagged
                                // swallowed in the reply, and SWALLOW adds one per later success.
                                // For example, a suit whose pieces arrive flagged 1, 1, 0, 1
                                // starts at 3.
                                mySuit.all_activated_count++;
                            }

                            equip.Add(myEquip);

                            equip_count.Add(0);
                        }

                        mySuit.equip = equip;
                        mySuit.equip_count = equip_count;

                        // Only type 1 goes to the attack list. Every other type value goes to the
                        // defence list.
                        if (mySuit.type == 1)
                        {
                            suitList_gongji.Add(mySuit);
                        }
                        else
                        {
                            suitList_fangyu.Add(mySuit);
                        }
                    }

                    if (Control.guiManager.FindGUI(GUIDef.GUI_HeroSoulGUI) != null)
                    {
                        Control.guiManager.CloseGUI(GUIDef.GUI_HeroSoulGUI);
                    }

                    //数据初始化完毕，可以打开武魂系统界面
                    Control.guiManager.OpenGUI(new HeroSoulGUI());
                    break;

                // The failure codes only show a red tip and leave all caches unchanged. A code
                // with no case here does nothing at all.
                case -1://请求失败
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "武魂初始化失败，不满足条件（错误码：-1）", Color.red, false));
                    break;

                case -2://服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "武魂初始化，服务器错误（错误码：-2）", Color.red, false));
                    break;

                case -3://武魂系统尚未开放
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "武魂系统未开放（错误码：-3）", Color.red, false));
                    break;
            }
        }
    }

    /// <summary>
    /// 当角色退出再重新登入的时候需要调用Reset()方法重置变量
    /// </summary>
    public void Reset()
    {
        // Clearing isInit sends the next Init(true) down the request path. soul_value and the
        // attribute fields keep their values until the next successful reply overwrites them.
        isInit = false;
        skillDic = null;
        skillEffectDesc = null;
        slotDic = null;
        suitList_gongji = null;
        suitList_fangyu = null;
        fangyu_swallow_num = 0;
        gongji_swallow_num = 0;
    }

    /// <summary>
    /// 分配武魂点数
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="slot_id"></param>
    /// <param name="type">分配方式</param>
    /// <param name="reMsg"></param>
    public void CHANGE_VALUE(bool isReq, byte slot_id, byte type, Message reMsg)
    {
        if (isReq)
        {
            // The request carries the slot id and the type as one byte each. The matching reply
            // comes back through this same method with isReq false.
            Message msg = new Message(1601);
            msg.PutByte(slot_id);
            msg.PutByte(type);
            msg.Send();
            msg = null;

            MessageHandler.EnableSendingStatus(11601);
        }
        else
        {
            int iCode = reMsg.GetShort();

            switch (iCode)
            {
                case 0://请求成功
                    byte id = reMsg.GetByte();
                    short level = reMsg.GetShort();
                    soul_value = reMsg.GetInt();
                    string effect_desc = reMsg.GetString();

                    // The reply names the slot again. slotDic must already hold that id from Init,
                    // because the dictionary indexer throws on a missing key and slotDic is null
                    // before any successful Init.
                    slotDic[id].level = level;
                    slotDic[id].effect_desc = effect_desc;

                    // The new effect text is mirrored into skillEffectDesc so the per-skill map
                    // and the slot stay in agreement. An empty slot has no skill entry to update.
                    if (slotDic[id].skill_id != -1)
                    {
                        skillEffectDesc[slotDic[id].skill_id] = slotDic[id].effect_desc;
                    }
                    break;

                case -1://请求失败
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "武魂点分配，请求失败！（错误码：-1）", Color.red, false));
                    break;

                case -2://服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "武魂点分配，服务器错误！（错误码：-2）", Color.red, false));
                    break;

                case -3://武魂点不足
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "武魂点不足，无法注入！", Color.red, false));
                    break;

                case -4://技能槽已满
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "该技能槽已注满武魂点，无法继续强化！", Color.red, false));
                    break;

                case -5://技能槽为0
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "该技能槽中已无武魂点可提取！", Color.red, false));
                    break;

                case -6://技能槽未解锁
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "该技能槽未解锁！", Color.red, false));
                    break;
            }
        }
    }

    /// <summary>
    /// 装配技能至技能槽
    /// </summary>
    /// <param name="skill_id"></param>
    /// <param name="slot_id"></param>
    /// <param name="reMsg"></param>
    public void DRAG_SKILL(bool isReq, int skill_id, byte slot_id, Message reMsg = null)
    {
        if (isReq)
        {
            Message msg = new Message(1602);
            msg.PutInt(skill_id);
            msg.PutByte(slot_id);
            msg.Send();
            msg = null;

            MessageHandler.EnableSendingStatus(11602);
        }
        else
        {
            int iCode = reMsg.GetShort();

            switch (iCode)
            {
                case 0://请求成功
                    byte id = reMsg.GetByte();
                    int new_skill_id = reMsg.GetInt();
                    int old_skill_id = reMsg.GetInt();
                    // old_id names a second slot to empty after the move, or -1 when there is
                    // none.
                    int old_id = reMsg.GetInt();
                    string effect_desc = reMsg.GetString();

                    MySlot slot = slotDic[id];

                    //清除原表内容
                    if (slot.skill_id != -1)
                    {
                        // The skill that was in the target slot loses its effect text before the
                        // slot takes the new skill, so it stops showing an effect.
                        skillEffectDesc[slot.skill_id] = string.Empty;
                    }

                    slot.skill_id = new_skill_id;
                    slot.effect_desc = effect_desc;

                    //赋新值
                    if (slot.skill_id != -1)
                    {
                        skillEffectDesc[slot.skill_id] = effect_desc;
                    }

                    //清除原技能
                    if (old_id != -1)
                    {
                        // The check keeps the text just written from being blanked when the new
                        // skill is the one leaving old_id. For example, moving skill 7 from slot 2
                        // to slot 1 writes 7's text for slot 1. slotDic[2].skill_id is also 7, so
                        // the blanking is skipped, and slot 2 is then set to -1 with empty text.
                        if (slotDic[old_id].skill_id != new_skill_id)
                        {
                            skillEffectDesc[slotDic[old_id].skill_id] = string.Empty;
                        }

                        slotDic[old_id].skill_id = -1;
                        slotDic[old_id].effect_desc = string.Empty;
                    }

                    //刷新界面
                    IGUI gui = Control.guiManager.FindGUI(GUIDef.GUI_HeroSoulGUI);

                    // The window is refreshed only if it is open. The updated target slot is
                    // selected so the change shows.
                    if (gui != null)
                    {
                        ((HeroSoulGUI)gui).SelectSkill(slot);
                    }
                    break;

                case -1://请求失败
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "设置技能进技能槽，请求失败！（错误码：-1）", Color.red, false));
                    break;

                case -2://服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "设置技能进技能槽，服务器错误！（错误码：-2）", Color.red, false));
                    break;

                case -3://该技能无法放入技能槽
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "该技能无法放入此技能槽！", Color.red, false));
                    break;

                case -4://技能已放入其他技能槽
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "该技能已放入其他技能槽！", Color.red, false));
                    break;

                case -5://技能槽未解锁
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "该技能槽未解锁！", Color.red, false));
                    break;
            }
        }
    }

    /// <summary>
    /// 吞噬装备
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="suit_id">套装ID</param>
    /// <param name="equip_index">装备</param>
    /// <param name="reMsg"></param>
    public void SWALLOW(bool isReq, int suit_id, byte equip_index, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message(1603);
            msg.PutInt(suit_id);
            msg.PutByte(equip_index);
            msg.Send();
            msg = null;

            MessageHandler.EnableSendingStatus(11603);
        }
        else
        {
            int iCode = reMsg.GetShort();

            switch (iCode)
            {
                case 0://请求成功
                    // The reply carries the suit id and the index of the swallowed piece inside
                    // that suit's equip list. The index must be in range for that suit.
                    int id = reMsg.GetInt();
                    byte index = reMsg.GetByte();
                    bool find = false;

                    // The suit is looked up in the attack list first, and in the defence list only
                    // when there is no match. An id found in neither list changes nothing, but the
                    // success tip, the sound and the recount still run.
                    for (int i = 0; i < suitList_gongji.Count; i++)
                    {
                        if (suitList_gongji[i].id == id)
                        {
                            suitList_gongji[i].all_activated_count++;
                            suitList_gongji[i].equip[index].activated = 1;
                            find = true;
                            break;
                        }
                    }

                    if (!find)
                    {
                        for (int i = 0; i < suitList_fangyu.Count; i++)
                        {
                            if (suitList_fangyu[i].id == id)
                            {
                                suitList_fangyu[i].all_activated_count++;
                                suitList_fangyu[i].equip[index].activated = 1;
                                break;
                            }
                        }
                    }

                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "吞噬成功", false));

                    Control.audioManager.PlaySound("yx_ui_tsfabaosp", 0f, 0f);

                    //检查装备吞噬数量
                    CheckSwallowNumber();
                    break;

                case -1://请求失败
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "武魂吞噬装备，请求失败（错误码：-1）", Color.red, false));
                    break;

                case -2://服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "武魂吞噬装备，服务器错误（错误码：-2）", Color.red, false));
                    break;

                case -3://装备不存在
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "该装备不存在，吞噬失败！", Color.red, false));
                    break;

                case -4://已吞噬过
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "已吞噬过该装备，不能重复吞噬！", Color.red, false));
                    break;

                case -5://角色等级不足
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "角色等级不足，无法吞噬该装备！", Color.red, false));
                    break;
            }
        }
    }

    /// <summary>
    /// 激活套装
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="suit_id">套装ID</param>
    /// <param name="reMsg"></param>
    public void ACTIVATE(bool isReq, int suit_id, Message reMsg)
    {
        if (isReq)
        {
            Message msg = new Message(1604);
            msg.PutInt(suit_id);
            msg.Send();
            msg = null;

            MessageHandler.EnableSendingStatus(11604);
        }
        else
        {
            int iCode = reMsg.GetShort();

            switch (iCode)
            {
                case 0://请求成功
                    int id = reMsg.GetInt();

                    // A successful activation reply carries the same seven stat values as the Init
                    // reply, in the same order, and they replace the cached ones.
                    soul_value = reMsg.GetInt();
                    gongji_level = reMsg.GetInt();
                    fangyu_level = reMsg.GetInt();
                    gongji = reMsg.GetInt();
                    next_gongji = reMsg.GetInt();
                    fangyu = reMsg.GetInt();
                    next_fangyu = reMsg.GetInt();

                    bool find = false;

                    for (int i = 0; i < suitList_gongji.Count; i++)
                    {
                        if (suitList_gongji[i].id == id)
                        {
                            suitList_gongji[i].activated = 1;
                            find = true;
                            break;
                        }
                    }

                    if (!find)
                    {
                        for (int i = 0; i < suitList_fangyu.Count; i++)
                        {
                            if (suitList_fangyu[i].id == id)
                            {
                                suitList_fangyu[i].activated = 1;
                                break;
                            }
                        }
                    }

                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "激活成功", false));

                    //判断武魂槽的解锁状态
                    int level = gongji_level + fangyu_level;

                    // The loop walks a copied list of the keys rather than slotDic.Keys itself.
                    List<int> keys = new List<int>(slotDic.Keys);

                    for (int i = 0; i < keys.Count; i++)
                    {
                        MySlot mySlot = slotDic[keys[i]];

                        // Slots already unlocked are skipped, so each newly unlocked slot shows
                        // exactly one tip.
                        if (mySlot.unlock_level <= level && mySlot.slotLock != 1)
                        {
                            mySlot.slotLock = 1;

                            //显示文字
                            Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "解锁了新的武魂槽", false));
                        }
                    }

                    Control.audioManager.PlaySound("yx_ui_chenggonghc", 0f, 0f);
                    break;

                case -1://请求失败
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "武魂激活，请求失败（错误码：-1）", Color.red, false));
                    break;

                case -2://服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "武魂激活，服务器错误（错误码：-2）", Color.red, false));
                    break;

                case -3://套装已激活
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "该套装已被激活（错误码：-3）", Color.red, false));
                    break;

                case -4://套装未集齐
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "该套装未集齐，无法激活！", Color.red, false));
                    break;

                case -5://角色等级不足
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "角色等级不足，无法激活！", Color.red, false));
                    break;

                case -6://金币不足
                    Control.guiManager.OpenGUI(new TipsInfoGUI(1.0f, "金币不足，无法激活！", Color.red, false));
                    break;
            }
        }
    }

    /// <summary>
    /// 检查玩家背包中是否还有可以吞噬的装备
    /// </summary>
    public void CheckSwallow(int i, MySuits mySuits)
    {
        // Walks equip starting from index i and looks for the first piece that is unswallowed and
        // held in the package. The held count is the equip_count stored by the last
        // Update*EquipCount call, so counts must be refreshed before this is used. Each skipped
        // piece adds one recursion level, and the walk returns silently once i passes the end.
        if (i >= mySuits.equip_count.Count)
        {
            return;
        }

        // The walk stops at the first qualifying piece. If the package has no Props for that
        // piece's id, no question appears and the later pieces are not checked.
        if (mySuits.equip[i].activated == 0 && mySuits.equip_count[i] > 0)
        {
            Props p = Control.packageManager.GetPropsByID(mySuits.equip[i].id);

            if (p != null)
            {
                //装备名称加色
                string propsName = ViewBlock.ColorText(p.strName, CommonText.textColors[p.iQuality]);

                // The question object receives the suit and the index i of the offered piece.
                Control.guiManager.OpenGUI(new QuestionGUI(string.Format("你的背包中有一件[{0}]\n是否进行吞噬？", propsName), new HeroSoulSwallowQuestion(mySuits, i), "吞噬", "下一件", false, -1.0f, true));
            }
        }
        else
        {
            i++;
            CheckSwallow(i, mySuits);//递归调用
        }
    }

    /// <summary>
    /// 更新防御力方面的武魂装备数量
    /// </summary>
    public void UpdateFangyuEquipCount()
    {
        // The counter is zeroed before the null check, so before Init, or after Reset, the defence
        // side adds 0 to the badge.
        fangyu_swallow_num = 0;

        if (suitList_fangyu == null)
        {
            return;
        }

        for (int i = 0; i < suitList_fangyu.Count; i++)
        {
            for (int j = 0; j < suitList_fangyu[i].equip.Count; j++)
            {
                if (suitList_fangyu[i].equip[j].activated == 0)
                {
                    // Only unswallowed pieces are queried, so a swallowed piece keeps whatever
                    // equip_count it had. The counter counts pieces held, not items: two
                    // unswallowed pieces held 3 times and 0 times give fangyu_swallow_num = 1.
                    int count = Control.packageManager.GetPropsNumByID(suitList_fangyu[i].equip[j].id, 1);

                    suitList_fangyu[i].equip_count[j] = count;

                    if (count > 0)
                    {
                        fangyu_swallow_num++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 更新攻击力方面的武魂装备数量
    /// </summary>
    public void UpdateGongjiEquipCount()
    {
        // Works the same way as the defence version, over the attack suit list.
        gongji_swallow_num = 0;

        if (suitList_gongji == null)
        {
            return;
        }

        for (int i = 0; i < suitList_gongji.Count; i++)
        {
            for (int j = 0; j < suitList_gongji[i].equip.Count; j++)
            {
                if (suitList_gongji[i].equip[j].activated == 0)
                {
                    int count = Control.packageManager.GetPropsNumByID(suitList_gongji[i].equip[j].id, 1);

                    suitList_gongji[i].equip_count[j] = count;

                    if (count > 0)
                    {
                        gongji_swallow_num++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 重新检查吞噬装备小红叉
    /// </summary>
    public void CheckSwallowNumber()
    {
        UpdateFangyuEquipCount();

        UpdateGongjiEquipCount();

        // The badge shows the sum of both counters. For example, 1 defence piece and 2 attack
        // pieces give 3.
        Control.fightGUI.SetNotifyNum(BtnFunc.jineng, 1, fangyu_swallow_num + gongji_swallow_num);
    }

    #endregion Method
}

/// <summary>
/// 本地缓存的技能槽
/// </summary>
public class MySlot
{
    /// <summary>
    /// 技能槽ID
    /// </summary>
    public byte id;
    /// <summary>
    /// 解锁等级
    /// </summary>
    public short unlock_level;
    /// <summary>
    /// 技能槽状态    0未解锁1已解锁
    /// </summary>
    public byte slotLock = 0;
    /// <summary>
    /// 技能槽对应的技能ID
    /// </summary>
    public int skill_id;
    /// <summary>
    /// 技能槽等级
    /// </summary>
    public short level;
    /// <summary>
    /// 技能槽能注入的最大武魂点
    /// </summary>
    public short max_level;
    /// <summary>
    /// 技能槽描述
    /// </summary>
    public string desc;
    /// <summary>
    /// 技能槽描述上的技能等级
    /// </summary>
    public string effect_desc;
}

/// <summary>
/// 本地缓存的武魂套装
/// </summary>
public class MySuits
{
    /// <summary>
    /// 装备类型   1攻击力方面的装备  2防御力方面的装备
    /// </summary>
    public byte type;
    /// <summary>
    /// 套装ID
    /// </summary>
    public int id;
    /// <summary>
    /// 套装名称
    /// </summary>
    public string name;
    /// <summary>
    /// 洗练等级  替换成激活等级后将此变量替换为激活等级
    /// </summary>
    public short raise_level;
    /// <summary>
    /// 是否激活  0未激活  1已激活
    /// </summary>
    public byte activated = 0;
    /// <summary>
    /// 角色等级  激活此套装对角色等级的需求
    /// </summary>
    public short role_level;
    /// <summary>
    /// 激活所需金币数
    /// </summary>
    public int cost;
    /// <summary>
    /// 套装的各装备信息
    /// </summary>
    public List<MyEquip> equip;
    /// <summary>
    /// 套装的各装备对应背包内装备数量  武魂系统界面显示装备数量的红叉用的  该List下标与equip的下标是一一对应的关系
    /// </summary>
    public List<int> equip_count;
    /// <summary>
    /// 是否已尝试过吞噬该套装中的某个装备   用这个判断的目的是：角色进入游戏后只对已全集齐但还未激活的套装弹吞噬窗口一次
    /// </summary>
    public bool hasEquipActive = false;
    /// <summary>
    /// 激活的装备数量   只在前端运算套装是否全集齐时使用该变量
    /// </summary>
    public int all_activated_count = 0;
}

/// <summary>
/// 本地缓存的武魂装备
/// </summary>
public class MyEquip
{
    /// <summary>
    /// 装备ID
    /// </summary>
    public int id;
    /// <summary>
    /// 装备的图标
    /// </summary>
    public string icon;
    /// <summary>
    /// 装备的图标的Texture2D  图标文字做显示之用
    /// </summary>
    public Texture2D iconTex;
    /// <summary>
    /// 是否已吞噬（即激活）   0未吞噬  1已吞噬
    /// </summary>
    public byte activated = 0;
}

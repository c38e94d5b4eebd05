/*
 * Holds the player's title state in static fields and handles its server exchanges. Each exchange
 * method takes isReq to choose between sending a request and parsing the reply in msg. The Init
 * reply rebuilds the groups, the title list with its per-group index, the active title and the
 * title slots, whose positions point at objects in honors, and then loads the slot icons.
 * ActiveHonor switches the active title and UseProp unlocks a title, while SaveToShow sends a slot
 * layout, keeps it in last_equiped and, on success, rebuilds honor_slots from it and writes joined
 * names and icons to the local player unit. ClearPlayer calls Free on the same titles whose icons
 * ApplyPlayer requested, using the same icon_file test.
 */
using System;
using System.Collections.Generic;
using ComponentEngine;

public class HonorManager
{
    public static List<HonorGroup> groups = new List<HonorGroup>();                                 /** 称号分组列表     */
    public static Dictionary<byte, List<Honor>> group_honors = new Dictionary<byte, List<Honor>>(); /** 称号分组字典     */
    public static List<Honor> honors = new List<Honor>();                                           /** 称号列表         */
    public static List<HonorSlot> honor_slots = new List<HonorSlot>();                              /** 称号槽列表       */
    public static int activated_honor_id = -1;                                                      /** 当前激活的称号ID */
    public static Honor activated_honor = null;                                                     /** 当前激活的称号   */
    /// <summary>
    /// Holds the array reference passed to SaveToShow, not a copy, and the success branch of the
    /// reply reads it back.
    /// </summary>
    public static HonorSlot[] last_equiped = null;                                                  /** 最后保存的栏位表 */
    public static void Reset()
    {
        // Slot icons are released through ClearPlayer before the lists are emptied. groups is
        // refilled only by the next Init reply.
        ClearPlayer();
        honor_slots.Clear();
        honors.Clear();
        group_honors.Clear();
    }

    public static void Init(bool isReq, Message msg)
    {
        if (isReq)
        {
            msg = new Message(2800);
            msg.Send();
        }
        else
        {
            short code = msg.GetShort();

            switch (code)
            {
                // Code 0 leaves the switch and the body is parsed. Codes -1 and -2 show a tip and
                // return without touching the cached lists.
                case 0:

                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "初始化称号失败(错误码:-1)", UnityEngine.Color.red, false));
                    return;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "初始化称号失败,服务器错误(错误码:-2)", UnityEngine.Color.red, false));
                    return;
            }

            short cnt;

            #region 读入称号组
            // The reads that follow must stay in the message's order: groups, titles, active title
            // id, then slots.
            groups.Clear();
            cnt = msg.GetShort();
            for (short i = 0; i < cnt; i++)
            {
                HonorGroup honor_group = new HonorGroup();

                honor_group.id = msg.GetByte();
                honor_group.name = msg.GetString();

                groups.Add(honor_group);
            }
            #endregion

            #region 读入称号列表
            honors.Clear();
            group_honors.Clear();
            cnt = msg.GetShort();
            for (short i = 0; i < cnt; i++)
            {
                Honor honor = new Honor();

                honor.id = msg.GetInt();
                honor.locked = msg.GetByte() == 1;
                honor.name = msg.GetString();
                honor.icon_file = msg.GetString();
                honor.group_id = msg.GetByte();
                honor.type = (EHonorType)msg.GetByte();
                honor.left_time = msg.GetInt();
                honor.desc = msg.GetString();

                honor.attris = new List<Attri>();
                short attri_num = msg.GetShort();
                for (short k = 0; k < attri_num; k++)
                {
                    Attri attri = new Attri();
                    attri.type = msg.GetByte();
                    attri.value = msg.GetInt();
                    honor.attris.Add(attri);
                }

                honor.effects = new List<string>();
                short effect_num = msg.GetShort();
                for (short k = 0; k < effect_num; k++)
                {
                    honor.effects.Add(msg.GetString());
                }

                honor.adron = msg.GetString();

                // Unlocked titles with a limited time record the Unity time, in whole seconds
                // since startup, at which the received left_time started to apply. A left_time of
                // -1 marks a title with no countdown.
                if (!honor.locked && honor.left_time != -1)
                {
                    honor.start_time = (int)UnityEngine.Time.time;
                }

                // group_honors keeps each group's titles in reply order. It is not affected by the
                // later sort of honors.
                if (!group_honors.ContainsKey(honor.group_id))
                {
                    group_honors.Add(honor.group_id, new List<Honor>());
                }
                group_honors[honor.group_id].Add(honor);

                honors.Add(honor);
            }
            #endregion
            activated_honor_id = msg.GetInt();
            // List.Find returns null when no title matches, for example when the id is -1, and
            // activated_honor is then null.
            activated_honor = honors.Find(item => item.id == activated_honor_id);
            // Unlocked titles (locked false) sort before locked ones. List.Sort is not stable, so
            // titles within each half may lose their reply order.
            honors.Sort(delegate(Honor m1, Honor m2)
            {
                return m1.locked.CompareTo(m2.locked);
            });
            #region 读入称号槽
            honor_slots.Clear();
            // The GUI's list receives new HonorSlot objects built from each slot, rather than the
            // same objects held in honor_slots.
            HonorShowGUI.honor_slots.Clear();
            cnt = msg.GetShort();
            for (short i = 0; i < cnt; i++)
            {
                HonorSlot slot = new HonorSlot();

                slot.slot_id = msg.GetByte();
                int honor0 = msg.GetInt();
                int honor1 = msg.GetInt();
                // An id of -1, or any id missing from honors, makes Find return null. A null
                // position is how an empty half of a slot is represented throughout this class.
                slot.honors[0] = honors.Find(item => item.id == honor0);
                slot.honors[1] = honors.Find(item => item.id == honor1);

                honor_slots.Add(slot);

                HonorShowGUI.honor_slots.Add(new HonorSlot(slot));
            }
            #endregion

            ApplyPlayer();
        }
    }

    /// <summary>
    /// 佩戴称号
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="honor_id"></param>
    /// <param name="msg"></param>
    public static void ActiveHonor(bool isReq, int honor_id, byte op, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(2801);
            msg.PutInt(honor_id);
            msg.PutByte(op);
            msg.Send();

            MessageHandler.EnableSendingStatus(12801);
        }
        else
        {
            short code = msg.GetShort();

            switch (code)
            {
                case 0:

                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "佩戴失败(错误码:-1)", UnityEngine.Color.red, false));
                    return;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "佩戴失败,服务器错误(错误码:-2)", UnityEngine.Color.red, false));
                    return;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "佩戴失败,尚未获取该称号", UnityEngine.Color.red, false));
                    return;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "佩戴失败,称号已过期", UnityEngine.Color.red, false));
                    return;
            }

            honor_id = msg.GetInt();
            op = msg.GetByte();
            
            int left_time = msg.GetInt();

            // An op of 0 removes the active title. Any other value activates the title id echoed
            // in the reply, and the id is not taken from the request.
            if (op == 0)
            {
                activated_honor_id = -1;
                activated_honor = null;
            }
            else
            {
                activated_honor_id = honor_id;
                activated_honor = honors.Find(item => item.id == activated_honor_id);
            }
        }
    }

    public static void SaveToShow(bool isReq, HonorSlot[] slots, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(2802);
            // Layout: a short slot count, then for each slot a byte id and two ints. An empty
            // position is sent as -1, which matches how Init reads slots.
            msg.PutShort((short)slots.Length);
            for (int i = 0; i < slots.Length; i++)
            {
                msg.PutByte(slots[i].slot_id);
                if (slots[i].honors[0] != null)
                {
                    msg.PutInt(slots[i].honors[0].id);
                }
                else
                {
                    msg.PutInt(-1);
                }
                if (slots[i].honors[1] != null)
                {
                    msg.PutInt(slots[i].honors[1].id);
                }
                else
                {
                    msg.PutInt(-1);
                }
            }
            // The layout is stored before sending so that the success reply can rebuild
            // honor_slots from it.
            last_equiped = slots;
            msg.Send();

            MessageHandler.EnableSendingStatus(12802);
        }
        else
        {
            short code = msg.GetShort();

            switch (code)
            {
                case 0:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "保存成功", false));
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "保存失败(错误码:-1)", UnityEngine.Color.red, false));
                    return;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "保存失败,服务器错误(错误码:-2)", UnityEngine.Color.red, false));
                    return;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "保存失败,含有无效的称号", UnityEngine.Color.red, false));
                    return;
            }
            // ClearPlayer frees the icons of the old layout and empties honor_slots. Each saved
            // slot is then added as a new HonorSlot built from the stored entry.
            ClearPlayer();
            for (int i = 0; i < last_equiped.Length; i++)
            {
                honor_slots.Add(new HonorSlot(last_equiped[i]));
            }
            DomeUnitCore unit = DomeSceneCore.Instance.LocalPlayerUnit;
            List<string> titles = new List<string>();
            List<string> icons = new List<string>();
            // The slots are sorted by slot_id so the title arrays follow slot order. Slots with
            // both positions empty are skipped, so the arrays can be shorter than the slot count.
            honor_slots.Sort(Comparison);
            for (int i = 0; i < honor_slots.Count; i++)
            {
                if (honor_slots[i].honors[0] == null && honor_slots[i].honors[1] == null)
                {
                    continue;
                }
                string title = string.Empty;
                string icon = string.Empty;
                // The two positions are joined with "|". Names A and B with icons a and b give
                // "A|B" and "a|b". If only the second position is filled, the results are "|B" and
                // "|b", and a first title without an icon file gives the icon string "|b".
                if (honor_slots[i].honors[0] != null)
                {
                    if (honor_slots[i].honors[0].icon_file != null)
                    {
                        icon = honor_slots[i].honors[0].icon_file;
                    }
                    title = honor_slots[i].honors[0].name;
                }
                if (honor_slots[i].honors[1] != null)
                {
                    if (honor_slots[i].honors[1].icon_file != null)
                    {
                        icon += "|" + honor_slots[i].honors[1].icon_file;
                    }
                    title += "|" + honor_slots[i].honors[1].name;
                }
                icons.Add(icon);
                titles.Add(title);
            }
            unit.strTitleName = titles.ToArray();
            unit.strTitleIcon = icons.ToArray();
            // The arrays are assigned first, and ModifyComponent is called after them so it sees
            // the new values.
            unit.ModifyComponent();
            icons.Clear(); titles.Clear();
        }
    }

    private static void ApplyPlayer()
    {
        honor_slots.Sort(Comparison);
        for (int i = 0; i < honor_slots.Count; i++)
        {
            // An icon is requested only when the title exists and its icon_file has more than one
            // character. ClearPlayer uses the same test when deciding which titles to Free.
            if (honor_slots[i].honors[0] != null && honor_slots[i].honors[0].icon_file != null && honor_slots[i].honors[0].icon_file.Length > 1)
            {
                Resource.GetIcon(honor_slots[i].honors[0].icon_file, 0, 0, false, false);
            }
            if (honor_slots[i].honors[1] != null && honor_slots[i].honors[1].icon_file != null && honor_slots[i].honors[1].icon_file.Length > 1)
            {
                Resource.GetIcon(honor_slots[i].honors[1].icon_file, 0, 0, false, false);
            }
        }
    }

    public static  int Comparison(HonorSlot slot1, HonorSlot slot2)
    {
        // Orders slots by ascending slot_id. Both ApplyPlayer and SaveToShow sort with it.
        return slot1.slot_id.CompareTo(slot2.slot_id); 
    }

    public static void UseProp(bool isReq, long prop_guid, Message msg)
    {
        if (isReq)
        {
            msg = new Message(2803);
            msg.PutLong(prop_guid);
            msg.Send();
        }
        else
        {
            short code = msg.GetShort();
            switch (code)
            {
                case 0:

                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "使用失败(错误码:-1)", UnityEngine.Color.red, false));
                    return;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "使用失败,服务器错误(错误码:-2)", UnityEngine.Color.red, false));
                    return;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "使用失败,道具不存在", UnityEngine.Color.red, false));
                    return;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "使用失败,称号不存在", UnityEngine.Color.red, false));
                    return;
                case -5:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "使用失败,已获得该称号", UnityEngine.Color.red, false));
                    return;
            }
            int honor_id = msg.GetInt();
            string icon_file = msg.GetString();
            int left_time = msg.GetInt();
            // If the reply names a title that Init did not load, only a warning is logged and
            // nothing changes.
            Honor honor = honors.Find(item => item.id == honor_id);
            if (honor == null)
            {
                Debuger.LogWarning("未找到称号ID:" + honor_id);
                return;
            }
            honor.left_time = left_time;
            honor.locked = false;
            // Sets left_time from the reply, unlocks the title and restarts its timing from the
            // current Unity time, as Init does for unlocked timed titles.
            honor.start_time = (int)UnityEngine.Time.time;
            Control.guiManager.OpenGUI(new TipsInfoGUI(3f, "恭喜您获得称号:" + honor.name, UnityEngine.Color.green, false));
        }
    }

    private static void ClearPlayer()
    {
        for (int i = 0; i < honor_slots.Count; i++)
        {
            if (honor_slots[i].honors[0] != null && honor_slots[i].honors[0].icon_file != null && 
                honor_slots[i].honors[0].icon_file.Length > 1)
            {
                // Free is called on the same titles for which ApplyPlayer called Resource.GetIcon,
                // selected by the identical null and length test.
                honor_slots[i].honors[0].Free();
            }
            if (honor_slots[i].honors[1] != null && honor_slots[i].honors[1].icon_file != null && 
                honor_slots[i].honors[1].icon_file.Length > 1)
            {
                honor_slots[i].honors[1].Free();
            }
        }
        honor_slots.Clear();
    }

    public static void ApplyToPlayer(int player_id, byte[] honor_type, string[] honor_contents)
    {

    }

    public static void PlayerToClear(int player_id, byte[] honor_type, string[] honor_contents)
    {

    }
}

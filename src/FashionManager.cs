/*
 * Keeps the client's copy of the player's worn outfit slots and owned outfits, builds it from
 * server messages and keeps it in step with later replies. InitFashionDress fills the static
 * fashionDress array with one FashionDress per worn slot. HandleGetFashionInfo then attaches
 * strengthen data and the owned Fashions list to the slot with the same iPosition, so it relies on
 * InitFashionDress having run first. Each Handle* method has a request half that writes and sends
 * a Message and a reply half that reads fields in a fixed order, updates the matching slot, the
 * character model or an open FashionStrengthenGUI, and then reruns CalculateTotalAttr,
 * CheckWhichFashionCanDevelop or both. Reset copies the slots back to the current role entry and
 * clears all cached state.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State lives mostly in statics (fashionDress, iCanDevelopCount), so every instance of this class
/// reads and writes the same slots. The instance fields only hold parse scratch data and the last
/// computed score.
/// </summary>
public class FashionManager
{
    /// <summary>
    /// One entry per worn slot, sized by the count read in InitFashionDress. It is null before that
    /// and after Reset, and the reply handlers that loop over it with foreach need it to be set
    /// before their replies arrive.
    /// </summary>
    public static FashionDress[] fashionDress;
    /// <summary>
    /// Scratch list used while parsing HandleGetFashionInfo. Each block's list is handed to its
    /// slot, so afterwards this points at the last block's list, or is null if that block had no
    /// owned outfits.
    /// </summary>
    private List<Fashions> fashions;

    /// <summary>
    /// Rebuilt from zero on every CalculateFashionScore call and then copied to
    /// PlayerManager.player.iFashionDressScore.
    /// </summary>
    private int iFashionScore = 0;

    /// <summary>
    /// Count of combine and strengthen chances over all slots; one slot can add up to 2.
    /// CheckWhichFashionCanDevelop recomputes it and pushes it to the fight GUI notify number.
    /// </summary>
    public static int iCanDevelopCount = 0;

    /// <summary>
    /// Values match the iPosition byte read off the wire; HandleChangeFashion casts iPosition to
    /// this enum to pick which default model to restore when an outfit is taken off.
    /// </summary>
    public enum FashionPositionEnum
    {
        hat = 1,         //帽子
        cloth = 2,       //衣服
        luckyCloud = 3,  //祥云
        weapon = 4,      //武器
        wing = 5,        //翅膀
    }

    /// <summary>
    /// Nothing is set up here; slot state only exists after InitFashionDress has run.
    /// </summary>
    public FashionManager()
    {
    }

    /// <summary>
    /// Scans CanCreateRoleList for the first role whose iProfession equals profession and returns
    /// that role's material name under key pos. It stops at that first match, so later roles with
    /// the same profession are never checked. Returns an empty string when the list is null, no
    /// role matches, or the matching role has no element for pos.
    /// </summary>
    public string GetDefaultFashionModel(int profession,string pos)
    {
        if (PlayerManager.CanCreateRoleList == null)
        {
            return string.Empty;
        }

        foreach (Role r in PlayerManager.CanCreateRoleList)
        {
            if (r.iProfession == profession)
            {
                if (r.elements.ContainsKey(pos))
                {
                    return r.elements[pos].strMaterialName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Write-back comes first: the role entry whose iRoleID equals the current player's id receives
    /// the current fashionDress array and element set, and only after that is the cached state
    /// dropped. Swapping the order would store null in the role entry.
    /// </summary>
    public void Reset()
    {
        if (PlayerManager.AlreadyCreateRoleList != null)
        {
            for (int i = 0; i < PlayerManager.AlreadyCreateRoleList.Count; i++)
            {
                if (PlayerManager.AlreadyCreateRoleList[i].iRoleID == PlayerManager.player.id)
                {
                    // Only the array reference is stored, so the role keeps the same slot objects
                    // even after the static field is set to null below.
                    PlayerManager.AlreadyCreateRoleList[i].fashoinDress = fashionDress;
                    PlayerManager.AlreadyCreateRoleList[i].elements = PlayerManager.player.element;
                }
            }
        }

        if (fashions != null)
            fashions = null;
        if (fashionDress != null)
            fashionDress = null;
        // Both counters go back to zero; the fight GUI notify number is not touched here and keeps
        // its last value until CheckWhichFashionCanDevelop runs again.
        iFashionScore = 0;
        iCanDevelopCount = 0;
    }

    /// <summary>
    /// Reads a short slot count, then for each slot: position byte, dress id int, icon string,
    /// quality byte, model string, a short property count and (type byte, current int, next int)
    /// triples. Message is read sequentially, so this order must match the sender exactly. With a
    /// count of 0 or less the old array is left as it was, but the score is still recomputed.
    /// </summary>
    public void InitFashionDress(Message msg)
    {
        int fashionCount = msg.GetShort();               //身上穿着的时装个数
        if (fashionCount > 0)
        {
            // The whole array is replaced, so slots and owned lists from earlier calls are
            // dropped.
            fashionDress = new FashionDress[fashionCount];
            for (int i = 0; i < fashionCount; i++)
            {
                FashionDress fd = new FashionDress();
                fd.iPosition = msg.GetByte();            //时装部位
                Dress dress = new Dress();               //时装
                dress.id = msg.GetInt();                 //获取时装id
                dress.icon = msg.GetString();            //获取图标
                dress.pinzhi = msg.GetByte();            //获取品质
                dress.modelname = msg.GetString();
                // player.element is passed by ref with each worn model name, so the element set
                // already reflects the worn outfits before any character is built from it.
                CharacterDownloader.ModifyCharacterElement(ref PlayerManager.player.element, dress.modelname, string.Empty);

                int shuXingCount = msg.GetShort();
                Debuger.Log("属性长度： " + shuXingCount);
                Dictionary<int, FashoinProperty> fashoinProperty = new Dictionary<int, FashoinProperty>();
                if (shuXingCount > 0)
                {
                    for (int j = 0; j < shuXingCount; j++)
                    {
                        // Property type is read as a byte in this message; the other replies read
                        // it with GetInt, so a parsing loop copied between handlers must keep its
                        // own width. Dictionary.Add throws if the same type arrives twice in one
                        // slot.
                        int type = msg.GetByte();
                        Debuger.Log("属性类型： " + type);
                        FashoinProperty fp = new FashoinProperty();
                        fp.curentValue = msg.GetInt();
                        fp.nextLevelValue = msg.GetInt();
                        Debuger.Log(string.Format("当前属性值： {0}，下一级属性值： {1}", fp.curentValue, fp.nextLevelValue));

                        fashoinProperty.Add(type, fp);
                    }
                }
                fd.dress = dress;                  //外观
                // The dictionary was created just above, so every slot receives one, which is
                // empty when the property count was 0.
                if (fashoinProperty != null)
                    fd.fashoinProperty = fashoinProperty;  //属性集合

                fashionDress[i] = fd;
            }
        }
        // Only the score is refreshed here; the develop check waits for HandleGetFashionInfo,
        // which supplies the strengthen data and owned lists it reads.
        CalculateTotalAttr();
    }

    /// <summary>
    /// Request sends message 1700 with no payload and marks GetFashionInfo as sending. Reply: a
    /// result short; on 0, a short block count, and for each block a position byte,
    /// level/max/needed-level shorts, a cost-type byte, a cost int and the owned-outfit list. Each
    /// block is merged into the worn slot with the same iPosition. A block whose position has no
    /// worn slot is still read in full but then discarded.
    /// </summary>
    public void HandleGetFashionInfo(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message m = new Message(1700);
            m.Send();
            m = null;
            Debuger.Log("获取所有时装初始化信息");
            MessageHandler.EnableSendingStatus((int)Message.MessageReturnType.GetFashionInfo);
        }
        else
        {
            // A null reply message is ignored here; the other reply handlers read from reMsg
            // without such a check, so they must be given a message.
            if (reMsg == null) { return; }
            int result = reMsg.GetShort();
            Debuger.Log("获取所有时装初始化信息  result =  " + result);
            switch (result)
            {
                case 0:        //成功
                    int count = reMsg.GetShort();          //该部位有拥有时装个数
                    Debuger.LogError("时装数组长度: " + count);
                    // With a count of 0 the GUI refresh is skipped, but
                    // CheckWhichFashionCanDevelop below still runs.
                    if (count > 0)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            // Cleared for every block so that a block with no owned outfits leaves
                            // its slot's list null instead of reusing the previous block's list.
                            fashions = null;

                            int bu_wei = reMsg.GetByte();        //获取部位
                            Debuger.LogError("获取部位bu_wei" + bu_wei);
                            int qiangHua_Dengji = reMsg.GetShort();     //获取强化等级
                            int zuiQiangHua_Dengji = reMsg.GetShort();  //获取最强化等级
                            int xuyao_dengji = reMsg.GetShort();        //获取需求等級
                            int xiaohao_leixing = reMsg.GetByte();      //获取消耗类型
                            int xiaohao_shuliang = reMsg.GetInt();      //获取消耗数量
                            //先把所有时装里的数据解析完，否则消息解析会出问题。
                            int fashionsCount = reMsg.GetShort();       //该部位拥有时装个数
                            Debuger.Log("fashionsCount" + fashionsCount);
                            // Highest f.level among entries whose hecheng_falg is 1 or 2. Example:
                            // levels 3 (flag 1), 5 (flag -1) and 4 (flag 2) give 4. It stays 0
                            // when no entry qualifies, and CheckCanQiangHua treats an activeLevel
                            // of 0 as not strengthenable.
                            int tempLv = 0;
                            if (fashionsCount > 0)
                            {
                                fashions = new List<Fashions>();
                                for (int j = 0; j < fashionsCount; j++)
                                {
                                    Fashions f = new Fashions();
                                    f.id = reMsg.GetInt();                     //获取时装id
                                    f.type = reMsg.GetByte();                  //获取时装类型
                                    f.level = reMsg.GetByte();                 //获取时装激活等级
                                    f.icon = reMsg.GetString();                //获取图标
                                    f.pinzhi = reMsg.GetByte();                //获取品质
                                    f.name = reMsg.GetString();                //获取时装名称
                                    f.model_name = reMsg.GetString();          //获取模型名称
                                    f.shengyu_time = reMsg.GetFloat();         //剩余时间 秒
                                    f.hecheng_falg = reMsg.GetShort();         //是否可合成时装 1 可合成时装 2 已合成时装 -1 不可合成时装
                                    f.juese_dengji = reMsg.GetInt();           //角色等级
                                    f.needshizhuang_name = reMsg.GetString();  //前置时装名称
                                    f.cailiao_id = reMsg.GetInt();             //材料id
                                    f.cailiao_shuliang = reMsg.GetShort();     //消耗的材料数量
                                    f.cailiao_icon = reMsg.GetString();        //材料图标
                                    f.cailiao_pinzhi = reMsg.GetByte();        //材料品质

                                    // The float seconds are truncated for the timer, so 59.9
                                    // becomes 59; entries with 0 or less get no timer. The timer
                                    // is tagged with the slot and id, the same pair
                                    // SetFashionFlagByID takes.
                                    if (f.shengyu_time > 0)
                                    {
                                        f.limitTimeEvent = new FashionDressLimitTimeEvent((int)f.shengyu_time, true);
                                        f.limitTimeEvent.SetFashionGuid(bu_wei, f.id);
                                        Control.eventTimerManager.Add(f.limitTimeEvent);
                                    }
                                    fashions.Add(f);
                                    if (f.hecheng_falg == 1 || f.hecheng_falg == 2)
                                    {
                                        if (f.level > tempLv)
                                        {
                                            tempLv = f.level;
                                        }
                                    }
                                }
                            }
                            //解析完成
                            foreach (FashionDress fd in fashionDress)
                            {
                                Debuger.Log("身着时装的iPosition： " + fd.iPosition);
                                // Only the first slot with this position is updated because of the
                                // break below, so duplicate positions would leave later slots
                                // without this data.
                                if (fd.iPosition == bu_wei)
                                {
                                    fd.dress.qianghua_dengji = qiangHua_Dengji;       //时装强化等级
                                    fd.dress.maxqianghua_dengji = zuiQiangHua_Dengji;        //时装强化最高等级
                                    fd.dress.needjuese_dengji = xuyao_dengji;             //时装强化所需角色等级
                                    fd.dress.xiaohao_type = xiaohao_leixing;              //强化时装消耗类型
                                    fd.dress.xiaohao_shuliang = xiaohao_shuliang;         //强化时装消耗数量
                                    fd.activeLevel = tempLv;
                                    Debuger.Log("--->activeLevel:" + tempLv);
                                    // The slot holds the same list instance as the fashions field
                                    // until the next block resets that field.
                                    fd.fashions = fashions;
                                    break;
                                }
                            }
                        }
                        // The fashion GUI is re-targeted to the equipment GUI's selected index
                        // only when the full-screen GUI has both children open, so it shows the
                        // freshly parsed data.
                        FullScreenGUI fs = (FullScreenGUI)Control.guiManager.FindGUI((int)EnumManager.GUIName.FullScreenGUI);
                        FashionStrengthenGUI fg = fs == null ? null : (FashionStrengthenGUI)fs.GetGUIByID((int)EnumFullScreenChildGUIType.FashionGUI);
                        PlayerEquipGUI pg = fs == null ? null : (PlayerEquipGUI)fs.GetGUIByID((int)EnumFullScreenChildGUIType.PlayerEquipGUI);
                        if (fg != null && pg != null)
                        {
                            fg.SetTargetFashion(pg.iSelectIndex);
                        }
                    }
                    // Runs for every successful reply, including one with a block count of 0.
                    CheckWhichFashionCanDevelop();
                    break;
                // Failure codes -1 and -2 show a 2-second red tip; any result code not listed in
                // this switch is ignored without feedback.
                case -1:      //失败
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "时装初始化失败!(错误码：-1)", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                case -2:      //服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "时装初始化服务器错误!(错误码：-2)", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
            }
        }
    }

    /// <summary>
    /// Request sends message 1701 with the outfit id. Reply 0: id int, slot byte, level byte, then
    /// properties with int types. The matching slot takes the server level and properties, the
    /// owned entry with that id is set to flag 1, and an open fashion GUI is pointed at the slot.
    /// The slot's fashions list is iterated without a null check, so it needs to have been filled
    /// by HandleGetFashionInfo.
    /// </summary>
    public void HandleCompositeFashion(bool isReq, int id, Message reMsg)
    {
        if (isReq)
        {
            Message m = new Message(1701);
            m.PutInt(id);             //合成时装id
            m.Send();
            m = null;

            Debuger.Log("发送合成时装请求");
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("收到合成时装  result =  " + result);
            switch (result)
            {
                case 0:      //成功
                    int returnId = reMsg.GetInt();
                    int buWei = reMsg.GetByte();
                    // The server's level replaces activeLevel directly; it is not recomputed as
                    // the highest owned level the way HandleGetFashionInfo does it.
                    int fashionLevel = reMsg.GetByte();
                    Debuger.LogError(string.Format("收到合成时装buwei:{0},时装等级:{1}", buWei, fashionLevel));
                    Dictionary<int, FashoinProperty> fashoinProperty = new Dictionary<int, FashoinProperty>();
                    int shuXingCount = reMsg.GetShort();
                    if (shuXingCount > 0)
                    {
                        for (int i = 0; i < shuXingCount; i++)
                        {
                            int type = reMsg.GetInt();
                            FashoinProperty fp = new FashoinProperty();
                            fp.curentValue = reMsg.GetInt();
                            fp.nextLevelValue = reMsg.GetInt();

                            fashoinProperty.Add(type, fp);
                        }
                    }
                    foreach (FashionDress fd in fashionDress)
                    {
                        if (fd.iPosition == buWei)
                        {
                            fd.activeLevel = fashionLevel;
                            if (fashoinProperty != null)
                                fd.fashoinProperty = fashoinProperty;
                            foreach (Fashions f in fd.fashions)
                            {
                                if (f.id == returnId)
                                {
                                    // Flag 1 makes CheckCanHeCheng, which needs 0, skip this
                                    // entry, and makes isFashionCanUse return false for it when
                                    // its type is 1.
                                    f.hecheng_falg = 1;
                                    break;
                                }
                            }
                            FullScreenGUI fs = (FullScreenGUI)Control.guiManager.FindGUI((int)EnumManager.GUIName.FullScreenGUI);
                            FashionStrengthenGUI fg = fs == null ? null : (FashionStrengthenGUI)fs.GetGUIByID((int)EnumFullScreenChildGUIType.FashionGUI);
                            // The window may have closed before the combine reply arrived.
                            if (fg != null)
                            {
                                // The GUI target becomes the slot object itself, so later edits
                                // made through fashionDress are visible to that GUI without
                                // copying.
                                fg.targetFashion = fd;
                                fg.RefreshFashionsAttr();
                            }
                            break;
                        }
                    }
                    // Only the score is refreshed; iCanDevelopCount keeps its earlier value until
                    // another handler runs CheckWhichFashionCanDevelop.
                    CalculateTotalAttr();
                    break;
                case -1:      //失败
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "合成时装失败!(错误码：-1)", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                case -2:      //服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "合成时装服务器错误!(错误码：-2)", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                case -3:      //已有
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "已拥有该时装!", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                case -4:      //合成条件未达到
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "合成条件不满足!", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
            }
        }

    }


    /// <summary>
    /// One value pair per property type; only curentValue is read in this file, by
    /// CalculateFashionScore.
    /// </summary>
    public class FashoinProperty
    {
        public int curentValue;
        public int nextLevelValue;
    }

    /// <summary>
    /// Request sends message 1702 with the slot byte. The reply puts the slot byte before the
    /// result short, unlike the other replies, so both are read even on failure and case -3 can use
    /// the slot. On 0 it reads the new level int, properties, cost type byte, next cost int and
    /// needed level short, updates the slot and the GUI copy, and charges the player.
    /// </summary>
    public void HandleStrengthenFashion(bool isReq, byte buwei, Message reMsg)
    {
        if (isReq)
        {
            Message m = new Message(1702);
            m.PutByte(buwei);     // 强化时装部位
            m.Send();
            m = null;

            Debuger.Log("发送强化时装请求");
        }
        else
        {
            int iBuWei = reMsg.GetByte();
            int result = reMsg.GetShort();
            Debuger.Log("收到强化时装  result =  " + result);
            switch (result)
            {
                case 0:      //成功
                    Control.audioManager.PlaySound("yx_ui_chenggonghc", 0, 0);
                    // The level is read with GetInt here but with GetShort in HandleGetFashionInfo
                    // and HandleUseFashion; each width must match its own message.
                    int qiangHua_Dengji = reMsg.GetInt();

                    // Holds the cost stored before this reply, which is the price of the step just
                    // done. Example: stored cost 500, server sends 800 as the next cost, so the
                    // slot shows 800 and the player is charged 500. It stays 0 when no slot
                    // matches or its dress is null, and then nothing is deducted.
                    int tempXiaoHao_shuliang = 0;
                    Dictionary<int, FashoinProperty> fashoinProperty = new Dictionary<int, FashoinProperty>();
                    int shuXingCount = reMsg.GetShort();
                    if (shuXingCount > 0)
                    {
                        for (int i = 0; i < shuXingCount; i++)
                        {
                            int type = reMsg.GetInt();
                            FashoinProperty fp = new FashoinProperty();
                            fp.curentValue = reMsg.GetInt();
                            fp.nextLevelValue = reMsg.GetInt();

                            fashoinProperty.Add(type, fp);
                        }
                    }
                    int xiaohao_leixing = reMsg.GetByte();
                    int xiaohao_shuliang = reMsg.GetInt();

                    int xuyao_dengji = reMsg.GetShort();
                    foreach (FashionDress fd in fashionDress)
                    {
                        if (fd.iPosition == iBuWei)
                        {
                            if (fashoinProperty != null)
                                fd.fashoinProperty = fashoinProperty;
                            // With a null dress the break is not reached, so the loop goes on to
                            // any later slot with the same position.
                            if (fd.dress != null)
                            {
                                fd.dress.qianghua_dengji = qiangHua_Dengji;       //时装强化等级
                                fd.dress.xiaohao_type = xiaohao_leixing;          //强化时装消耗类型
                                tempXiaoHao_shuliang = fd.dress.xiaohao_shuliang;
                                fd.dress.xiaohao_shuliang = xiaohao_shuliang;     //强化时装消耗数量
                                fd.dress.needjuese_dengji = xuyao_dengji;
                                Debuger.Log("--->强化时装成功");
                                Debuger.Log("--->强化xiaohao_shuliang" + xiaohao_shuliang);
                                FullScreenGUI fs = (FullScreenGUI)Control.guiManager.FindGUI((int)EnumManager.GUIName.FullScreenGUI);
                                FashionStrengthenGUI fg = fs == null ? null : (FashionStrengthenGUI)fs.GetGUIByID((int)EnumFullScreenChildGUIType.FashionGUI);
                                if (fg != null)
                                {
                                    // Values are copied field by field into the GUI's target; when
                                    // that target is the slot object itself these assignments
                                    // leave it unchanged.
                                    fg.targetFashion.dress.qianghua_dengji = fd.dress.qianghua_dengji;
                                    if (fd.fashoinProperty != null)
                                        fg.targetFashion.fashoinProperty = fd.fashoinProperty;
                                    fg.targetFashion.dress.xiaohao_type = fd.dress.xiaohao_type;
                                    fg.targetFashion.dress.xiaohao_shuliang = fd.dress.xiaohao_shuliang;
                                    fg.targetFashion.dress.needjuese_dengji = fd.dress.needjuese_dengji;
                                    fg.RefreshFashionsAttr();
                                }
                                break;
                            }
                        }
                    }
                    // Deduction happens before CheckWhichFashionCanDevelop because
                    // CheckCanQiangHua compares the player's balance with the next cost; run
                    // earlier, it would see the balance from before this strengthen.
                    CalculateTotalAttr();
                    PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)xiaohao_leixing, -tempXiaoHao_shuliang, (int)EnumManager.EconomicValueFlowPath.Strengthen);

                    CheckWhichFashionCanDevelop();
                    // The statistics entry records the old cost with fixed labels, whatever cost
                    // type was actually charged.
                    Statistics.UseCoins("时装强化消耗", 1, "金币", tempXiaoHao_shuliang);
                    break;
                case -1:      //失败
                    Control.audioManager.PlaySound("yx_ui_shibai_1", 0, 0);
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "强化时装失败!(错误码：-1)", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                case -2:      //服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "强化时装服务器错误!(错误码：-2)", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                case -3:      //角色等级不足
                    // Uses the needed level stored for the slot from the reply's first byte; with
                    // no break the last matching slot wins, and 0 is shown when none matches.
                    int xuYaoDengJi = 0;
                    foreach (FashionDress fd in fashionDress)
                    {
                        if (fd.iPosition == iBuWei)
                        {
                            xuYaoDengJi = fd.dress.needjuese_dengji;
                        }
                    }
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format("角色需达到{0}级才能继续强化!", xuYaoDengJi), CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                case -4:      //金币不足
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "金币不足!", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                case -5:      //满级
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "已强化至满级!", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
            }
        }
    }

    /// <summary>
    /// Request sends message 1703 with slot and id. Reply 0: slot byte and id int. For the matching
    /// slot the currently worn entry is set back to flag 1; a positive id then puts on that entry
    /// (flag 2, dress fields and model), while 0 or less takes the outfit off and restores the
    /// profession's default look. Score and develop count are not recomputed after a change.
    /// </summary>
    public void HandleChangeFashion(bool isReq, byte buwei, int id, Message reMsg)
    {
        if (isReq)
        {
            Message m = new Message(1703);
            m.PutByte(buwei);          //更换时装部位
            m.PutInt(id);              //更换时装的id    -1 为卸下
            m.Send();
            m = null;
            Debuger.Log("发送更换时装请求");
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("收到更换时装  result =  " + result);
            switch (result)
            {
                case 0:      //成功
                    int returnBuwei = reMsg.GetByte();
                    int returnId = reMsg.GetInt();
                    Debuger.Log("收到更换时装bu_wei =  " + returnBuwei);
                    Debuger.Log("收到更换时装returnid =  " + returnId);
                    foreach (FashionDress fd in fashionDress)
                    {
                        if (fd.iPosition == returnBuwei)
                        {
                            foreach (Fashions f in fd.fashions)
                            {
                                // The old worn entry is found by the dress id before it is
                                // overwritten; entries with flag -1 are left alone. If the same id
                                // is put on again it goes 1 then back to 2.
                                if ((f.id == fd.dress.id) && (f.hecheng_falg != -1))
                                {
                                    f.hecheng_falg = 1;
                                    break;
                                }
                            }
                            if (returnId > 0)
                            {
                                foreach (Fashions f in fd.fashions)
                                {
                                    if (f.id == returnId)
                                    {
                                        f.hecheng_falg = 2;
                                        fd.dress.id = f.id;
                                        fd.dress.icon = f.icon;
                                        Debuger.Log("更换的时装icon =  " + fd.dress.icon);
                                        fd.dress.iconDress = Resource.GetIcon(fd.dress.icon, 1, 1, false, false);
                                        fd.dress.pinzhi = f.pinzhi;
                                        fd.dress.modelname = f.model_name;
                                        Debuger.LogError("新换上的时装模型名称fd.dress.modelname =  " + fd.dress.modelname);

                                        //更新模型
                                        CharacterDownloader.ModifyCharacterElement(ref PlayerManager.player.element, fd.dress.modelname, string.Empty);
                                        // Applies the updated element set to the local player's
                                        // object only, for the category GetElementCategory derives
                                        // from the slot position.
                                        CharacterDownloader.ChangeCharacterElement(
                                            new int[] { SceneManager.sceneCore.LocalPlayerId },
                                            new GameObject[] { PlayerManager.playerGameObject },
                                            PlayerManager.player.element,
                                            CharacterElement.GetElementCategory(fd.iPosition));
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                foreach (Fashions f in fd.fashions)
                                {
                                    if ((f.id == returnId) && (f.hecheng_falg != -1))
                                    {
                                        f.hecheng_falg = 1;
                                    }
                                }
                                // An id of -1 marks the slot as wearing nothing; the Dress object
                                // is kept, so its strengthen fields stay for the GUI.
                                fd.dress.id = -1;
                                Resource.FreeIcon(fd.dress.icon);
                                //更改为初始时装的模型
                                for (int i = 0; i < PlayerManager.CanCreateRoleList.Count; i++)
                                {
                                    if (PlayerManager.CanCreateRoleList[i].iProfession == PlayerManager.player.iProfessionID)
                                    {
                                        // Hat, cloth and weapon restore the role's stored model
                                        // name. Lucky cloud and wing have no default in this code:
                                        // they clear the model name and pass the category as the
                                        // second ModifyCharacterElement argument instead.
                                        switch ((FashionPositionEnum)fd.iPosition)
                                        {
                                            case FashionPositionEnum.hat:
                                                //发型
                                                Debuger.LogError("更换为原始发型");
                                                string hatModel = PlayerManager.CanCreateRoleList[i].strHatModel;
                                                fd.dress.modelname = hatModel;
                                                Debuger.LogError("原始发型: " + hatModel);
                                                //更新模型
                                                CharacterDownloader.ModifyCharacterElement(ref PlayerManager.player.element, fd.dress.modelname, string.Empty);
                                                // The category keys here are literals, while the
                                                // put-on branch gets them from GetElementCategory;
                                                // the two must keep naming the same categories.
                                                CharacterDownloader.ChangeCharacterElement(
                                                    new int[] { SceneManager.sceneCore.LocalPlayerId },
                                                    new GameObject[] { PlayerManager.playerGameObject },
                                                    PlayerManager.player.element, "tb");
                                                break;
                                            case FashionPositionEnum.cloth:
                                                //衣服
                                                string clothesModel = PlayerManager.CanCreateRoleList[i].strClothesModel;
                                                fd.dress.modelname = clothesModel;
                                                Debuger.LogError("原始衣服: " + clothesModel);
                                                //更新模型
                                                CharacterDownloader.ModifyCharacterElement(ref PlayerManager.player.element, fd.dress.modelname, string.Empty);
                                                CharacterDownloader.ChangeCharacterElement(
                                                    new int[] { SceneManager.sceneCore.LocalPlayerId },
                                                    new GameObject[] { PlayerManager.playerGameObject },
                                                    PlayerManager.player.element, "yf");
                                                break;
                                            case FashionPositionEnum.luckyCloud:
                                                //祥云
                                                fd.dress.modelname = string.Empty;
                                                CharacterDownloader.ModifyCharacterElement(ref PlayerManager.player.element, fd.dress.modelname, "xy");
                                                CharacterDownloader.ChangeCharacterElement(
                                                    new int[] { SceneManager.sceneCore.LocalPlayerId },
                                                    new GameObject[] { PlayerManager.playerGameObject },
                                                    PlayerManager.player.element, "xy");
                                                break;
                                            case FashionPositionEnum.weapon:
                                                //武器
                                                string weaponModel = PlayerManager.CanCreateRoleList[i].strWeaponModel;
                                                fd.dress.modelname = weaponModel;
                                                Debuger.LogError("原始武器: " + weaponModel);
                                                //更新模型
                                                CharacterDownloader.ModifyCharacterElement(ref PlayerManager.player.element, fd.dress.modelname, string.Empty);
                                                CharacterDownloader.ChangeCharacterElement(
                                                    new int[] { SceneManager.sceneCore.LocalPlayerId },
                                                    new GameObject[] { PlayerManager.playerGameObject },
                                                    PlayerManager.player.element, "wq");
                                                break;
                                            case FashionPositionEnum.wing:
                                                //翅膀
                                                fd.dress.modelname = string.Empty;
                                                CharacterDownloader.ModifyCharacterElement(ref PlayerManager.player.element, fd.dress.modelname, "cb");
                                                CharacterDownloader.ChangeCharacterElement(
                                                    new int[] { SceneManager.sceneCore.LocalPlayerId },
                                                    new GameObject[] { PlayerManager.playerGameObject },
                                                    PlayerManager.player.element, "cb");
                                                break;
                                            // Any other position changes nothing beyond the id of
                                            // -1 and the freed icon.
                                            default:
                                                break;
                                        }
                                        break;
                                    }
                                }
                            }
                            // After either branch the fashion GUI's worn marker is reset, if that
                            // GUI is open.
                            FullScreenGUI fs = (FullScreenGUI)Control.guiManager.FindGUI((int)EnumManager.GUIName.FullScreenGUI);
                            FashionStrengthenGUI fg = fs == null ? null : (FashionStrengthenGUI)fs.GetGUIByID((int)EnumFullScreenChildGUIType.FashionGUI);
                            if (fg != null)
                                fg.ResetWeartestFashion();
                            break;
                        }
                    }
                    break;
                case -1:      //失败
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "更换时装失败!(错误码：-1)", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                case -2:      //服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "更换时装服务器错误!(错误码：-2)", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                case -3:      //时装不存在
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该时装未拥有!", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                case -4:      //时装已当前穿上
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该时装已穿上!", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
            }
        }
    }

    /// <summary>
    /// Request sends message 1704 with slot and id. Reply 0: slot byte, id int, highest level byte,
    /// then properties with int types. Every slot with that position is handled, since this loop
    /// has no break: the GUI selection goes back to 0, level and properties are replaced, the entry
    /// is removed from the slot and from the GUI list, and if it was worn the slot is emptied. The
    /// character model is not changed here.
    /// </summary>
    public void HandleDeleteFashion(bool isReq, byte buwei, int id, Message reMsg)
    {
        if (isReq)
        {
            Message m = new Message(1704);
            m.PutByte(buwei);           //删除时装部位
            m.PutInt(id);               //删除的时装id
            m.Send();
            m = null;
            Debuger.Log("发送删除时装请求");
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("收到删除时装  result =  " + result);
            switch (result)
            {
                case 0:      //成功
                    int returnBuwei = reMsg.GetByte();
                    int returnId = reMsg.GetInt();
                    int fashionLevel = reMsg.GetByte();
                    Debuger.Log("时装等级(最高的): " + fashionLevel);
                    Dictionary<int, FashoinProperty> fashoinProperty = new Dictionary<int, FashoinProperty>();
                    int shuXingCount = reMsg.GetShort();
                    Debuger.Log("时装属性长度: " + shuXingCount);
                    if (shuXingCount > 0)
                    {
                        for (int i = 0; i < shuXingCount; i++)
                        {
                            int type = reMsg.GetInt();
                            FashoinProperty fp = new FashoinProperty();
                            fp.curentValue = reMsg.GetInt();
                            fp.nextLevelValue = reMsg.GetInt();

                            fashoinProperty.Add(type, fp);
                        }
                    }
                    foreach (FashionDress fd in fashionDress)
                    {
                        if (fd.iPosition == returnBuwei)
                        {
                            FullScreenGUI fg = (FullScreenGUI)Control.guiManager.FindGUI((int)EnumManager.GUIName.FullScreenGUI);
                            FashionStrengthenGUI strengthenGUI = fg == null ? null : (FashionStrengthenGUI)fg.GetGUIByID((int)EnumFullScreenChildGUIType.FashionGUI);
                            if (strengthenGUI != null)
                                strengthenGUI.selectIndex = 0;
                            fd.activeLevel = fashionLevel;
                            if (fashoinProperty != null)
                                fd.fashoinProperty = fashoinProperty;
                            if (fd.fashoinProperty != null && strengthenGUI != null)
                            {
                                strengthenGUI.targetFashion.fashoinProperty = fd.fashoinProperty;
                                strengthenGUI.RefreshFashionsAttr();
                            }
                            if (fd.fashions != null)
                            {
                                // Removing inside a foreach only works because the break follows
                                // at once; without it the next MoveNext would throw
                                // InvalidOperationException.
                                foreach (Fashions fs in fd.fashions)
                                {
                                    if (fs.id == returnId)
                                    {
                                        fd.fashions.Remove(fs);
                                        if (strengthenGUI != null)
                                        {
                                            // If the GUI target's list is the same instance as
                                            // fd.fashions, the entry is already gone and this
                                            // Remove just returns false.
                                            strengthenGUI.targetFashion.fashions.Remove(fs);
                                            strengthenGUI.RefreshFashionList();
                                        }
                                        break;
                                    }
                                }
                            }
                            // A deleted entry that was being worn leaves the slot wearing nothing
                            // (id -1) and frees its icon.
                            if (fd.dress.id == returnId)
                            {
                                fd.dress.id = -1;
                                Resource.FreeIcon(fd.dress.icon);
                            }
                        }
                    }
                    CalculateTotalAttr();
                    break;
                case -1:      //失败
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "删除时装失败!(错误码：-1)", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                case -2:      //服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "删除时装服务器错误!(错误码：-2)", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                // Code -3 means the server refused to delete an outfit whose time has not run out.
                case -3:      //时装未过期,无法删除  
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "未过期，无法删除!", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
            }
        }
    }

    /// <summary>
    /// Request sends message 1705 with a long guid. Reply 0: slot byte, level byte, properties with
    /// int types, then an outfit record read as id, level, type (level comes before type here, the
    /// reverse of HandleGetFashionInfo), icon, quality, name, model and time, followed by the
    /// strengthen shorts, cost-type byte and cost int. The record is merged into the slot's owned
    /// list and becomes the worn dress, the model is rebuilt, and score and develop count are
    /// refreshed.
    /// </summary>
    public void HandleUseFashion(bool isReq, long guid, Message reMsg)
    {
        if (isReq)
        {
            Message m = new Message(1705);
            m.PutLong(guid);        //使用时装的guid, 同个身上的时装可能会有会有多个时效性时装
            m.Send();
            m = null;

            Debuger.Log("发送使用时装请求");
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("收到使用时装  result =  " + result);
            switch (result)
            {
                case 0:      //成功
                    int bu_wei = reMsg.GetByte();
                    Debuger.LogError("获取使用的时装部位  result =  " + bu_wei);
                    int fashionLevel = reMsg.GetByte();
                    Debuger.LogError("--->收到时装等级  result =  " + fashionLevel);
                    Dictionary<int, FashoinProperty> fashoinProperty = new Dictionary<int, FashoinProperty>();
                    int shuXingCount = reMsg.GetShort();
                    if (shuXingCount > 0)
                    {
                        for (int i = 0; i < shuXingCount; i++)
                        {
                            int type = reMsg.GetInt();
                            FashoinProperty fp = new FashoinProperty();
                            fp.curentValue = reMsg.GetInt();
                            fp.nextLevelValue = reMsg.GetInt();

                            fashoinProperty.Add(type, fp);
                        }
                    }
                    Fashions temFashions = new Fashions();
                    temFashions.id = reMsg.GetInt();                  //时装id
                    temFashions.level = reMsg.GetByte();              //时装等级
                    temFashions.type = reMsg.GetByte();               //时装类型
                    temFashions.icon = reMsg.GetString();             //时装icon
                    temFashions.pinzhi = reMsg.GetByte();             //时装品质
                    temFashions.name = reMsg.GetString();             //时装名称
                    temFashions.model_name = reMsg.GetString();       //时装的模型名称
                    temFashions.shengyu_time = reMsg.GetFloat();      //时间
                    int qiangHua_Dengji = reMsg.GetShort();           //时装强化等级
                    int zuiQiangHua_Dengji = reMsg.GetShort();        //时装强化最高等级
                    int xuyao_dengji = reMsg.GetShort();              //时装强化所需角色等级
                    int xiaohao_leixing = reMsg.GetByte();            //强化时装消耗类型
                    int xiaohao_shuliang = reMsg.GetInt();            //强化时装消耗数量
                    // The used outfit counts as owned; an existing entry's flag is only changed
                    // below when it is -1 or 0, so a worn entry keeps 2.
                    temFashions.hecheng_falg = 1;
                    // The new timer is registered here, before it is known whether an existing
                    // entry will keep its own timer.
                    if (temFashions.shengyu_time > 0)
                    {
                        temFashions.limitTimeEvent = new FashionDressLimitTimeEvent((int)temFashions.shengyu_time, true);
                        temFashions.limitTimeEvent.SetFashionGuid(bu_wei, temFashions.id);
                        Control.eventTimerManager.Add(temFashions.limitTimeEvent);
                    }
                    bool isFashionAlreadyHave = false;     //是否已激活
                    foreach (FashionDress fd in fashionDress)
                    {
                        if (fd.iPosition == bu_wei)
                        {
                            if (fd.fashions != null)
                            {
                                foreach (Fashions f in fd.fashions)
                                {
                                    if (f.id == temFashions.id)
                                    {
                                        isFashionAlreadyHave = true;
                                        if (f.hecheng_falg == -1 || f.hecheng_falg == 0) //时效性时装重置 合成时装是否已拥有
                                        {
                                            Debuger.Log("可合成时装或限时时装,更新状态");
                                            f.hecheng_falg = 1;
                                        }
                                        // The type tested comes from the incoming record, not the
                                        // stored entry. For type 0 the stored timer is replaced
                                        // when it is missing or has 0 seconds left. Example:
                                        // stored timer at 0 and incoming 3600 seconds, so the
                                        // entry takes the new event; with 120 seconds left the old
                                        // one is kept.
                                        if (temFashions.type == 0)     //拥有限时效时装,是否过期
                                        {
                                            if (f.limitTimeEvent != null)
                                            {
                                                if (f.limitTimeEvent.GetSurplusTime() == 0)
                                                {
                                                    Debuger.Log("limitTimeEvent限时时装,更新时间");
                                                    f.limitTimeEvent = temFashions.limitTimeEvent;     //更新
                                                }
                                            }
                                            else
                                            {
                                                Debuger.Log("限时时装,更新时间");
                                                f.limitTimeEvent = temFashions.limitTimeEvent;     //更新
                                            }
                                        }
                                        break;
                                    }
                                }
                                // New outfits are appended only when the slot already has a list;
                                // with a null list the record is worn but not stored in any owned
                                // list.
                                if (!isFashionAlreadyHave)
                                {
                                    Debuger.Log("列表中不存在,添加到列表中");
                                    fd.fashions.Add(temFashions);
                                }
                            }
                            // An existing Dress is updated in place, so any GUI holding it sees
                            // the change; otherwise a new Dress with the same fields is attached.
                            if (fd.dress != null)
                            {
                                fd.dress.id = temFashions.id;
                                fd.dress.icon = temFashions.icon;
                                fd.dress.pinzhi = temFashions.pinzhi;
                                fd.dress.modelname = temFashions.model_name;
                                fd.dress.iconDress = Resource.GetIcon(fd.dress.icon, 1, 1, false, false);
                                fd.dress.qianghua_dengji = qiangHua_Dengji;       //时装强化等级
                                fd.dress.maxqianghua_dengji = zuiQiangHua_Dengji;        //时装强化最高等级
                                fd.dress.needjuese_dengji = xuyao_dengji;             //时装强化所需角色等级
                                fd.dress.xiaohao_type = xiaohao_leixing;              //强化时装消耗类型
                                fd.dress.xiaohao_shuliang = xiaohao_shuliang;         //强化时装消耗数量
                            }
                            else
                            {
                                Dress dress = new Dress();
                                dress.id = temFashions.id;
                                dress.icon = temFashions.icon;
                                dress.pinzhi = temFashions.pinzhi;
                                dress.modelname = temFashions.model_name;
                                dress.iconDress = Resource.GetIcon(temFashions.icon, 1, 1, false, false);
                                dress.qianghua_dengji = qiangHua_Dengji;       //时装强化等级
                                dress.maxqianghua_dengji = zuiQiangHua_Dengji;        //时装强化最高等级
                                dress.needjuese_dengji = xuyao_dengji;             //时装强化所需角色等级
                                dress.xiaohao_type = xiaohao_leixing;              //强化时装消耗类型
                                dress.xiaohao_shuliang = xiaohao_shuliang;         //强化时装消耗数量

                                fd.dress = dress;
                            }
                            fd.activeLevel = fashionLevel;             //时装等級

                            // Unlike the other replies, properties are replaced only when the
                            // reply carried at least one, so an empty list keeps the slot's old
                            // values.
                            if (fashoinProperty != null)
                                if (fashoinProperty.Count > 0)
                                    fd.fashoinProperty = fashoinProperty;                //属性集合

                            CharacterDownloader.ModifyCharacterElement(ref PlayerManager.player.element, fd.dress.modelname, string.Empty);
                            // 在装备界面预览使用时装的效果
                            if (PlayerEquipGUI.player != null)
                            {
                                CharacterDownloader.ChangeCharacterElement(
                                    new int[] { -1, SceneManager.sceneCore.LocalPlayerId },
                                    new GameObject[] { PlayerEquipGUI.player, PlayerManager.playerGameObject },
                                    PlayerManager.player.element,
                                    CharacterElement.GetElementCategory(fd.iPosition));
                            }
                            else
                            {
                                CharacterDownloader.ChangeCharacterElement(new int[] { SceneManager.sceneCore.LocalPlayerId },
                                    new GameObject[] { PlayerManager.playerGameObject }, PlayerManager.player.element, CharacterElement.GetElementCategory(fd.iPosition));
                            }
                            FullScreenGUI fs = (FullScreenGUI)Control.guiManager.FindGUI((int)EnumManager.GUIName.FullScreenGUI);
                            if (fs != null)
                            {
                                FashionStrengthenGUI fg = (FashionStrengthenGUI)fs.GetGUIByID((int)EnumFullScreenChildGUIType.FashionGUI);
                                if (fg != null)
                                {
                                    if (fd.fashoinProperty != null)
                                        fg.targetFashion.fashoinProperty = fd.fashoinProperty;
                                    fg.targetFashion.activeLevel = fd.activeLevel;
                                    fg.RefreshFashionList();
                                    fg.RefreshFashionsAttr();
                                }
                            }
                            break;
                        }
                    }
                    // Score first, then develop count, because the new dress changes both the
                    // property sums and the strengthen checks.
                    CalculateTotalAttr(); 
                    CheckWhichFashionCanDevelop();
                    break;
                case -1:      //失败
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "使用时装失败!(错误码：-1)", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                case -2:      //服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "使用时装服务器错误!(错误码：-2)", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                case -3:      //已拥有
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该时装已拥有!", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                case -4:      //已过期
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该时装已过期!", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                case -5:      //激活时装限定职业与角色职业不匹配
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "时装限定职业与角色职业不匹配，激活失败!", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
            }
        }
    }

    /// <summary>
    /// Request sends message 1706 with the guid. Only the result short is read, and success changes
    /// no local state in this method.
    /// </summary>
    public void HandleSplitFashion(bool isReq, long guid, Message reMsg)
    {
        if (isReq)
        {
            Message m = new Message(1706);
            m.PutLong(guid);       //分解的时装guid, 限时时装无法分解 
            m.Send();
            m = null;

            Debuger.Log("发送分解时装请求");
        }
        else
        {
            int result = reMsg.GetShort();
            Debuger.Log("收到分解时装  result =  " + result);
            switch (result)
            {
                case 0:      //成功
                    break;
                case -1:      //失败
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "分解时装失败!(错误码：-1)", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                case -2:      //服务器错误
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "分解时装服务器错误!(错误码：-2)", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
                case -3:      //限时时装
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "限时时装无法分解！", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
                    break;
            }
        }
    }

    //对外的使用时装接口
    public void UseFashion(Props prop)
    {
        // The check matches prop.iPropsId against Fashions.id, while the request sends prop.id as
        // the guid, so the two ids must not be swapped.
        if (isFashionCanUse(prop.iPropsId))
        {
            Control.fashionManager.HandleUseFashion(true, prop.id, null);
        }
        else
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "时装已拥有！", CommonText.textColors[(int)EnumManager.TextColor.TextColorRed], false));
        }
    }

    //对外的分解时装接口
    public void SplitFashion(Props prop)
    {
        // A null prop is ignored; otherwise only a confirm dialog holding the guid opens, and no
        // message is sent from here.
        if (prop == null) { return; }
        FashionBreakQuestion equipDestroyQuestion = new FashionBreakQuestion();
        equipDestroyQuestion.SetGuid(prop.id);
        // prop.iQuality indexes strTextColors to colour the name, so it must be within that
        // array's range.
        QuestionGUI destroyEquipGUI = new QuestionGUI(string.Format("是否分解[<color={0}>{1}</color>]?", CommonText.strTextColors[prop.iQuality], prop.strName), equipDestroyQuestion, false, -1f, true);
        Control.guiManager.OpenGUI(destroyEquipGUI);
    }

    //时装是否可以使用
    public bool isFashionCanUse(int id)
    {
        // The first owned entry with a matching id in any slot decides. Type 0 with time left:
        // false if its flag is 2, else true. Type 0 expired: true. Type 1: false if its flag is 1
        // or 2, else true. A type 0 entry with no timer, or any other type, falls through and the
        // search goes on. No match gives true. Example: type 1 with flag 0 gives true; type 0 with
        // 120 seconds left and flag 2 gives false. fashionDress must be non-null for the foreach.
        foreach (FashionDress fd in fashionDress)
        {
            if (fd.fashions != null)
            {
                for (int i = 0; i < fd.fashions.Count; i++)
                {
                    if (fd.fashions[i].id == id)
                    {
                        if (fd.fashions[i].type == 0)
                        {
                            Debuger.Log("--->时装类型： " + fd.fashions[i].type);
                            if (fd.fashions[i].limitTimeEvent != null)
                            {
                                //限时时效时装判断是否过期
                                if (fd.fashions[i].limitTimeEvent.GetSurplusTime() > 0)
                                {
                                    //已激活，未合成
                                    if (fd.fashions[i].hecheng_falg == 2)
                                    {
                                        Debuger.Log("--->时装hecheng_falg： " + fd.fashions[i].hecheng_falg);
                                        return false;
                                    }
                                    else
                                    {
                                        Debuger.Log("--->时装未激活");
                                        return true;
                                    }
                                }
                                else
                                {
                                    Debuger.Log("--->时装已过期");
                                    return true;
                                }
                            }
                        }
                        else if (fd.fashions[i].type == 1)
                        {
                            Debuger.Log("--->时装类型： " + fd.fashions[i].type);
                            //合成时装  已合成或已激活
                            if (fd.fashions[i].hecheng_falg == 1 || fd.fashions[i].hecheng_falg == 2)
                            {
                                Debuger.Log("--->时装已合成或已激活");
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return true;
    }

    //根据时装部位,时装id 设置时装的合成标识为-1,时效性时装到期使用
    public void SetFashionFlagByID(int buwei, int id)
    {
        // Only the first slot with this position is searched; the break at the end leaves the loop
        // whether or not the id was found there.
        foreach (FashionDress fd in fashionDress)
        {
            if (fd.iPosition == buwei)
            {
                if (fd.fashions != null)
                {
                    for (int i = 0; i < fd.fashions.Count; i++)
                    {
                        if (fd.fashions[i].id == id)
                        {
                            Debuger.Log("时间到，重置hecheng_falg = -1");
                            fd.fashions[i].hecheng_falg = -1;
                            break;
                        }
                    }
                }
                break;
            }
        }
        //刷新界面上的时效性时装
        FullScreenGUI fs = (FullScreenGUI)Control.guiManager.FindGUI((int)EnumManager.GUIName.FullScreenGUI);
        if (fs != null)
        {
            FashionStrengthenGUI fg = (FashionStrengthenGUI)fs.GetGUIByID((int)EnumFullScreenChildGUIType.FashionGUI);
            if (fg != null)
            {
                // The same -1 flag is also written into the open fashion GUI's target list when it
                // shows this slot; if that list is the slot's own list, the second write changes
                // nothing.
                if (fg.targetFashion.iPosition == buwei && fg.targetFashion.fashions != null)
                {
                    for (int i = 0; i < fg.targetFashion.fashions.Count; i++)
                    {
                        if (fg.targetFashion.fashions[i].id == id)
                        {
                            Debuger.Log("时间到，重置界面上targetFashion.fashions[i].hecheng_falg = -1");
                            fg.targetFashion.fashions[i].hecheng_falg = -1;
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 计算总属性
    /// </summary>
    public void CalculateTotalAttr()
    {
        // Each handler in this class calls this rather than CalculateFashionScore directly.
        CalculateFashionScore();
    }

    /// <summary>
    /// 计算时装评分
    /// </summary>
    public void CalculateFashionScore()
    {
        iFashionScore = 0;
        // fashionDress may be null here, for example after Reset with no worn outfits, and then the
        // score is 0.
        for (int i = 0; fashionDress != null && i < fashionDress.Length; i++)
        {
            // Sums CalCulateAttrScore(type, curentValue) over every property of every slot; slots
            // with null or empty dictionaries add nothing. Example: slot A {1:100, 2:50} and slot
            // B {1:20} give f(1,100) + f(2,50) + f(1,20).
            if (fashionDress[i].fashoinProperty != null && fashionDress[i].fashoinProperty.Count > 0)
            {
                foreach (KeyValuePair<int, FashoinProperty> kvp in fashionDress[i].fashoinProperty)
                {
                    iFashionScore += Control.equipmentManager.CalCulateAttrScore(kvp.Key, kvp.Value.curentValue);
                }
            }
        }
        // The player's value is overwritten even when the total is 0.
        PlayerManager.player.iFashionDressScore = iFashionScore;
    }

    //时装可合成检测
    private bool CheckCanHeCheng(int index)
    {
        // A null array, an index past the end or a slot with no owned list counts as not
        // combinable.
        if (fashionDress == null || fashionDress.Length <= index || fashionDress[index].fashions == null)
        {
            return false;
        }

        for (int j = 0; j < fashionDress[index].fashions.Count; j++)
        {
            if (fashionDress[index].fashions[j] == null)
            {
                continue;
            }
            // All five conditions must hold for one entry: type 1, flag 0, prerequisite met,
            // player level at least juese_dengji, and material count at least the amount required.
            // isHaveNeedSZ and cailiao_zongshuliang come from IsHaveNeedFashion, so it must run
            // first, as CheckWhichFashionCanDevelop does. Example: juese_dengji 30, player 35,
            // cost 5 materials, 5 held gives true.
            if (fashionDress[index].fashions[j].type == 1
              && fashionDress[index].fashions[j].hecheng_falg == 0
              && fashionDress[index].fashions[j].isHaveNeedSZ
              && PlayerManager.player.iLevel >= fashionDress[index].fashions[j].juese_dengji
              && fashionDress[index].fashions[j].cailiao_zongshuliang >= fashionDress[index].fashions[j].cailiao_shuliang)
            {
                //类型合成时装  未合成  消耗道具足够
                return true;
            }
        }
        return false;
    }

    //时装可强化检测
    private bool CheckCanQiangHua(int index)
    {
        // Out-of-range index, null array or null dress counts as not strengthenable.
        if (fashionDress == null || fashionDress.Length <= index)
        {
            return false;
        }
        if (fashionDress[index].dress == null)
        {
            return false;
        }
        //最大时装强化等级大于0 并且 身上穿的时装激活等级大于0         
        if (fashionDress[index].dress.maxqianghua_dengji > 0
               && fashionDress[index].activeLevel > 0)
        {
            // Balance of the currency named by xiaohao_type, found by casting it to
            // EnumEconomicValue; this only matters when max level and activeLevel are both above
            // 0.
            int xiaohaoCoin = PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)fashionDress[index].dress.xiaohao_type);
            // Needs all three: player level at least needjuese_dengji, balance covering the cost,
            // and current level below max. Example: level 4 of 10, cost 500, balance 600, needed
            // 40, player 45 gives true; at 10 of 10 it gives false.
            if (PlayerManager.player.iLevel >= fashionDress[index].dress.needjuese_dengji
                && xiaohaoCoin >= fashionDress[index].dress.xiaohao_shuliang
                && fashionDress[index].dress.qianghua_dengji < fashionDress[index].dress.maxqianghua_dengji)
            {
                return true;
            }
        }
        return false;
    }

    //检测哪一件时装可以操作（包括合成和强化）
    public void CheckWhichFashionCanDevelop()
    {
        Debuger.LogError("检测时装");
        // With no slots the method returns before clearing iCanDevelopCount or updating the fight
        // GUI, so both keep their last values.
        if (fashionDress == null || fashionDress.Length <= 0)
        {
            return;
        }
        iCanDevelopCount = 0;

        for (int i = 0; i < fashionDress.Length; i++)
        {
            if (fashionDress[i] == null)
            {
                continue;
            }
            if (fashionDress[i].fashions != null)
            {
                // Material counts and prerequisite flags are refreshed first, since
                // CheckCanHeCheng reads them.
                IsHaveNeedFashion(fashionDress[i]);
            }

            //合成检测
            fashionDress[i].isCanHeCheng = CheckCanHeCheng(i);
            //强化检测            
            fashionDress[i].isCanQiangHua = CheckCanQiangHua(i);
            //统计到所有时装部位上（方便UI上的红点刷新）
            if (fashionDress[i].isCanHeCheng)
            {
                // Combine and strengthen are counted separately. Example: three slots, one
                // combinable only and one both combinable and strengthenable, give 3.
                iCanDevelopCount++;
            }
            if (fashionDress[i].isCanQiangHua)
            {
                iCanDevelopCount++;
            }
        }
        // The total goes to the fight GUI's beibao button with 1 as the second argument, which
        // drives the red-dot count.
        Control.fightGUI.SetNotifyNum(BtnFunc.beibao, 1, iCanDevelopCount);
    }

    /// <summary>
    /// For each owned entry, the material count is taken from the normal package, and isHaveNeedSZ
    /// is set true when it has no prerequisite name or when an entry in the same slot's list
    /// carries that name with flag 1 or 2. The flag is only ever assigned true here; otherwise it
    /// keeps whatever value it already had.
    /// </summary>
    public void IsHaveNeedFashion(FashionDress fdress)
    {
        for (int j = 0; j < fdress.fashions.Count; j++)
        {
            fdress.fashions[j].cailiao_zongshuliang = Control.packageManager.GetPropsNumByID(fdress.fashions[j].cailiao_id, (int)EnumManager.PackageType.Normal);        
            foreach (Fashions t in fdress.fashions)
            {
                // The empty-name test sits inside the inner loop, so it fires on the first pass;
                // the list is non-empty at this point because the outer loop is running. Example:
                // entry B needs the name of entry A, and A has flag 2, so B becomes true.
                if (fdress.fashions[j].needshizhuang_name == null || fdress.fashions[j].needshizhuang_name.Length == 0)
                {
                    fdress.fashions[j].isHaveNeedSZ = true;
                    break;
                }
                if (t.name == fdress.fashions[j].needshizhuang_name)
                {
                    //需要前置时装合成或激活
                    if (t.hecheng_falg == 1 || t.hecheng_falg == 2 )
                    {
                        fdress.fashions[j].isHaveNeedSZ = true;
                        break;
                    }                 
                }
            }
        }
    }
}

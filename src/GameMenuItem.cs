/*
 * Runs the action chosen from an item menu, identified by one of the short codes declared below.
 * Call plays the click sound and routes the code by range, and HandleLess200 does the work for
 * codes 101 to 200 by calling the package, equipment, business and other managers or by opening
 * another window. Most branches read targetProps without checking it for null, so it must be set
 * before Call. UseConsumeProps picks a use code from the item's second type and feeds it back
 * through Call.
 */
using UnityEngine;

public class GameMenuItem : IMenuItem
{
    //菜单按钮   // 100~199
    public const short MENUITEM_EQUIP_TILIAN = 102;         //装备开孔
    public const short MENUITEM_VIEW_DROP = 103;            //查看掉落
    public const short MENUITEM_SPLIT_PROPS = 104;          //拆分
    public const short MENUITEM_THROW_PROPS = 106;          //销毁
    public const short MENUITEM_SHOW_PROPS = 107;           //展示
    public const short MENUITEM_COMPOSE_STONE = 109;        //一键合成
    public const short MENUITEM_COMPOSE_STONE_ONEKEY = 110; //数量合成
    public const short MENUITEM_COMPOSE_EQUIP = 111;        //合成装备

    public const short MENUITEM_DRESS_EQUIP = 120;          //穿上装备
    public const short MENUITEM_TAKEOFF_EQUIP = 121;        //卸下
    public const short MENUITEM_DRESS_FASHION = 122;        //穿上时装
    public const short MENUITEM_TAKEOFF_FASHION = 123;      //卸下时装
    public const short MENUITEM_TRY_DRESS = 124;            //试试时装
    public const short MENUITEM_FASHION_BREAK = 125;        //时装分解

    public const short MENUITEM_PUTON_PACKAGE = 130;        //包裹
    public const short MENUITEM_PUTON_WAREHOUSE = 131;      //仓库

    public const short MENUITEM_BUY_FROM_NPC = 140;         //购买商品
    public const short MENUITEM_BUY_BACK = 141;             //买回
    public const short MENUITEM_SOLD_TO_NPC = 142;          //卖出给NPC

    public const short MENUITEM_BUY_FROM_AUCTION = 143;     //购买寄售物品
    public const short MENUITEM_BUY_FROM_STORE = 144;       //购买礼品店物品
    public const short MENUITEM_EMAIL_SELLER = 145;         //给卖家发送邮件

    public const short MENUITEM_USE_BOX = 160;              //使用宝箱
    public const short MENUITEM_USE_PACKAGE = 161;          //使用礼包
    public const short MENUITEM_USE_MEDICINES = 162;        //使用药品
    public const short MENUITEM_USE_PET = 163;              //使用宠物
    public const short MENUITEM_USE_MOUNT = 164;            //使用坐骑
    public const short MENUITEM_USE_FASHION = 165;          //使用时装
    public const short MENUITEM_USE_CHENGHAO = 166;         //使用称号
    public const short MENUITEM_USE_DAIZHANJUAN = 167;      //使用挑战卷
    public const short MENUITEM_USE_JIFENJUAN = 168;        //使用积分卷
    public const short MENUITEM_USE_CANGBAOTU = 169;        //藏宝图
    public const short MENUITEM_USE_GUILDPROPS = 170;       //使用帮会道具
    public const short MENUITEM_USE_FASHION_SUIPIAN = 171;  //使用时装碎片
    public const short MENUITEM_USE_PET_PROPS = 172;        //使用宠物道具

    public Props targetProps;               //目标道具
    public long targetID = -1;              //目标物品
    public string targetName = string.Empty;

    public GameMenuItem()
    {

    }

    #region 菜单按钮回调
    /// <summary>
    /// Codes up to 100 go to HandleLess100, 101 to 200 to HandleLess200, and 201 to 300 to
    /// HandleLess300, e.g. 102 reaches HandleLess200. Codes above 300 only play the sound.
    /// </summary>
    public void Call(int type)
    {
        Control.audioManager.PlaySound("yx_ui_dianji");
        if (type <= 100)
        {
            HandleLess100(type);
        }
        else if (type <= 200) //背包     100~199
        {
            HandleLess200(type);
        }
        else if (type <= 300) //商店  200~299
        {
            HandleLess300(type);
        }
    }

    //处理预留的事件
    private void HandleLess100(int type) 
    {
        
    }

    private void HandleLess200(int type)
    {
        // A code with no case falls to default and does nothing.
        switch (type)
        {
            case MENUITEM_EQUIP_TILIAN:
                Control.packageManager.HandleExtractOne();
                break;

            case MENUITEM_VIEW_DROP:
                Control.guiManager.OpenGUI(new PropsDropInfoGUI(targetProps));
                break;

            case MENUITEM_SPLIT_PROPS:
                // The split count is entered on a number pad, which reports it to InputSplitNum;
                // InputSplitNum holds the item.
                InputSplitNum splitEvent = new InputSplitNum();
                splitEvent.SetProps(targetProps);
                NumberPadGUI numberPad = new NumberPadGUI(splitEvent, "输入拆分数量");
                Control.guiManager.OpenGUI(numberPad);
                break;

            case MENUITEM_THROW_PROPS:
                ThrowPropsQuestion q = new ThrowPropsQuestion();
                q.SetData(targetProps);
                // The confirmation text shows the item name in its quality color, taken from
                // CommonText.strTextColors by iQuality, followed by the stack count. QuestionGUI
                // is given a ThrowPropsQuestion that carries the item.
                string strAsk = string.Format("是否销毁<color={0}>[{1}]</color>x{2}?", CommonText.strTextColors[targetProps.iQuality], targetProps.strName, targetProps.iCurStack);
                QuestionGUI question = new QuestionGUI(strAsk, q);
                Control.guiManager.OpenGUI(question);
                break;

            case MENUITEM_SHOW_PROPS:
                // A registered item link is appended to whatever is already typed in the chat
                // input, and then the chat window opens.
                ChatMainGUI.Instance.InputContent += ChatSystemGUI.RegistPropInfo(targetProps);
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;

            case MENUITEM_COMPOSE_STONE:
                // The same call is made with amount 1 for this code and 100 for the next one.
                Control.packageManager.HanlePropsQuickPut(targetProps, 1);
                break;

            case MENUITEM_COMPOSE_STONE_ONEKEY:
                Control.packageManager.HanlePropsQuickPut(targetProps, 100);
                break;

            case MENUITEM_COMPOSE_EQUIP:
                // The exchange shop id follows the item level: 60 gives 10202, 70 gives 10203, and
                // so on up to 100 giving 10206. Any other level, such as 50 or 65, keeps 10201.
                int iSceneId = 10201;
                if (targetProps.iPropsLevel == 60) { iSceneId = 10202; }
                else if (targetProps.iPropsLevel == 70) { iSceneId = 10203; }
                else if (targetProps.iPropsLevel == 80) { iSceneId = 10204; }
                else if (targetProps.iPropsLevel == 90) { iSceneId = 10205; }
                else if (targetProps.iPropsLevel == 100) { iSceneId = 10206; }

                Control.guiManager.OpenGUI(new NPCBusinessGUI(iSceneId, "兑换商店"));
                break;
            #region equipBrother
            case MENUITEM_DRESS_EQUIP:
                Control.equipmentManager.HandleChangeEquip(targetProps);
                break;
            case MENUITEM_TAKEOFF_EQUIP:
                // The slot to empty comes from iPosition, not from the item id.
                Control.equipmentManager.ChangeEquipment(true, targetProps.iPosition, -1, null);
                break;
            case MENUITEM_DRESS_FASHION:
                {
                    // These three fashion codes only show a tip window.
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "穿上时装，未处理！~"));
                    break;
                }
            case MENUITEM_TAKEOFF_FASHION:
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "卸下时装，未处理！~"));
                    break;
                }
            case MENUITEM_TRY_DRESS:
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "时装试穿，未处理！~"));
                    break;
                }
            case MENUITEM_FASHION_BREAK:
                Control.fashionManager.SplitFashion(targetProps);
                break;
            #endregion

            case MENUITEM_PUTON_PACKAGE:
                // Both moves use the item's slot iWeiZhi; the second argument is 2 here and 1 for
                // the warehouse code.
                Control.packageManager.MoveProps(true, 2, targetProps.iWeiZhi, null);
                break;
            case MENUITEM_PUTON_WAREHOUSE:
                Control.packageManager.MoveProps(true, 1, targetProps.iWeiZhi, null);
                break;

            case MENUITEM_BUY_FROM_NPC:
                // The first argument is 0 for NPC goods and 1 for the gift store. The third
                // argument is true only for buy-back, and all three cases pass 1 as the second.
                Control.businessManager.HandleBuyFromNPCAndStore(0, 1, false);
                break;
            case MENUITEM_BUY_BACK:
                Control.businessManager.HandleBuyFromNPCAndStore(0, 1, true);
                break;
            case MENUITEM_SOLD_TO_NPC:
                Control.packageManager.HandleSoldToNPC();
                break;
            case MENUITEM_BUY_FROM_AUCTION:
                Control.businessManager.HandleBuyFromAuction();
                break;
            case MENUITEM_BUY_FROM_STORE:
                Control.businessManager.HandleBuyFromNPCAndStore(1, 1, false);
                break;
            case MENUITEM_EMAIL_SELLER:
                // This is the only case that checks targetProps for null. It also needs
                // businessAttr, since the seller name comes from there.
                if (targetProps == null || targetProps.businessAttr == null) { break; }
                SocialGUI.WriteMailToPlayer(-1, targetProps.businessAttr.strSeller, string.Format("寄售行【{0}】咨询",targetProps.strName));
                break;

            case MENUITEM_USE_BOX:
            case MENUITEM_USE_PACKAGE:  //使用宝箱/礼包
                // A stack larger than one asks for a count on a number pad, which is given the
                // item id and the stack size; a single item is used at once with count 1. E.g. a
                // stack of 5 opens the pad, and a stack of 1 calls UseTreasureBox directly.
                if (targetProps.iCurStack > 1)
                {
                    InputPropsUseNum input = new InputPropsUseNum();
                    input.SetPropsGuid(targetProps.id, targetProps.iCurStack);
                    NumberPadGUI np = new NumberPadGUI(input, "请输入使用数量");
                    Control.guiManager.OpenGUI(np);
                }
                else
                {
                    Control.packageManager.UseTreasureBox(true, targetProps.id, 1, null); 
                }
                break;
            case MENUITEM_USE_MEDICINES:  //使用药品
                // The third type is compared with entries 1 and 2 of the medicine table. Entry 1
                // uses the item as an HP medicine of its level; entry 2 and every other type only
                // show a tip.
                if (targetProps.iThirdType == EnumManager.iEnumMedicineThirdType[1])
                {
                    Control.packageManager.UseHpMedicine(true, targetProps.iPropsLevel, null, targetProps.id);
                }
                else if (targetProps.iThirdType == EnumManager.iEnumMedicineThirdType[2])
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "使用BUFF药品，未处理！~"));
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("使用药品类型[{0}]，未处理！~", targetProps.iThirdType)));
                }
                break;
            case MENUITEM_USE_MOUNT:     //使用坐骑
                // A required level above the player's shows a tip and returns, e.g. a level-40
                // mount for a level-35 player; equal levels pass. The pet case below uses the same
                // rule.
                if (targetProps.iPlayerLevel > PlayerManager.player.iLevel)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "未达到使用等级！"));
                    return;
                }
                PlayerManager.mountManager.HandleUseCard(true, targetProps.id, null);
                break;
            case MENUITEM_USE_PET:       //使用宠物
                if (targetProps.iPlayerLevel > PlayerManager.player.iLevel)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "未达到使用等级！"));
                    return;
                }
                PlayerManager.petManager.HandleUseEgg(true, targetProps.id, null);
                break;
            case MENUITEM_USE_FASHION:   //使用时装
                Control.fashionManager.UseFashion(targetProps);
                break;
            case MENUITEM_USE_CHENGHAO:  //使用称号
                HonorManager.UseProp(true, targetProps.id, null);
                break;
            case MENUITEM_USE_DAIZHANJUAN:  //使用挑战券
                Control.arenaManager.HandleUseTishen(true, targetProps.id, 1, null);
                break;
            case MENUITEM_USE_JIFENJUAN:  //使用积分券
                Control.athleticsTeamManager.HandleUseJifenShangxian(true, targetProps.id, 1, null);
                break;
            case MENUITEM_USE_CANGBAOTU:  //使藏宝图
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "藏宝图，未处理！~"));
                break;
            case MENUITEM_USE_GUILDPROPS: //帮会道具
                // Same stack rule as boxes, except that the number pad reports to a GuildManager
                // event.
                if (targetProps.iCurStack > 1)
                {
                    GuildManager.UsePropEvent evt = new GuildManager.UsePropEvent(targetProps.id, targetProps.iCurStack);
                    NumberPadGUI usenp = new NumberPadGUI(evt, "请输入使用数量");
                    Control.guiManager.OpenGUI(usenp);
                }
                else
                {
                    GuildManager.UseGuildProp(true , targetProps.id, 1, null);
                }
                break;
            case MENUITEM_USE_FASHION_SUIPIAN:
                // Each of the five item ids maps to a fashion index from 0 to 4; any other id
                // stays at 0.
                int idx = 0;
                if (targetProps.iPropsId == 30300001)
                {
                    idx = 0;
                }
                else if (targetProps.iPropsId == 30300002)
                {
                    idx = 1;
                }
                else if (targetProps.iPropsId == 30300003)
                {
                    idx = 2;
                }
                else if (targetProps.iPropsId == 30300004)
                {
                    idx = 3;
                }
                else if (targetProps.iPropsId == 30300005)
                {
                    idx = 4;
                }
                // Nothing happens unless the full-screen window is found.
                FullScreenGUI GUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
                if (GUI != null)
                {
                    // The left panel is reused when it is already the equipment window and
                    // replaced otherwise. Either way its equipment view is hidden and the selected
                    // index is set, and then the right panel is replaced by a strengthen window
                    // for the same index.
                    if (GUI.GetLeftGUIID() != GUIDef.GUI_PlayerEquipGUI)
                    {
                        PlayerEquipGUI px = new PlayerEquipGUI(0, 0);
                        px.isShowEquipWindow = false;
                        px.iSelectIndex = idx;
                        GUI.SetLeftIGUI(px);
                    }
                    else
                    {
                        ((PlayerEquipGUI)GUI.GetLeftGUI()).isShowEquipWindow = false;
                        ((PlayerEquipGUI)GUI.GetLeftGUI()).iSelectIndex = idx;
                    }
                  
                    FashionStrengthenGUI tmpStrengthenGUI = new FashionStrengthenGUI(true);
                    tmpStrengthenGUI.SetTargetFashion(idx);
                    GUI.SetRightGUI(tmpStrengthenGUI);
                }
                break;
            case MENUITEM_USE_PET_PROPS:    //使用宠物道具


                // Nothing opens when OpenModule returns false. Otherwise the third type picks the
                // PetGUI tab: table entry 6 gives tab 0, entry 3 gives tab 2, entry 5 gives tab 3,
                // and any other type gives tab 1.
                if (Control.fightGUI.OpenModule(BtnFunc.chongwu))
                {
                    if (targetProps.iThirdType == EnumManager.iEnumPetThirdType[6])
                    {
                        Control.guiManager.OpenGUI(PetGUI.Instance(0, 0));
                    }
                    else if (targetProps.iThirdType == EnumManager.iEnumPetThirdType[3])
                    {
                        Control.guiManager.OpenGUI(PetGUI.Instance(2, 0));
                    }
                    else if (targetProps.iThirdType == EnumManager.iEnumPetThirdType[5])
                    {
                        Control.guiManager.OpenGUI(PetGUI.Instance(3, 0));
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(PetGUI.Instance(1, 0));
                    }
                }
                break;
            default:
                break;
        }
    }

    //处理市场
    private void HandleLess300(int type) 
    {
        
    }
    #endregion

    #region editor
    /// <summary>
    /// 使用消耗品,编辑器使用
    /// </summary>
    public void UseConsumeProps()
    {
        // A null target does nothing.
        if (targetProps == null)
        {
            return;
        }

        // The second type is checked against entries 1 to 10 of the consumable table in order, and
        // the first match calls its use code. A type matching none of them does nothing.
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[1])   //宝箱
        {
            Call(MENUITEM_USE_BOX);
            return;
        }
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[2])   //药品
        {
            Call(MENUITEM_USE_MEDICINES);
            return;
        }
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[3])   //礼包
        {
            Call(MENUITEM_USE_PACKAGE);
            return;
        }
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[4])   //坐骑
        {
            Call(MENUITEM_USE_MOUNT);
            return;
        }
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[5])   //宠物
        {
            Call(MENUITEM_USE_PET);
            return;
        }
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[6])   //称号
        {
            Call(MENUITEM_USE_CHENGHAO);
            return;
        }
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[7])   //挑战卷
        {
            Call(MENUITEM_USE_DAIZHANJUAN);
            return;
        }
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[8])   //积分卷
        {
            Call(MENUITEM_USE_JIFENJUAN);
            return;
        }
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[9])   //藏宝图
        {
            Call(MENUITEM_USE_CANGBAOTU);
            return;
        }
        if (targetProps.iSecondType == EnumManager.iEnumXiaoHaoSecondType[10])  //帮会道具
        {
            Call(MENUITEM_USE_GUILDPROPS);
            return;
        }
    }
    #endregion
}

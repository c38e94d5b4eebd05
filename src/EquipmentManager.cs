/*
 * Keeps the client's copy of the eight worn equipment slots and each slot's upgrade data in static
 * arrays, fills them from a server message, and handles the request and reply for equipping,
 * strengthening, star burning, stone insert, remove and compose, and the JuLing, LingQi and
 * FengLing operations. Each operation method takes isReq: true builds and sends a numbered
 * Message, false parses the server's reply. A reply updates DressEquip, DressEquipDevelop, package
 * cells or currency, or shows a tip for error codes. Many successful replies then call
 * CheckWitchCanDevelop to refresh the per-slot upgrade flags and the notification count, and
 * CalCulateEquipTotalScore to recompute the player's equipment score. InitDressEquipment must run
 * before any reply handler, since they index the arrays it creates.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// All equipment state is static, so every EquipmentManager instance reads and writes the same
/// arrays and tables; only the Control reference belongs to one instance.
/// </summary>
public class EquipmentManager
{
	/// <summary>
	/// Gives access to the package, audio, GUI, timer and guide managers. The parameterless
	/// constructor leaves it null, so any method that reaches Control throws NullReferenceException
	/// until the property is set.
	/// </summary>
	private Control control;
	
	public EquipmentManager()
	{
	}
	
	public EquipmentManager(Control control)
	{
		this.control = control;
	}

	public Control Control
	{
		get	{ return control; }
		set	{ control = value; }
	}

    //最终身上装备的服装、武器、饰品
    public static Props[] DressEquip = null;
	
	/** 能打造物品总数 */
	public static int iCanDevelopCount = 0;
	
	//玩家打造相关数据列表
	public static EquipDevelop[] DressEquipDevelop = null;

	//聚灵次数
	public static int iJuLingCiShu = 0;
    //聚灵进阶需求金币
	public static int iJuLingJinBi = 0;

    //装备的分解属性和分数系数列表
    public static Dictionary<int, float> dicEquipScoreFactor = null;
    
    //<强化表格>
	public static TableStrengthen tableStrengthen = null;
	//<烙星表格>
	public static TableHitStars	tableHitStars = null;
	//<封灵表格>
	public static TableFengLing tableFengLing = null;
	//<镶嵌表格>
	public static TableRemoveStone tableRemoveStone = null;
    //<套装表格>
    public static TableEquipSuit tableEquipSuit = null;

	/// <summary>
	/// Upgrade state for one body slot, kept parallel to DressEquip: entry i describes the item
	/// worn in slot i + 1.
	/// </summary>
	public class EquipDevelop
	{
        public long guid;
        /// <summary>
        /// 1-based slot number; the array index is iPosition - 1.
        /// </summary>
        public int iPosition;		//装备的部位

		public int iCurStreng;
		public int iMaxStreng;
		/// <summary>
		/// The four isCan… flags are written only by CheckWitchCanDevelop, and slots without a real
		/// item keep whatever they held before.
		/// </summary>
		public bool isCanStrengNow;

        public int iCurStarLevel;
        public int iMaxStarLevel;
        public float fHitStarsRate;
		public bool isCanHitStarsNow;

        /// <summary>
        /// Indexed directly by the hole number the server sends, starting at 0. The JuLing reply
        /// writes a freshly gathered attribute into index 0, and the refining and FengLing replies
        /// reset index 0 to an empty attribute.
        /// </summary>
        public Props.FengLingAttr[] aFengLingAttr;
		public bool isCanFengLingNow;

        /// <summary>
        /// Indexed by hole - 1, since stone hole numbers arrive 1-based.
        /// </summary>
        public Props.StonesAttr[] aStones;
        public bool isCanInsertNow;
    }

	//初始化【骑乘服装武器饰品数据】
    public void InitDressEquipment(Message msg)
    {
        // Fixed slot count. DressEquip and DressEquipDevelop both get this length, and
        // CheckWitchCanDevelop indexes one array with the other's index, so the two lengths must
        // stay equal.
        int iEnumEquipPos = 8;
        //身着装备
        int iEquipCount = msg.GetShort();
        //各部位骑乘装备数据
        DressEquip = new Props[iEnumEquipPos];
        // Every slot first gets a placeholder Props with only its 1-based position set. Slots the
        // server leaves out are therefore non-null, and Reset reads them without a null test.
        for (int i = 0; i < iEnumEquipPos; i++)
        {
            DressEquip[i] = new Props();
            DressEquip[i].iPosition = i + 1;
        }
        // The message carries only worn items, and each record's own iPosition picks its slot:
        // position 3 replaces DressEquip[2]. A position outside 1..8 throws
        // IndexOutOfRangeException.
        for (int i = 0; i < iEquipCount; i++)
        {
            Props tempEquip = ReadDressEquipFromMsg(msg);
            DressEquip[tempEquip.iPosition - 1] = tempEquip;
            DressEquip[tempEquip.iPosition - 1].iFromWhere = EnumManager.EnumFromWhere.Dressing;
            DressEquip[tempEquip.iPosition - 1].isHaveDevelopData = true;	//默认身着装备有打造属性数据
        }
        //装备的聚灵次数和金币
        iJuLingCiShu = msg.GetShort();
        // In this message the JuLing count is a short and the gold requirement an int, read right
        // after the equipment records. Any change to the record layout above shifts these reads.
        iJuLingJinBi = msg.GetInt();
        Debuger.Log(string.Format("聚灵次数{0},聚灵需求金币{1}", iJuLingCiShu, iJuLingJinBi));
		
		
        //身上装备的强化/烙星/镶嵌/封灵等属性列表
        DressEquipDevelop = new EquipDevelop[iEnumEquipPos];
        // Second section: develop records for only the slots the server includes. Every other slot
        // keeps the default EquipDevelop built below, with its position set and both arrays null.
        int iBagEquipDevelopCount = msg.GetShort();
        Debuger.Log("部位养成数据数组长度：" + iBagEquipDevelopCount);
		
		for (int i = 0; i < iEnumEquipPos; i++)
        {
			DressEquipDevelop[i] = new EquipDevelop();
			DressEquipDevelop[i].iPosition = i + 1;
        }
		
        for (int i = 0; i < iBagEquipDevelopCount; i++)
        {
            EquipDevelop tempEquipDevelop = new EquipDevelop();
            // The byte position read here decides which slot the finished record replaces at the
            // end of this loop.
            tempEquipDevelop.iPosition = msg.GetByte();

            tempEquipDevelop.iCurStreng = msg.GetShort();
            tempEquipDevelop.iMaxStreng = msg.GetShort();
            tempEquipDevelop.iCurStarLevel = msg.GetShort();
            tempEquipDevelop.iMaxStarLevel = msg.GetShort();
			tempEquipDevelop.fHitStarsRate = msg.GetFloat();

			// FengLing attributes come as a count, then that many records, each naming its own
			// hole. The hole is used directly as the array index, so holes must lie in 0..count-1:
			// count 3 accepts holes 0, 1 and 2. Holes that are not named stay null, and a count of
			// 0 leaves aFengLingAttr null, which the reply handlers test before writing.
			short iLength = msg.GetShort();
            if (iLength > 0)
            {
                tempEquipDevelop.aFengLingAttr = new Props.FengLingAttr[iLength];
                for (int j = 0; j < iLength; j++)
                {
                    int iCurHole = msg.GetByte();
                    tempEquipDevelop.aFengLingAttr[iCurHole] = new Props.FengLingAttr();
                    tempEquipDevelop.aFengLingAttr[iCurHole].iHole = iCurHole;
                    tempEquipDevelop.aFengLingAttr[iCurHole].iOpenHoleNeedLevel = msg.GetShort();
                    tempEquipDevelop.aFengLingAttr[iCurHole].iType = msg.GetShort();
                    tempEquipDevelop.aFengLingAttr[iCurHole].iValue = msg.GetInt();
                    tempEquipDevelop.aFengLingAttr[iCurHole].iQuality = msg.GetByte();
                    tempEquipDevelop.aFengLingAttr[iCurHole].iLevel = msg.GetShort();
                    tempEquipDevelop.aFengLingAttr[iCurHole].iMaxLevel = msg.GetShort();
                }
            }

            //镶嵌孔对应的宝石描述
            iLength = msg.GetShort();
            // Stones use the same count-then-records layout, but holes are 1-based and stored at
            // hole - 1: with count 2, holes 1 and 2 fill indices 0 and 1. A hole of 0 or above the
            // count throws.
            if (iLength > 0)
            {
                tempEquipDevelop.aStones = new Props.StonesAttr[iLength];
                for (int j = 0; j < iLength; j++)
                {
                    int iCurHole = msg.GetByte();
                    tempEquipDevelop.aStones[iCurHole-1] = new Props.StonesAttr();
                    tempEquipDevelop.aStones[iCurHole-1].iHole = iCurHole;
                    tempEquipDevelop.aStones[iCurHole-1].iPropsId = msg.GetInt();
                    tempEquipDevelop.aStones[iCurHole-1].iPropsLevel = msg.GetShort();
                    tempEquipDevelop.aStones[iCurHole-1].strName = msg.GetString();
                    tempEquipDevelop.aStones[iCurHole-1].strIcon = msg.GetString();
                    // The icon texture is fetched through Resource as soon as its name has been
                    // read, before the description string.
                    tempEquipDevelop.aStones[iCurHole-1].texIcon = Resource.GetIcon(tempEquipDevelop.aStones[iCurHole-1].strIcon);
                    tempEquipDevelop.aStones[iCurHole-1].strDes = msg.GetString();

					// Per-stone attribute map keyed by attribute type; Dictionary.Add throws
					// ArgumentException if one stone lists the same type twice.
					int iAttrCount = msg.GetShort();
                    tempEquipDevelop.aStones[iCurHole-1].dicAttr = new Dictionary<int, int>();
                    for (int kk = 0; kk < iAttrCount; kk++)
                    {
                        int iAttrType = msg.GetByte();
                        int iAttrValue = msg.GetInt();
                        tempEquipDevelop.aStones[iCurHole-1].dicAttr.Add(iAttrType, iAttrValue);
                    }
                }
            }
            // Overwrites that slot's default record, so if the server sends two records for one
            // position the later one wins.
            DressEquipDevelop[tempEquipDevelop.iPosition - 1] = tempEquipDevelop;
        }


        //处理当前身着装备数据，统一计算装备属性
        for (int i = 0; i < DressEquip.Length; i++)
        {
            // Attribute totals are recomputed for every slot, placeholders included, only after
            // both sections are read. The upgrade flags and then the equipment score follow in
            // that order.
            DressEquip[i].CalCulateTotalAttr(true);
        }
		
		CheckWitchCanDevelop();
		
         CalCulateEquipTotalScore();
    }
    //=EndOf 初始化【骑乘服装武器饰品数据】

    //客户端发送请求||服务端广播[换装/}
    public void ChangeEquipment(bool isReq, int pos, long guid, Message reMsg = null)
    {
        // The request side only sends the slot and guid. The body slot and bag stay unchanged
        // until the server's reply comes back through the false branch.
        if (isReq)
        {
            // Message 1100 body: slot as a short, then the item's guid as a long.
            Message ms = new Message(1100);
            ms.PutShort((short)pos);
            ms.PutLong(guid);
            ms.Send();
            Debuger.Log(string.Format("请求换装====部位{0},换上guid{1}=====", pos, guid));
			// Marks MessageHandler's sending status for this request; each request branch in this
			// class does the same with its own number.
			MessageHandler.EnableSendingStatus(11100);
        }
        else
        {
            if (reMsg != null)
            {
                string str = null;
                // The rest of the payload is present and read only for result 0. Other codes just
                // pick a tip text, and a code not listed shows no tip at all.
                short result = reMsg.GetShort();
                switch(result)
                {
                      case 0:
                        int iPos = reMsg.GetShort();
                        long equipGuid = reMsg.GetLong();
                        int downPropsPos = reMsg.GetShort();
                        //身着装备是否绑定
                        int isBindByDressEquip = reMsg.GetByte();
                        // packPos stays -1 either when the server sends guid -1 or when the guid
                        // is not found in the main package. Both cases take the unequip branch
                        // below.
                        int packPos = -1;
                        if (equipGuid == -1)
                        {
                            packPos = -1;
                        }
                        else
                        {
                            Props inPackProps = Control.packageManager.GetPropsByGuid(equipGuid, EnumManager.iEnumPackage[(int)EnumManager.EnumPackType.MainPackage]);
                            if (inPackProps != null) packPos = inPackProps.iWeiZhi;
                        }
                        Debuger.LogError(string.Format("换装成功==guid={0}===部位{1},换上位置{2},换下位置{3},身着绑定={4}======="
							, equipGuid, iPos, packPos, downPropsPos, isBindByDressEquip));
                        // Unequip: the worn item goes into bag cell downPropsPos (1-based) as a
                        // single, bag-owned stack without develop data, and the body slot gets a
                        // fresh placeholder for position iPos.
                        if (packPos == -1)
                        {
                            Control.audioManager.PlaySound("yx_ui_equipdown", 0, 0);
                            PackageManager.PackageProps[downPropsPos - 1] = DressEquip[iPos - 1].CloneSelf();//装备复制器
                            PackageManager.PackageProps[downPropsPos - 1].iWeiZhi = downPropsPos;
                            PackageManager.PackageProps[downPropsPos - 1].iFromWhere = EnumManager.EnumFromWhere.Package;
                            PackageManager.PackageProps[downPropsPos - 1].iCurStack = 1;
                            PackageManager.PackageProps[downPropsPos - 1].isHaveDevelopData = false;//卸下典范的默认没有打造数据

                            DressEquip[iPos - 1] = new Props();
                            DressEquip[iPos - 1].iPosition = iPos;
                        }
                        else
                        {
                            Control.audioManager.PlaySound("yx_ui_equipup", 0, 0);
                            // An id of -1 marks an empty body slot. The bag item moves onto the
                            // body with the server's bind state, and its bag cell becomes an empty
                            // Props that keeps the same cell number.
                            if (DressEquip[iPos - 1].id == -1)
                            {//身着部位上一无装备
                                DressEquip[iPos - 1] = PackageManager.PackageProps[packPos - 1].CloneSelf();
                                DressEquip[iPos - 1].iWeiZhi = -1;
                                DressEquip[iPos - 1].iFromWhere = EnumManager.EnumFromWhere.Dressing;
                                DressEquip[iPos - 1].isHaveDevelopData = true;
                                DressEquip[iPos - 1].iBinDing = (EnumManager.EnumBinDing)isBindByDressEquip;
                                PackageManager.PackageProps[packPos - 1] = new Props();//穿上的装备
                                PackageManager.PackageProps[packPos - 1].iWeiZhi = packPos;
                                PackageManager.PackageProps[packPos - 1].iFromWhere = EnumManager.EnumFromWhere.Package;
                                PackageManager.PackageProps[packPos - 1].isHaveDevelopData = false;
                            }
                            else
                            {
                                // Swap: the previously worn item is held aside, and the bag item
                                // takes the body slot with the server's bind state. The old item
                                // is then written into the bag cell the new one left, so equipping
                                // from bag cell 5 puts the old item in cell 5.
                                Props tempDressEquip = DressEquip[iPos - 1];
                                DressEquip[iPos - 1] = new Props();
                                DressEquip[iPos - 1] = PackageManager.PackageProps[packPos - 1];
                                DressEquip[iPos - 1].iWeiZhi = -1;
                                DressEquip[iPos - 1].iFromWhere = EnumManager.EnumFromWhere.Dressing;
                                DressEquip[iPos - 1].isHaveDevelopData = true;

                                DressEquip[iPos - 1].iBinDing = (EnumManager.EnumBinDing)isBindByDressEquip;

                                PackageManager.PackageProps[packPos - 1] = new Props();
                                PackageManager.PackageProps[packPos - 1] = tempDressEquip;
                                PackageManager.PackageProps[packPos - 1].iWeiZhi = packPos;//把原来的装备放到包裹对应位置
                                PackageManager.PackageProps[packPos - 1].iFromWhere = EnumManager.EnumFromWhere.Package;
                                PackageManager.PackageProps[packPos - 1].iCurStack = 1;
                                PackageManager.PackageProps[packPos - 1].isHaveDevelopData = false;
                            }
                        }

                        // Only after an unequip, and only while the XingDong screen is open, is
                        // its right pane rebuilt as a package view. Whenever a package view
                        // exists, it is then redrawn.
                        FullScreenGUI fullScreenGui = (FullScreenGUI)Control.guiManager.FindGUI((int)EnumManager.EnumGUIType.XingDong);
                        if ((packPos == -1) && (fullScreenGui != null))
                        {
                            fullScreenGui.SetRightGUI(new PackageGUI(true,2));//更新包裹
                        }
                        if ((fullScreenGui != null) && fullScreenGui.GetPackageGUI() != null)
                        {
                            fullScreenGui.GetPackageGUI().UpdatePackageShow(false);//服务端暂时只广播一件装备更换
                        }
                        // The score is recomputed from DressEquip after the slot change. This
                        // handler does not recheck the upgrade flags.
                        CalCulateEquipTotalScore();

                        // Lets the novice guide check whether the new equipment state moves its
                        // next step along.
                        Control.noviceGuideManager.CheckTheNexGuidProps();
                        break;
                    case -1:
                        str = "换装，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        str = "换装，服务器错误！（错误码：-2）";
                        break;
                    case -3:
                        str = "等级不足，无法装备！";
                        break;
                    case -4:
                        str = "职业不符，无法装备！";
                        break;
                    case -5:
                        str = "背包已满，无法卸下！";
                        break;
                }
                if (str != null)
                {
                    // One shared red tip shows whichever error text the switch chose, for two
                    // seconds.
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, str, CommonText.textColors[7],false));
                }
            }
        }
    }

    //点击背包装备处理换穿及相关效果回应
    public void HandleChangeEquip(Props targetProps)
    {
        // The client runs its checks in this order: profession, level, then binding. The first
        // check that fails shows its tip and returns without sending anything.
        if (targetProps == null)
        {
            return;
        }
		
		// The profession check result is stored on the item itself before it is tested.
		targetProps.isFitProfessor = Control.packageManager.CheckFitProfessor(targetProps);
		if (!targetProps.isFitProfessor)
        {
            Control.guiManager.OpenGUI(
                new TipsInfoGUI(2.0f, "职业不符，无法装备！", CommonText.textColors[7],false));
            return;
        }
		// The item's required player level must not exceed the player's level: a level-30 item is
		// refused for a level-29 player.
		if (targetProps.iPlayerLevel > PlayerManager.player.iLevel)
        {
            Control.guiManager.OpenGUI(
                new TipsInfoGUI(2.0f, "等级不足，无法装备！", CommonText.textColors[7],false));
            return;
        }

        //装备装备
        if (targetProps.iBinDing == EnumManager.EnumBinDing.ZhuangBeiBangDing && PlayerManager.player.iLevel > 10)
        {
            // Bind-on-equip items need a yes/no confirmation first, but only once the player is
            // above level 10. The BindingQuestion carries the slot and guid the confirmation will
            // use. At level 10 or below, or for other bind types, the request goes out at once.
            BindingQuestion bindQuestion = new BindingQuestion();
            bindQuestion.SetData(targetProps.iPosition, targetProps.id);
            QuestionGUI questionGUI = new QuestionGUI("装备后将绑定该装备，是否继续？", bindQuestion);
            Control.guiManager.OpenGUI(questionGUI);
        }
        else
        {
            // The call goes through the manager held by Control rather than this instance; the
            // static slot state is the same either way.
            Control.equipmentManager.ChangeEquipment(true, targetProps.iPosition, targetProps.id, null);
        }
    }


	//【请求||广播强化结果】
    public void StrengthenEquipment(bool isReq, int position, Message reMsg = null)
    {
        // The strengthen request carries only the slot as a byte, and the reply names the slot and
        // its new level.
        if (isReq)
        {
            Message ms = new Message(1101);
            ms.PutByte((byte)position);
            ms.Send();
            Debuger.Log(string.Format("请求装备强化====部位={0}的装备", position));
			MessageHandler.EnableSendingStatus(11101);
        }
        else
        {
            if (reMsg != null)
            {
                string str = null;
                short result = reMsg.GetShort();
                Debuger.Log("强化结果========result = " + result);
                switch(result)
                {
                    case 0:
                        Control.audioManager.PlaySound("yx_ui_chenggong_1", 0, 0);
                        FullScreenGUI pbasGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)EnumManager.EnumGUIType.XingDong);
						EquipStrengthenGUI equipStrengthenGUI = null;
                        if (pbasGUI != null)
                        {
                            equipStrengthenGUI = (EquipStrengthenGUI)pbasGUI.GetGUIByID((int)EnumManager.EnumGUIType.XingDong_ZhuangBeiDaZao);
                        }

                        // For result 0 the reply holds the slot, the new strengthen level and the
                        // silver spent. The cost is subtracted from the player's YinBi, and the
                        // slot and level go to the upgrade view if it is open.
                        byte index = reMsg.GetByte();
                        int iCurLevel = reMsg.GetShort();
                        int useYinBi = reMsg.GetInt();
                        PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.YinBi, -useYinBi, 1);

                        if (equipStrengthenGUI != null)
                        {
                            equipStrengthenGUI.UpdateStrengthenData(index, iCurLevel);
                        }

						// After a successful strengthen, the upgrade flags and the notification
						// count are refreshed, and then the score.
						CheckWitchCanDevelop();
						
                        CalCulateEquipTotalScore();
                        break;
                    case -1:
                        str = "强化装备，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        str = "强化装备，服务器出错！（错误码：-2）";
                        break;
                    case -3:
                        str = "提升角色等级，才能继续强化！";
                        break;
                    case -4:
                        str = "已强化至满级！";
                        break;
                    case -5:
                        str = "银币不足！";
                        break;
                    case -6:
                        //未装备
                        str = "该部位未佩戴装备无法进行强化！";
                        break;
                }
                if (str != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, str, CommonText.textColors[7]));
                }
            }
        }
    }
    //【请求||广播打星结果】结果获取描述、任务状态、当前打星等级
    public void HitStars(bool isReq, int position, Message reMsg = null)
    {
        if (isReq)
        {
            Message ms = new Message(1102);
            ms.PutByte((byte)position);
            ms.Send();
            Debuger.Log(string.Format("请求装备打星====部位={0}", position));
			MessageHandler.EnableSendingStatus(11102);
			// Set before sending and cleared again only when the reply yields an error tip. On
			// result 0 or 1 it is left set.
			PackageManager.isNextPackChangeNotPost = true;
		}
        else
        {
            if (reMsg != null)
            {
                string str = null;
                // Unlike strengthen, every field is read before the switch, so the reply always
                // carries the slot, star level, total success rate and silver cost, whatever the
                // result.
                short result = reMsg.GetShort();
                byte equip_pos = reMsg.GetByte();
                int iCurStarLevel = reMsg.GetShort();
                float totalRate = reMsg.GetFloat();
                int useYinBi = reMsg.GetInt();
				
				Debuger.Log(string.Format("打星结果===result{0},装备部位={1}，最新星等={2}，总成功率={3}，花费银币={4}；"
						, result, equip_pos, iCurStarLevel, totalRate, useYinBi));
				
                // The upgrade view is looked up inside the XingDong screen. Both lookups can yield
                // null, and every later view call is guarded.
                FullScreenGUI pbasGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)EnumManager.EnumGUIType.XingDong);
				EquipStrengthenGUI equipStrengthenGUI = null;
                if (pbasGUI != null)
                {
                    equipStrengthenGUI = (EquipStrengthenGUI)pbasGUI.GetGUIByID((int)EnumManager.EnumGUIType.XingDong_ZhuangBeiDaZao);
                }

                switch(result)
                {
                    case 0:
                        Control.audioManager.PlaySound("yx_ui_chenggong_1", 0, 0);
                        PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.YinBi, -useYinBi, 1);//无客户端资源计算需要,使用服务端总钱数量使用，此处为了播放的效果
                        if (equipStrengthenGUI != null)
                        {
                            equipStrengthenGUI.UpdateHitStarsData(true, equip_pos, iCurStarLevel, totalRate);
                        }
						
						CalCulateEquipTotalScore();
						break;
                    // Result 1 is a failed attempt that still costs silver. The view receives the
                    // new total success rate with a false flag, and the score is not recomputed.
                    case 1:
                        Control.audioManager.PlaySound("yx_ui_shibai_1", 0, 0);
                        PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.YinBi, -useYinBi, 1);
                        Control.guiManager.OpenGUI(
                            new TipsInfoGUI(2.0f, "装备烙星失败，成功率增加！", CommonText.textColors[7]));
                        if (equipStrengthenGUI != null)
                        {
                            equipStrengthenGUI.UpdateHitStarsData(false, equip_pos, iCurStarLevel, totalRate);
                        }
                        break;
                    case -1:
                        str = "装备烙星，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        str = "装备烙星，服务器出错！（错误码：-2）";
                        break;
                    case -3:
                        str = "提升角色等级，才能继续烙星！";
                        break;
                    case -4:
                        str = "已烙至满星！";
                        break;
                    case -5:
                        str = "需求道具不足！";
                        break;
                    case -6:
                        str = "银币不足！";
                        break;
                    case -7:
                        str = "该部位未佩戴装备无法进行烙星!";
                        break;
                }
                // Only the negative codes reach this block, so only they clear the package flag
                // set by the request.
                if (str != null)
                {
					PackageManager.isNextPackChangeNotPost = false;
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, str, CommonText.textColors[7]));
                }
            }
        }
    }
	//镶嵌宝石相关
    public void InsertStones(bool isReq, int iPosition, int iHole, long guid, Message reMsg = null)
    {
        if (isReq)
        {
            // Message 1103 body: slot byte, hole byte, then the stone's guid.
            Message ms = new Message(1103);
            ms.PutByte((byte)iPosition);
            ms.PutByte((byte)iHole);
            ms.PutLong(guid);
            ms.Send();
            Debuger.Log(string.Format("请求镶嵌宝石===装备部位={0}，镶嵌孔={1}，宝石guid={2}；", iPosition, iHole, guid));
			MessageHandler.EnableSendingStatus(11103);
        }
        else
        {
            if (reMsg != null)
            {
                string str = null;
                // The slot, hole and stone guid are read for every result, before the switch.
                short result = reMsg.GetShort();
                int equip_pos = reMsg.GetByte();
                int stone_hole = reMsg.GetByte();
                long stoneGuid = reMsg.GetLong();
                Debuger.Log(string.Format("镶嵌宝石result={0},装备部位={1}，镶嵌孔={2}，宝石guid={3}；"
                        , result, equip_pos, stone_hole, stoneGuid));
				
                FullScreenGUI pbasGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)EnumManager.EnumGUIType.XingDong);
				EquipStrengthenGUI equipStrengthenGUI = null;
                if (pbasGUI != null)
                {
                    equipStrengthenGUI = (EquipStrengthenGUI)pbasGUI.GetGUIByID((int)EnumManager.EnumGUIType.XingDong_ZhuangBeiDaZao);
                }
				
                switch(result)
                {
                    case 0:
                      Control.audioManager.PlaySound("yx_ui_baoshixq", 0, 0);
                      Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "宝石镶嵌成功！", false));
                      if (equipStrengthenGUI != null)
                      {
                        equipStrengthenGUI.UpdateStonesData(true, equip_pos);
                      }
                      //删除对应背包宝石guid道具
                      Control.packageManager.DeleteOnePropsByGuid(stoneGuid, 1);
                      // By this point the inserted stone has been deleted from the bag by guid,
                      // one unit, and the view has been told of the slot change. The flags and the
                      // score then follow.
                      CheckWitchCanDevelop();
                      CalCulateEquipTotalScore();
                      break;
                    case -1:
                        str = "镶嵌宝石，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        str = "镶嵌宝石，服务器出错！（错误码：-2）";
                        break;
                    case -3:
                        str = "该孔已镶嵌宝石！";
                        break;
                    case -4:
                        str = "同种颜色的宝石只能镶嵌1颗！";
                        break;
                    case -5:
                        str = "角色等级不足，无法镶嵌该宝石！";
                        break;
                }
                if (str != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, str, CommonText.textColors[7]));
                }
            }
        }
    }

    /// <summary>
    /// Removes the stone from one hole of a slot. The reply reports which currency the removal cost
    /// and how much, and the -4 tip uses that same currency type to name what is lacking.
    /// </summary>
    public void StonesRemoved(bool isReq, int iPosition, int iHole, Message reMsg = null)
    {
        if (isReq)
        {
            Message ms = new Message(1104);
            ms.PutByte((byte)iPosition);
            ms.PutByte((byte)iHole);
            ms.Send();
            Debuger.Log(string.Format("请求摘除宝石===装备部位={0}，摘除孔={1}；", iPosition, iHole));
			MessageHandler.EnableSendingStatus(11104);
        }
        else
        {
            if (reMsg != null)
            {
                string str = null;
                short result = reMsg.GetShort();
                int equip_pos = reMsg.GetByte();
                int stone_hole = reMsg.GetByte();
                // The money type is cast to EnumEconomicValue and also used as an index into
                // strEnumEconomicValue, so it must be in range for both.
                int useMoneyType = reMsg.GetByte();
                int useMoneyCount = reMsg.GetInt();
                Debuger.Log(string.Format("摘除宝石====result={0},装备部位={1}，摘除孔={2}，花费货币类型{3}，数量{4}；"
                        , result, equip_pos, stone_hole, useMoneyType, useMoneyCount));
				
                FullScreenGUI fullScreenGui = (FullScreenGUI)Control.guiManager.FindGUI((int)EnumManager.EnumGUIType.XingDong);
				EquipStrengthenGUI equipStrengthenGUI = null;
                if (fullScreenGui != null)
                {
                    equipStrengthenGUI = (EquipStrengthenGUI)fullScreenGui.GetGUIByID((int)EnumManager.EnumGUIType.XingDong_ZhuangBeiDaZao);
                }
				
				switch(result)
                {
                    case 0:
                      Control.audioManager.PlaySound("yx_ui_baoshicc", 0, 0);
                      Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "宝石摘除成功！", false));
                      if (equipStrengthenGUI != null)
                      {
                        equipStrengthenGUI.UpdateStonesData(false, equip_pos);
                      }

                      // The reported cost is subtracted from whichever currency the server named.
                      PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)useMoneyType, -useMoneyCount, 1);

                      CheckWitchCanDevelop();
                      CalCulateEquipTotalScore();
					
                      // Records the spend for statistics with the currency's display name from
                      // strEnumEconomicValue.
                      Statistics.UseCoins(
                          "[宝石摘除]", //类型
                          1, //数量
                          EnumManager.strEnumEconomicValue[useMoneyType], //消耗物品ID
                          useMoneyCount //价格
                      );
                      break;
                    case -1:
                        str = "拆除宝石，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        str = "拆除宝石，服务器出错！（错误码：-2）";
                        break;
                    case -3:
                        str = "背包已满，无法摘除！";
                        break;
                    case -4:
                        str = EnumManager.strEnumEconomicValue[useMoneyType] + "不足！";
                        break;
                }
                if (str != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, str, CommonText.textColors[7]));
                }
            }
        }
    }

    /// <summary>
    /// Sends three stone guids to combine. On success only the compose view is told, with the new
    /// id, icon, quality and name, and no slot data, flags or score change here.
    /// </summary>
    public void StonesCompose(bool isReq, long guid1, long guid2, long guid3, Message reMsg = null)
    {
        if (isReq)
        {
            Message ms = new Message(1105);
			ms.PutLong(guid1);
            ms.PutLong(guid2);
            ms.PutLong(guid3);
            ms.Send();
			MessageHandler.EnableSendingStatus(11105);
			Debuger.Log(string.Format("请求宝石合成===宝石{0}，宝石{1}，宝石{2}；", guid1, guid2, guid3));
			// Same package flag as the star-burning request: set on send, cleared only on an error
			// reply.
			PackageManager.isNextPackChangeNotPost = true;
		}
        else
        {
            if (reMsg != null)
            {
                string str = null;
                short result = reMsg.GetShort();
				// All fields after the result code are read whatever the result, so the reply
				// always carries them.
				long guid_1 = reMsg.GetLong();
                long guid_2 = reMsg.GetLong();
                long guid_3 = reMsg.GetLong();
                long newPropId = reMsg.GetLong();//合成得到宝石id
                string strIcon = reMsg.GetString();
                int iQuality = reMsg.GetByte();
                string strName = reMsg.GetString();
                Debuger.Log(string.Format("宝石合成====result={0},宝石{1}，宝石{2}，宝石{3}；"
                        , result, guid_1, guid_2, guid_3));

                FullScreenGUI pbasGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)EnumManager.EnumGUIType.XingDong);
                EquipStrengthenGUI equipStrengthenGUI = null;
                StonesComposeGUI stonesComposeGUI = null;
                if (pbasGUI != null)
                {
                    equipStrengthenGUI = (EquipStrengthenGUI)pbasGUI.GetGUIByID((int)EnumManager.EnumGUIType.XingDong_ZhuangBeiDaZao);
                    stonesComposeGUI = (StonesComposeGUI)pbasGUI.GetGUIByID((int)EnumManager.EnumGUIType.XingDong_StonesCompose);
                }

                switch (result)
                {
                    case 0:
                        Control.audioManager.PlaySound("yx_ui_chenggonghc", 0, 0);
                        if (stonesComposeGUI != null)
                        {
                            //播放合成宝石动画
                            stonesComposeGUI.ComposeSuccess(newPropId, strIcon, iQuality, strName);
                        }

                        break;
                    case -1:
                        str = "宝石合成，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        str = "宝石合成，服务器出错！（错误码：-2）";
                        break;
                    case -3:
                        str = "同等级宝石才能进行合成！";
                        break;
                    case -4:
                        str = "背包已满，无法合成！";
                        break;
                    case -5:
                        str = "宝石已到最高等级！";
                        break;
                }
                if (str != null)
                {
                    // On an error the flag is cleared, the tip is shown, and the compose view is
                    // told through ComposeFailed.
                    PackageManager.isNextPackChangeNotPost = false;
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, str, CommonText.textColors[7]));
                    if (stonesComposeGUI != null)
                    {
                        stonesComposeGUI.ComposeFailed();
                    }
                }
            }
        }
    }

	//【请求||广播装备聚灵属性】position 当前正试穿装备的部位
    public void EquipJuLing(bool isReq, int position, Message reMsg = null)
    {
        if (isReq)
        {
            Message ms = new Message(1108);
            // Only the slot is sent; the server chooses the attribute that is gathered.
            ms.PutByte((byte)position);//发送正在试穿装备的部位信息
            ms.Send();
            MessageHandler.EnableSendingStatus(11108);
            Debuger.Log("请求为身着装备部位" + position + "聚灵======");
        }
        else
        {
            if (reMsg != null)
            {
                string str = null;
                short result = reMsg.GetShort();
                Debuger.Log("装备聚灵====result=" + result + "；");
                FullScreenGUI pbasGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)EnumManager.EnumGUIType.XingDong);
				EquipStrengthenGUI equipStrengthenGUI = null;
                if (pbasGUI != null)
                {
                    equipStrengthenGUI = (EquipStrengthenGUI)pbasGUI.GetGUIByID((int)EnumManager.EnumGUIType.XingDong_ZhuangBeiDaZao);
                }
                switch(result)
                {
                      case 0:
                        // The payload is present only for result 0: slot, gold spent, attribute
                        // type, quality, level and value, then the new JuLing count and gold
                        // requirement. Here both of those arrive as ints and replace the static
                        // values.
                        int iEquipPos = reMsg.GetByte();
                        int useJinbi = reMsg.GetInt();
                        int fengLingType = reMsg.GetByte();
                        int fengLingLv = reMsg.GetByte();
                        int attrLevel = reMsg.GetShort();
                        int attrValue = reMsg.GetInt();
                        iJuLingCiShu = reMsg.GetInt();
                        iJuLingJinBi = reMsg.GetInt();
                                
                        // The sound is picked by quality: Silver and Gold each get their own cue,
                        // and any other quality gets the plain success cue.
                        if (fengLingLv == EnumManager.iEnumQuality[(int)EnumManager.EnumQuality.Silver])
                        {
                            Control.audioManager.PlaySound("yx_ui_jingxi1", 0, 0);
                        }
                        else if (fengLingLv == EnumManager.iEnumQuality[(int)EnumManager.EnumQuality.Gold])
                        {
                            Control.audioManager.PlaySound("yx_ui_jingxi2", 0, 0);
                        }
                        else
                        {
                            Control.audioManager.PlaySound("yx_ui_chenggong_1", 0, 0);
                        }
                                
                        // The gold cost is subtracted locally and then logged for statistics as a
                        // JinBi spend.
                        PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.JinBi, -useJinbi, 1);
                                
                                Statistics.UseCoins(
                                    "[装备聚灵消耗]", //类型
                                    1, //数量
                                    "金币", //消耗物品ID
                                    useJinbi //价格
                                );
                                
                        // The new attribute goes into hole 0 of that slot's FengLing array. A slot
                        // whose array was never created skips this write, though the gold is still
                        // deducted.
                        if ((DressEquipDevelop != null) && (DressEquipDevelop[iEquipPos - 1] != null) && (DressEquipDevelop[iEquipPos - 1].aFengLingAttr != null))
                        {
                            DressEquipDevelop[iEquipPos - 1].aFengLingAttr[0] = new Props.FengLingAttr();
                            DressEquipDevelop[iEquipPos - 1].aFengLingAttr[0].iHole = 0;
                            DressEquipDevelop[iEquipPos - 1].aFengLingAttr[0].iType = fengLingType;
                            DressEquipDevelop[iEquipPos - 1].aFengLingAttr[0].iValue = attrValue;
                            DressEquipDevelop[iEquipPos - 1].aFengLingAttr[0].iQuality = fengLingLv;
                            DressEquipDevelop[iEquipPos - 1].aFengLingAttr[0].iLevel = attrLevel;
                        }

                        // The open upgrade view is pointed at the worn item in that slot again so
                        // it shows the new data. Only the upgrade flags are rechecked afterwards,
                        // not the score.
                        if (equipStrengthenGUI != null)
                        {
                            equipStrengthenGUI.SetTargetEquip(DressEquip[iEquipPos - 1]);
                        }
                        CheckWitchCanDevelop();
                        break;
                   case -1:
                        str = "装备聚灵，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        str = "装备聚灵，服务器出错！（错误码：-2）";
                        break;
                    case -3:
                        str = "金币不足！";
                        break;
                    case -4:
                        str = "已存在一条属性，请先提炼！";
                        break;
                    case -5:
                        str = "今日聚灵次数已用完！";
                        break;
                }
                if (str != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, str, CommonText.textColors[7]));
                }
            }
        }
    }
    //【请求||广播提炼灵气】position 装备部位
    public void EquipLingQiTiLian(bool isReq, int position, Message reMsg)
    {
        // Unlike the other handlers, reMsg has no default here, so callers must pass it even for
        // requests.
        if (isReq)
        {
            Message ms = new Message(1109);
            ms.PutByte((byte)position);//发送正在试穿装备的部位信息
            ms.Send();
            MessageHandler.EnableSendingStatus(11109);
            Debuger.Log("请求提炼装备部位" + position + "刚召唤出来的灵气======");
        }
        else
        {
            if (reMsg != null)
            {
                string str = null;
                short result = reMsg.GetShort();
                Debuger.Log("提炼灵气====result=" + result + "；");
                FullScreenGUI pbasGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)EnumManager.EnumGUIType.XingDong);
				EquipStrengthenGUI equipStrengthenGUI = null;
                if (pbasGUI != null)
                {
                    equipStrengthenGUI = (EquipStrengthenGUI)pbasGUI.GetGUIByID((int)EnumManager.EnumGUIType.XingDong_ZhuangBeiDaZao);
                }
                switch(result)
                {
                    case 0:
                        int iEquipPos = reMsg.GetByte();
                        // The LingQi gained by refining is added to the player's balance.
                        int fengLingLingQi = reMsg.GetInt();
						
                        //更新聚灵获取的灵气
                        PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.LingQi, fengLingLingQi, 1);
                                
                        // Hole 0 is reset to an empty attribute; the other holes keep their
                        // values.
                        if ((DressEquipDevelop != null) && (DressEquipDevelop[iEquipPos - 1] != null) && (DressEquipDevelop[iEquipPos - 1].aFengLingAttr != null))
                        {
                            DressEquipDevelop[iEquipPos - 1].aFengLingAttr[0] = new Props.FengLingAttr();
                            DressEquipDevelop[iEquipPos - 1].aFengLingAttr[0].iHole = 0;
                        }
                        if (equipStrengthenGUI != null)
                        {
                            equipStrengthenGUI.SetTargetEquip(DressEquip[iEquipPos - 1]);
                        }
                        CheckWitchCanDevelop();
                        break;
                    case -1:
                        str = "提炼灵气，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        str = "提炼灵气，服务器出错！（错误码：-2）";
                        break;
                    case -3:
                        str = "该装备无属性可被提炼成灵气！";
                        break;
                    case -4:
                        str = "您拥有的灵气值已达上限！";
                        break;
                }
                if (str != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, str, CommonText.textColors[7]));
                }
            }
        }
    }
    //【请求||广播装备封灵】position 装备部位，iHole 封灵孔
    public void EquipFengLing(bool isReq, int position, int iHole, Message reMsg = null)
    {
        if (isReq)
        {
            Message ms = new Message(1110);
            ms.PutByte((byte)position);//发送正在试穿装备的部位信息
            ms.PutByte((byte)iHole);//发送正在试穿装备的孔信息
            ms.Send();
            MessageHandler.EnableSendingStatus(11110);
            Debuger.Log("请求对装备部位" + position + "的孔" + iHole + "进行封灵===========");
        }
        else
        {
            if (reMsg != null)
            {
                string str = null;
                short result = reMsg.GetShort();
                Debuger.Log("装备封灵====result=" + result + "；");
                FullScreenGUI pbasGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)EnumManager.EnumGUIType.XingDong);
				EquipStrengthenGUI equipStrengthenGUI = null;
                if (pbasGUI != null)
                {
                    equipStrengthenGUI = (EquipStrengthenGUI)pbasGUI.GetGUIByID((int)EnumManager.EnumGUIType.XingDong_ZhuangBeiDaZao);
                }
                switch(result)
                {
                    case 0:
                        Control.audioManager.PlaySound("yx_ui_chenggong_1", 0, 0);
                        // The success payload order is slot, hole, LingQi, attribute level, a byte
                        // stored into iType, value, then quality.
                        int iEquipPos = reMsg.GetByte();
                        int iCurHole = reMsg.GetByte();
                        int fengLingLingQi = reMsg.GetInt();
                        int attrLevel = reMsg.GetShort();
                        int sillLv = reMsg.GetByte();
                        int attrValue = reMsg.GetInt();
                        int quality = reMsg.GetByte();
                        // In this reply the LingQi amount is added, not subtracted.
                        PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.LingQi, fengLingLingQi, 1);
                                
                        if ((DressEquipDevelop != null) && (DressEquipDevelop[iEquipPos - 1] != null) && (DressEquipDevelop[iEquipPos - 1].aFengLingAttr != null))
                        {
                            // The chosen hole gets the level, value, quality and the byte read as
                            // sillLv in iType, and hole 0 is then reset to empty. The target hole
                            // must already exist: a hole left null at init throws
                            // NullReferenceException here.
                            DressEquipDevelop[iEquipPos - 1].aFengLingAttr[iCurHole].iLevel = attrLevel;
                            DressEquipDevelop[iEquipPos - 1].aFengLingAttr[iCurHole].iType = sillLv;
                            DressEquipDevelop[iEquipPos - 1].aFengLingAttr[iCurHole].iValue = attrValue;
                            DressEquipDevelop[iEquipPos - 1].aFengLingAttr[iCurHole].iQuality = quality;

                            DressEquipDevelop[iEquipPos - 1].aFengLingAttr[0] = new Props.FengLingAttr();
                            DressEquipDevelop[iEquipPos - 1].aFengLingAttr[0].iHole = 0;
                        }

                        if (equipStrengthenGUI != null)
                        {
                             // Re-targets the view at the worn item, then the flags and the score
                             // are refreshed because the hole's value changed.
                             equipStrengthenGUI.SetTargetEquip(DressEquip[iEquipPos - 1]);
                        }
                        CheckWitchCanDevelop();
                        CalCulateEquipTotalScore();
                        break;
                   case -1:
                        str = "装备封灵，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        str = "装备封灵，服务器出错！（错误码：-2）";
                        break;
                    case -3:
                        str = "该孔不可封灵！";
                        break;
                    case -4:
                        str = "已存在相同属性！";
                        break;
                }
                if (str != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, str, CommonText.textColors[7]));
                }
            }
        }
    }

    //【请求||广播装备灵性属性】adorn 装备部位 gemstoneSequencenumber可封灵的属性顺序
    public void LevelUpLingXing(bool isReq, int position, int iHole, Message reMsg = null)
    {
        if (isReq)
        {
            Message ms = new Message(1111);
            ms.PutByte((byte)position);//装备部位adorn
            // The hole number is sent as a byte after the slot, the same layout as the FengLing
            // request.
            ms.PutByte((byte)iHole);//封灵属性的序列号
            ms.Send();
            MessageHandler.EnableSendingStatus(11111);
            Debuger.Log("请求提升装备部位" + position + "，孔" + iHole + "的灵性等级===========");
        }
        else
        {
            if (reMsg != null)
            {
                string str = null;
                short result = reMsg.GetShort();
                Debuger.Log("提升封灵属性等级====result=" + result + "；");
                FullScreenGUI pbasGUI = (FullScreenGUI)Control.guiManager.FindGUI((int)EnumManager.EnumGUIType.XingDong);
				EquipStrengthenGUI equipStrengthenGUI = null;
                if (pbasGUI != null)
                {
                    equipStrengthenGUI = (EquipStrengthenGUI)pbasGUI.GetGUIByID((int)EnumManager.EnumGUIType.XingDong_ZhuangBeiDaZao);
                }
                switch(result)
                {
                    case 0:
                        // The payload order is slot, hole, new level, new value, then the LingQi
                        // cost.
                        int iEquipPos = reMsg.GetByte();
                        int iCurHole = reMsg.GetByte();
                        int sealLv = reMsg.GetShort();
                        int attrValue = reMsg.GetInt();
                        int fengLingLingQi = reMsg.GetInt();

                        // Here the LingQi amount is subtracted as the cost of the level-up.
                        PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.LingQi, -fengLingLingQi, 1);
                                
                        if ((DressEquipDevelop != null) && (DressEquipDevelop[iEquipPos - 1] != null) && (DressEquipDevelop[iEquipPos - 1].aFengLingAttr != null))
                        {
                            // Only the value and the level change; the hole's type and quality
                            // stay as they were.
                            DressEquipDevelop[iEquipPos - 1].aFengLingAttr[iCurHole].iValue = attrValue;
                            DressEquipDevelop[iEquipPos - 1].aFengLingAttr[iCurHole].iLevel = sealLv;
                        }
                        if (equipStrengthenGUI != null)
                        {
                            equipStrengthenGUI.SetTargetEquip(DressEquip[iEquipPos - 1]);
                        }
                        CheckWitchCanDevelop();
                        CalCulateEquipTotalScore();
                        break;
                    case -1:
                        str = "提升封灵属性等级，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        str = "提升封灵属性等级，服务器出错！（错误码：-2）";
                        break;
                    case -3:
                        str = "灵气不足！";
                        break;
                    case -4:
                        str = "角色等级不足，无法继续升级！";
                        break;
                    case -5:
                        str = "该条属性已升至满级！";
                        break;
                }
                if (str != null)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, str, CommonText.textColors[7]));
                }
            }
        }
    }
	
	//[--------------------------------------装备数据--------------------------------------]

    
    //装备数据录入
    private Props ReadDressEquipFromMsg(Message ms)
    {
        Props tempEquip = new Props();
        // An iWeiZhi of -1 marks an item that sits in no bag cell. The reads below must follow the
        // server's record field by field, since each Get advances the same message cursor.
        tempEquip.iWeiZhi = -1;
		
        tempEquip.id = ms.GetLong();
        tempEquip.iPropsId = ms.GetInt();
        tempEquip.strName = ms.GetString();
        tempEquip.iQuality = ms.GetByte();
        tempEquip.strPictureName = ms.GetString();
        tempEquip.strModel = ms.GetString();
        tempEquip.strDes = ms.GetString();
        tempEquip.iBigType = ms.GetShort();
        tempEquip.iSecondType = ms.GetShort();
        tempEquip.iThirdType = ms.GetShort();
        // This position picks the body slot in InitDressEquipment, so it is 1-based.
        tempEquip.iPosition = ms.GetShort();
        tempEquip.iPropsLevel = ms.GetShort();
        tempEquip.iCurExp = ms.GetInt();
        tempEquip.iUpdateExp = ms.GetInt();
        // A non-positive next-level exp falls back to the current exp: current 500 with update 0
        // gives 500 for both.
        if (tempEquip.iUpdateExp <= 0)
        {
            tempEquip.iUpdateExp = tempEquip.iCurExp;
        }
        tempEquip.iPlayerLevel = ms.GetShort();
        short professionCount = ms.GetShort();
        // Profession names are joined with a trailing space, so two professions give "A B ". With
        // a count of 0, both profession fields keep the values a new Props starts with.
        if (professionCount > 0)
        {
			tempEquip.aProfessionTypes = new int[professionCount];
			tempEquip.strProfessionNames = string.Empty;
			for (int i = 0; i < professionCount; i++)
			{
				int profession = ms.GetInt();
				tempEquip.aProfessionTypes[i] = profession;
				// The profession value is used directly as an index into strEnumProfessor, so it
				// must lie within that array.
				tempEquip.strProfessionNames += EnumManager.strEnumProfessor[profession] + " ";
			}
        }
		tempEquip.iSuitID = ms.GetInt();//装备套装ID
        int bind = ms.GetByte();
        tempEquip.iBinDing = (EnumManager.EnumBinDing)bind;//装备绑定性
        // Equipment never stacks, so the current and maximum stack are both 1.
        tempEquip.iCurStack = 1;
        tempEquip.iMaxStack = 1;
        tempEquip.iYinBi = ms.GetInt();
        tempEquip.iJinBi = ms.GetInt();
        int baseAttrCount = ms.GetShort();
        // Base attributes arrive as byte type and int value pairs, and each pair is handed to
        // SetBaseAttr.
        for (int i = 0; i < baseAttrCount; i++)
        {
            int tempType = ms.GetByte();
            int tempValue = ms.GetInt();
            tempEquip.SetBaseAttr(tempType, tempValue);
        }
        tempEquip.iLimitTime = ms.GetInt();

        // A positive time limit starts a timer event tied to this item's guid and registers it
        // with the event timer manager. A limit of 0 or less registers nothing.
        if (tempEquip.iLimitTime > 0)
        {
            tempEquip.limitTimeEvent = new PropsLimitTimeEvent(tempEquip.iLimitTime, true);
            tempEquip.limitTimeEvent.SetPropsGuid(tempEquip.id);
            Control.eventTimerManager.Add(tempEquip.limitTimeEvent);
        }

        tempEquip.isCanBeUse = true;
        return tempEquip;
    }


    /// <summary>
    /// Reads the score factor table: a short count, then for each entry a byte attribute type, a
    /// float factor and a note string. The note is read only to keep the file cursor aligned. If
    /// CheckFile fails, the dictionary stays empty, and Close runs in both cases.
    /// </summary>
    public void InitEquipScoreFactor()
    {
        dicEquipScoreFactor = new Dictionary<int, float>();
        FileIO tempFile = new FileIO("ti_shuxing_xishu.dat", true);
        if (tempFile.CheckFile())
        {
            int iCount = tempFile.GetShort();
            Debuger.Log("InitEquipScoreFactor【装备评分系数表】 = " + iCount);
            for (int i = 0; i < iCount; i++)
            {
                byte type = tempFile.GetByte();
                float percentage = tempFile.GetFloat();
                string note = tempFile.GetString();
                // A type listed twice in the file makes Dictionary.Add throw ArgumentException and
                // stops the load part way.
                dicEquipScoreFactor.Add(type, percentage);
            }
        }
        tempFile.Close();
    }

    //计算基础属性对应的装备评分
    public int CalCulateAttrScore(int iType, int iValue)
    {
        // Loads lazily. An empty table also passes this test, so a missing or empty file causes a
        // reload attempt on every call.
        if (dicEquipScoreFactor == null || dicEquipScoreFactor.Count <= 0)
        {
            Control.equipmentManager.InitEquipScoreFactor();
        }

        // Types without a factor score 0.
        if (!dicEquipScoreFactor.ContainsKey(iType))
        {
            return 0;
        }

        //获取当前类型对应的系数
        float fFactor = dicEquipScoreFactor[iType];
        float fValue = iValue;
        // Every listed type returns floor(value × factor): type 3 with value 150 and factor 0.35
        // gives floor(52.5) = 52. Negative products round down, so -52.5 gives -53. Types not
        // listed score 0 even when the file has a factor for them.
        switch(iType)
        {
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 13:
                return (int)Mathf.Floor(fValue * fFactor);
            case 14:
            case 16:
                return (int)Mathf.Floor(fValue * fFactor);
            case 15:
            case 17:
            case 18:
            case 19:
            case 20:
                return (int)Mathf.Floor(fValue * fFactor);
            case 31:
                return (int)Mathf.Floor(fValue * fFactor);
            default:
                return 0;
        }
    }
    
    public void CalCulateEquipTotalScore()
    {
        // With no slot array yet, the player's score is left as it was.
        if (DressEquip == null || DressEquip.Length <= 0)
        {
            return;
        }
        //计算总装备评分
        int iEuqipScore = 0;
        // Sums each slot's iEquipScore; empty placeholders contribute whatever their own field
        // holds.
        for (int i = 0; i < DressEquip.Length; i++)
        {
            if (DressEquip[i] == null)
            {
                continue;
            }
            iEuqipScore += DressEquip[i].iEquipScore;
        }

        //计算套装评分
        int iSuitScore = 0;
        //相同套装只计算一次套装评分
        Dictionary<int, int> dicRemoveRepeat = new Dictionary<int, int>();
        // For each suit id above 0, the first slot seen adds 0 and each later slot adds its
        // iEquipSuitScore, and these sums are subtracted from the total. For example, three slots
        // of suit 7 with suit scores 20, 20 and 20 give 0 + 20 + 20 = 40 subtracted.
        for (int i = 0; i < DressEquip.Length; i++)
        {
            if (DressEquip[i] != null && DressEquip[i].iSuitID > 0)
            {
                if (dicRemoveRepeat.ContainsKey(DressEquip[i].iSuitID))
                {
                    dicRemoveRepeat[DressEquip[i].iSuitID] += DressEquip[i].iEquipSuitScore;
                }
                else
                {
                    dicRemoveRepeat.Add(DressEquip[i].iSuitID, 0);
                }
            }
        }
        foreach (KeyValuePair<int, int> val in dicRemoveRepeat)
        {
            iSuitScore += val.Value;
        }
        //装备战斗力：重复的套装评分不计入
        PlayerManager.player.iEuqipScore = iEuqipScore - iSuitScore;
        // The result is written straight to the player; nothing is returned.
        Debuger.Log("计算玩家装备总战力 = "+PlayerManager.player.iEuqipScore);
    }

    public bool CheckSuitAttrEnable(int iSuitID, int iNeedCount, int iPosition)
    {
        if (iSuitID <= 0 || DressEquip == null || DressEquip.Length <= 0)
        {
            return false;
        }
        // iCount starts at 1 to count the piece at iPosition itself, whether or not it is worn.
        // Other worn pieces (id above 0) with the same suit id are then added: a need of 3 with
        // two matching pieces in other slots gives 3 and returns true.
        int iCount = 1;
        //非当前提升部位的情况下
        foreach (Props equip in DressEquip)
        {
            if (equip == null || equip.id <= 0)
            {//无道具
                continue;
            }

            if (equip.iPosition != iPosition && equip.iSuitID == iSuitID)
            {
                iCount++;
            }
        }
        if (iCount >= iNeedCount)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The develop tables load on first use (here and in Props.CalCulateTotalAttr).
    /// </summary>
    public static void LoadDevelopTables()
    {
        // Each table is built only while it is still null, so repeated calls are cheap.
        // tableEquipSuit is not created here.
        if (tableStrengthen == null) { tableStrengthen = new TableStrengthen(); }
        if (tableHitStars == null) { tableHitStars = new TableHitStars(); }
        if (tableFengLing == null) { tableFengLing = new TableFengLing(); }
        if (tableRemoveStone == null) { tableRemoveStone = new TableRemoveStone(); }
    }

    public void CheckWitchCanDevelop()
    {
        // Returns early, leaving iCanDevelopCount and the notification untouched, if either array
        // is missing or empty.
        if (DressEquipDevelop == null || DressEquipDevelop.Length <= 0 || DressEquip == null || DressEquip.Length <= 0)
        {
            return;
        }

        // The count restarts from 0 on each call, and each worn slot can add up to four, one per
        // operation: two slots that can both strengthen and insert give 4. The final count goes to
        // the fight GUI's package button as its notification number.
        iCanDevelopCount = 0;
        LoadDevelopTables();

        for (int i = 0; i < DressEquipDevelop.Length; i++)
        {
            // Slots with no real item (id 0 or below) are skipped and keep their earlier flags.
            if (DressEquipDevelop[i] == null || DressEquip[i] == null || DressEquip[i].id <= 0)
            {
                continue;
            }
            //强化查询
            DressEquipDevelop[i].isCanStrengNow = tableStrengthen.CheckCanStreng(DressEquipDevelop[i].iCurStreng);
            // The strengthen and star checks pass the slot's current level, while the FengLing and
            // insert checks below pass the 0-based slot index instead.
            if (DressEquipDevelop[i].isCanStrengNow)
            {
                iCanDevelopCount++;
            }
            //打星查询
            DressEquipDevelop[i].isCanHitStarsNow = tableHitStars.CheckCanHitStars(DressEquipDevelop[i].iCurStarLevel);
            if (DressEquipDevelop[i].isCanHitStarsNow)
            {
                iCanDevelopCount++;
            }
            //灵性查询
            DressEquipDevelop[i].isCanFengLingNow = tableFengLing.CheckCanFengLing(i);
            if (DressEquipDevelop[i].isCanFengLingNow)
            {
                iCanDevelopCount++;
            }
            //镶嵌查询[在装备打造界面使用宝石镶嵌可镶嵌查询]
            DressEquipDevelop[i].isCanInsertNow = tableRemoveStone.CheckCanInsert(i);
            if (DressEquipDevelop[i].isCanInsertNow)
            {
                iCanDevelopCount++;
            }
        }
        //客户端进行ICON处理及数量处理
        Control.fightGUI.SetNotifyNum(BtnFunc.beibao, 0, iCanDevelopCount);
    }

    //--------------------
    public void Reset()
    {
        // Frees each slot's picture icon by name when a texture is loaded, then drops both arrays
        // and the counter. The loaded tables, the score factors and the JuLing values are static
        // and survive Reset.
        if (DressEquip != null)
        {
            for (int i = 0; i < DressEquip.Length; i++)
            {
                // Slots are read without a null test; InitDressEquipment fills every slot with at
                // least a placeholder.
                if (DressEquip[i].texPicture != null)
                {
                    //纹理释放
                    Resource.FreeIcon(DressEquip[i].strPictureName);
                    DressEquip[i].texPicture = null;
                }
            }
            DressEquip = null;
        }
        DressEquipDevelop = null;
        iCanDevelopCount = 0;
    }
}

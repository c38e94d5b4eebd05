/*
 * Keeps the client copy of the player's bag and warehouse as static arrays of slot objects, index
 * i holding slot position i + 1, and runs the server exchanges that change them. Most protocol
 * methods take isReq: true sends a request Message, false parses the reply in reMsg, shows a tip
 * on failure codes and updates the arrays or the player's currency. Server-pushed slot changes are
 * read by PackageChange, diffed against the arrays in PackageChangeWrite and then announced to
 * open windows by PackageChangeBroadCast. The quick HP-medicine button state is rebuilt from the
 * bag when medicine changes, and the cost and acquisition-route tables load lazily from data
 * files.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 背包管理类
/// </summary>
public class PackageManager
{
  	/// <summary>
  	/// Set by the first constructor and exposed through the Control property. The methods below
  	/// reach the game's managers through global::Control rather than through this field.
  	/// </summary>
  	private Control control;

    /// <summary>
    /// Raised when an init or slot-change reply for the bag reports -1 or -2, and cleared when a
    /// bag init succeeds. This class only writes it.
    /// </summary>
    public static bool isNeedUpdatePackage = false;
    /// <summary>
    /// Warehouse counterpart of isNeedUpdatePackage, raised and cleared at the same points for
    /// warehouse replies.
    /// </summary>
    public static bool isNeedUpdateWareHouse = false;

    /// <summary>
    /// Guids chosen by InitExtOrSellData for extraction or sale. PropsExtract sends them in its
    /// batch mode and leaves out any guid the caller passes in listRemove.
    /// </summary>
    public static List<long> listExtOrSellGuid;
    /// <summary>
    /// The same selection as listExtOrSellGuid, in the same order, kept as the live slot objects
    /// themselves rather than clones.
    /// </summary>
    public static List<Props> listExtOrSellProps;

    /// <summary>
    /// Bag slots: index i is the slot at server position i + 1. Empty slots hold a placeholder
    /// Props with only iWeiZhi set rather than null, and most lookups here treat an id of 0 or less
    /// as empty. Within this class it is filled by ReadPropsArrayFromMsg and set back to null by
    /// Reset.
    /// </summary>
    public static Props[] PackageProps; //背包数据
    /// <summary>
    /// Warehouse slots, laid out like PackageProps. PackageChangeWrite applies warehouse changes to
    /// this array but produces no chat notices, medicine checks or window broadcasts for them.
    /// </summary>
    public static Props[] WarehouseProps;//仓库数据

    /// <summary>
    /// Gate against a second HP-medicine request while one is in flight: UseHpMedicine clears it
    /// when it sends and sets it again when any reply arrives.
    /// </summary>
    public static bool isCanUseMedicine = true;
    /// <summary>
    /// Size value from the last successful bag init reply. The array length itself comes from a
    /// separate short read in ReadPropsArrayFromMsg.
    /// </summary>
    public static int PackageMaxSize;
    /// <summary>
    /// Size value from the last successful warehouse init reply, read the same way as
    /// PackageMaxSize.
    /// </summary>
    public static int WarehouseMaxSize;
    /// <summary>
    /// Diamond cost of each bag slot, keyed by the slot position it unlocks and filled from the
    /// expansion table by InitExpandCostData. HandleExpandPackage sums these to price an expansion.
    /// </summary>
    private Dictionary<byte, int> expandPackageCost;
    /// <summary>
    /// Warehouse counterpart of expandPackageCost, filled from the table rows whose type column
    /// matches the warehouse.
    /// </summary>
    private Dictionary<byte, int> expandWarehouseCost;
    /// <summary>
    /// Set when a move request is sent, so the slot-change notice that move causes adds no chat
    /// lines or gain popups. PackageChangeWrite clears it after handling one notice, and a failed
    /// move reply with a tip clears it too.
    /// </summary>
    public static bool isNextPackChangeNotPost = false;

    /// <summary>
    /// Backing field of CurSelectProps.
    /// </summary>
    private Props selectProps;

    /// <summary>
    /// Enhancement data of the item last shown in detail. ReadSelectPropsFromMsg replaces it with a
    /// new object on every detail reply and fills it only when the reply flags that such data
    /// exists.
    /// </summary>
    public static EquipmentManager.EquipDevelop SelectEquipDevelop;

    /// <summary>
    /// Per-instance HP medicine allowance: a left count of 0 blocks requests locally, each success
    /// decrements it while positive, and its fCD gives the cooldown applied after use.
    /// </summary>
    public static VIPPermission HP_Permission;
    /// <summary>
    /// Summary for the quick HP button: icon, total stack and level of the highest-level medicine
    /// group in the bag. It is null when the bag holds none, and CheckMedicineBtnUpdate rebuilds
    /// it.
    /// </summary>
    public static PropsBuffer HP_BUFF;

    /// <summary>
    /// HP medicines found in the bag at the last rebuild, referencing the live slot objects.
    /// UseHpMedicine picks a guid from it when the caller gives none.
    /// </summary>
    List<Props> MedicineList;
    /// <summary>
    /// Timer started with each HP request. It is registered with the event timer manager, and this
    /// class keeps only the reference.
    /// </summary>
    UseMedicineTimeEvent useMedicineTimeEvent;

    /// <summary>
    /// Acquisition routes per item id, built by LoadPropsDropInfo. An item with no route in the
    /// table has no key.
    /// </summary>
    public static Dictionary<int, List<DropInfo>> dicPropsDropInfo;

    /// <summary>
    /// Keeps the given Control for the Control property.
    /// </summary>
    public PackageManager(Control control)
    {
        this.control = control;        
    }

    /// <summary>
    /// Leaves control null until the Control property is set.
    /// </summary>
    public PackageManager()
    {
    }

	public Control Control 
	{
		get
		{
			return control;
		}
		set 
		{
			control = value;
		}
	}

    /// <summary>
    /// 初始化包裹
    /// </summary>
    public void InitPackageData(bool isReq, int iPackage, Message reMsg = null)
    {
        // Requests the full contents of one container, sending the container type as a single
        // byte. The else branch parses the matching reply.
        if (isReq)
        {
            Message ms = new Message(1300);
            ms.PutByte((byte)iPackage);
            ms.Send();
            global::Debuger.Log("请求初始化背包：" + iPackage);
        }
        else
        {
            if (reMsg != null)
            {
                string tipValue = null;
                // The result code and container type are read before the switch, so the failure
                // branches still know which container's refresh flag to raise.
                short re = reMsg.GetShort();//返回值
                byte iPackageType = reMsg.GetByte();//包裹类型

                global::Debuger.Log(string.Format("初始化背包===result={0},包裹类型{1}===", re, iPackageType));

                switch (re)
                {
                    // Success layout: a short read here as the size limit, then the two shorts and
                    // item records that ReadPropsArrayFromMsg consumes. The read order cannot
                    // change because every Get advances the message.
                    case 0:
                        //成功
                        FullScreenGUI fullGUI = (FullScreenGUI)global::Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
                        int iMaxSize = reMsg.GetShort();//最大格子数量                        
                        global::Debuger.Log("iPackageType = " + iPackageType + ", iMaxSize = " + iMaxSize);
                        //将协议中剩余数据【全部】写入包裹中————读取协议中的包裹数据，内部已处理为完整包裹格式
                        ReadPropsArrayFromMsg(reMsg, iPackageType);

                        // For the bag: clear the refresh flag, redraw the bag window, call
                        // Free3stones on an open stone-compose window, then rebuild the
                        // quick-medicine state, which reads the new PackageProps.
                        if (iPackageType == EnumManager.iEnumPackage[1])
                        {
                            //更新包裹显示
                            isNeedUpdatePackage = false;
                            PackageMaxSize = iMaxSize;
                            if (fullGUI != null)
                            {
                                if (fullGUI.GetPackageGUI() != null)
                                {
                                    fullGUI.GetPackageGUI().UpdatePackageShow(true);
                                }

                                if (fullGUI.GetGUIByID(GUIDef.GUI_StonesComposeGUI) != null)
                                {
                                    ((StonesComposeGUI)fullGUI.GetGUIByID(GUIDef.GUI_StonesComposeGUI)).Free3stones();
                                }
                            }
                            //快捷药瓶按钮
                            CheckMedicineBtnUpdate();
                        }
                        else if (iPackageType == EnumManager.iEnumPackage[2])
                        {
                            //更新仓库显示
                            isNeedUpdateWareHouse = false;
                            WarehouseMaxSize = iMaxSize;
                            if (fullGUI != null)
                            {
                                if (fullGUI.GetWareHouseGUI() != null)
                                {
                                    fullGUI.GetWareHouseGUI().InitToShow();
                                }
                            }
                        }
                        break;
                    // On -1 or -2 the matching refresh flag is raised and a tip is shown. Any
                    // other code leaves tipValue null, so nothing is shown and no flag changes.
                    case -1:
                        //操作失败
                        if (iPackageType == EnumManager.iEnumPackage[1])
                        {
                            tipValue = "获取包裹数据，操作失败！（错误码：-1）";
                            isNeedUpdatePackage = true;
                        }
                        else if (iPackageType == EnumManager.iEnumPackage[2])
                        {
                            tipValue = "获取仓库数据，操作失败！（错误码：-1）";
                            isNeedUpdateWareHouse = true;
                        }
                        break;
                    case -2:
                        //服务器出错
                        if (iPackageType == EnumManager.iEnumPackage[1])
                        {
                            tipValue = "获取包裹数据，服务器错误！（错误码：-2）";
                            isNeedUpdatePackage = true;
                        }
                        else if (iPackageType == EnumManager.iEnumPackage[2])
                        {
                            tipValue = "获取仓库数据，服务器错误！（错误码：-2）";
                            isNeedUpdateWareHouse = true;
                        }
                        break;
                }                

                //提示信息
                if (tipValue != null)
                {                    
                    global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tipValue, CommonText.textColors[7], false));
                }
            }
        }
    }

    #region  包裹相关接口

    //从协议中读取物品队列到指定包裹
    private void ReadPropsArrayFromMsg(Message msg, int iPackage)
    {
        // The first short is the container's slot count and the second the number of item records
        // that follow. For example, 30 and 2 give 30 slots, two of which are replaced by items
        // read from the message.
        int iMaxSize = msg.GetShort();//总些物品数量
        int iCurSize = msg.GetShort();//当前包裹格子数量

        // Every slot first gets a placeholder carrying only its 1-based position, so no slot in
        // the new array is null and later code can read its id.
        Props[] slots = new Props[iMaxSize];
        for (int i = 0; i < iMaxSize; i++)
        {
            //新建物品，其余数据协议没有给出
            slots[i] = new Props();
            slots[i].iWeiZhi = i + 1;
        }
        for (int j = 0; j < iCurSize; j++)
        {
            // Each record is read in full by ReadPropsFromMsg, which also starts an expiry timer
            // for time-limited items. The init reply carries no enhancement data, so
            // isHaveDevelopData is forced to false.
            Props prop = ReadPropsFromMsg(msg); //将协议数据写入到物品中
            prop.iFromWhere = (EnumManager.EnumFromWhere)iPackage;        
            prop.isHaveDevelopData = false; //包裹协议不会读取装备养成数据
            // Server positions are 1-based, so an item reported at iWeiZhi 5 lands in slots[4]. A
            // position of 0 or one above the slot count would throw here.
            slots[prop.iWeiZhi - 1] = prop;     //将物品放入包裹对应位置
        }

        // Before the old bag array is dropped, icons its entries hold are released and their
        // expiry timers are removed from the timer manager. Only the new entries' timers stay
        // registered.
        if (iPackage == EnumManager.iEnumPackage[1])
        {
            if (PackageProps != null)
            {
                for (int i = 0; i < PackageProps.Length; i++)
                {
                    if (PackageProps[i].texPicture != null)
                    {
                        Resource.FreeIcon(PackageProps[i].strPictureName);
                        PackageProps[i].texPicture = null;
                    }
                    if (PackageProps[i].limitTimeEvent != null)
                    {
                        global::Control.eventTimerManager.Del(PackageProps[i].limitTimeEvent);
                    }
                }
            }
            PackageProps = slots;
        }
        else if (iPackage == EnumManager.iEnumPackage[2])
        {
            // Warehouse replies get the same cleanup before WarehouseProps is replaced. A type
            // that matches neither container leaves both arrays untouched.
            if (WarehouseProps != null)
            {
                for (int i = 0; i < WarehouseProps.Length; i++)
                {
                    if (WarehouseProps[i].texPicture != null)
                    {
                        Resource.FreeIcon(WarehouseProps[i].strPictureName);
                        WarehouseProps[i].texPicture = null;
                    }
                    if (WarehouseProps[i].limitTimeEvent != null)
                    {
                        global::Control.eventTimerManager.Del(WarehouseProps[i].limitTimeEvent);
                    }
                }
            }
            WarehouseProps = slots;
        }
    }
    #endregion

    public Props ReadPropsFromMsg(Message ms)
    {
        // Reads one item record field by field. The order of Get calls is the layout shared by
        // init and change replies, so adding or reordering a read shifts every field after it.
        Props prop = new Props();
        prop.iWeiZhi = ms.GetShort();//物品位置
        prop.id = ms.GetLong();//GUID
        prop.iPropsId = ms.GetInt();//物品ID
        prop.strName = ms.GetString();//物品名称
        prop.iQuality = ms.GetByte();//物品颜色
        prop.strPictureName = ms.GetString();//物品图标
        prop.strModel = ms.GetString();//物品模型
        prop.strDes = ms.GetString();//物品描述
        prop.iBigType = ms.GetShort();//大类
        prop.iSecondType = ms.GetShort();//子类1
        prop.iThirdType = ms.GetShort();//子类2
        prop.iPosition = ms.GetShort();//穿戴位置
        prop.iPropsLevel = ms.GetShort();//等级
        prop.iCurExp = ms.GetInt();//当前经验
        prop.iUpdateExp = ms.GetInt();//升级经验
        // A non-positive level-up experience is replaced by the current experience, so progress
        // shows as full. For example, current 500 with an update value of 0 becomes 500/500.
        if (prop.iUpdateExp <= 0)
        {
            prop.iUpdateExp = prop.iCurExp;
        }//数据检查，适配装备数据不返回满级经验;—20150707
        prop.iPlayerLevel = ms.GetShort();//适合自色等级

        // A profession count of 0 leaves aProfessionTypes as the new Props has it, and
        // CheckFitProfessor skips the profession test when that list is null. Each listed type is
        // also turned into a name by indexing strEnumProfessor, with a trailing space after each
        // name.
        short iPlayerNum = ms.GetShort();
        if (iPlayerNum > 0)
        {
            prop.aProfessionTypes = new int[iPlayerNum];            
            prop.strProfessionNames = string.Empty;
            for (int i = 0; i < iPlayerNum; i++)
            {
                int iPlayerType = ms.GetInt();//适合角色
                prop.aProfessionTypes[i] = iPlayerType;
                prop.strProfessionNames += EnumManager.strEnumProfessor[iPlayerType] + " ";
            }
        }

        prop.iSuitID = ms.GetInt();//套装ID

        // The binding kind comes as one byte cast to EnumBinDing. It later decides whether the
        // item appears in the NPC-shop or auction lists.
        int ib = ms.GetByte();
        prop.iBinDing = (EnumManager.EnumBinDing)ib;//绑定类型
        prop.iCurStack = ms.GetShort();//当前叠加数量
        prop.iMaxStack = ms.GetShort();//最大叠加数量
        prop.iYinBi = ms.GetInt();//出售银币
        prop.iJinBi = ms.GetInt();//提炼金币

        // Base attributes arrive as a short count followed by byte type and int value pairs. The
        // equipment score is computed only after all of them are set.
        int iAttrNum = ms.GetShort();//基础属性数量
        global::Debuger.Log("基础属性条目：" + iAttrNum);
        for (int i = 0; i < iAttrNum; i++)
        {
            int iAttrType = ms.GetByte();
            int iAttrValue = ms.GetInt();
            
            prop.SetBaseAttr(iAttrType, iAttrValue);            
        }
        prop.CalCulateEquipScore();

        // A positive limit time starts a PropsLimitTimeEvent tagged with the item guid and
        // registers it; 0 means no limit and no timer. The code that later replaces slots removes
        // such timers, as ReadPropsArrayFromMsg, PackageChangeWrite and DeleteOnePropsByGuid do.
        prop.iLimitTime = ms.GetInt();//限时时间，0表示不限
        if (prop.iLimitTime > 0)
        {
            prop.limitTimeEvent = new PropsLimitTimeEvent(prop.iLimitTime, true);
            prop.limitTimeEvent.SetPropsGuid(prop.id);
            global::Control.eventTimerManager.Add(prop.limitTimeEvent);
        }

        // isCanBeUse combines the level and profession checks, while isFitProfessor holds the
        // profession check alone. An item whose level is too high can therefore still count as
        // fitting the profession.
        prop.isCanBeUse = CheckPropsCanBeUse(prop);             //检查角色是否满足使用条件
        prop.isFitProfessor = CheckFitProfessor(prop);          //检查角色是否满足使您条件。-兼容交易系统

        return prop;
    }
    #region 扩容相关接口

    /// <summary>
    /// 获取扩容费用字段
    /// </summary>
    /// <param name="isInit"></param>
    public void InitExpandCostData(bool isInit)
    {
        // Loading is skipped when the bag cost table already has entries, so repeated calls read
        // the file once.
        if (isInit)
        {
            if (expandPackageCost != null && expandPackageCost.Count > 0)
            {
                return;
            }

            // Each row is a package-type byte, a slot-position byte and a diamond-cost short; rows
            // of any other type are read and ignored. A repeated position for the same type makes
            // Dictionary.Add throw.
            FileIO file = new FileIO("ti_kuorong.dat", true);
            if (file.CheckFile())
            {
                expandPackageCost = new Dictionary<byte, int>();
                expandWarehouseCost = new Dictionary<byte, int>();
                int rowCount = file.GetShort();
                for (int i = 0; i < rowCount; i++)
                {
                    byte bPackageType = file.GetByte();//包裹类型
                    byte bWeiZhi = file.GetByte();//扩充的位置
                    int iCost = file.GetShort();//消耗钻石数
                    if (bPackageType == EnumManager.iEnumPackage[1])
                    {
                        expandPackageCost.Add(bWeiZhi, iCost);
                    }
                    else if (bPackageType == EnumManager.iEnumPackage[2])
                    {
                        expandWarehouseCost.Add(bWeiZhi, iCost);
                    }
                }
            }
            // Close runs whether or not the file was found. If the file was missing, the
            // dictionaries are not created.
            file.Close();
        }
        else
        {
            // With isInit false both tables are released, and the next HandleExpandPackage loads
            // them again.
            if (expandPackageCost != null)
            {
                expandPackageCost.Clear();
                expandPackageCost = null;
            }
            if (expandWarehouseCost != null)
            {
                expandWarehouseCost.Clear();
                expandWarehouseCost = null;
            }
        }
    }

    /// <summary>
    /// 处理背包扩容
    /// </summary>
    /// <param name="iPackage">背包类型</param>
    /// <param name="iTWeiZhi">扩充到的位置大小</param>
    public void HandleExpandPackage(int iPackage, int iTWeiZhi)
    {
        // Makes sure the cost tables are loaded, through the shared manager instance, before
        // pricing. If loading failed or the target container has no data yet, the method returns
        // without a message.
        global::Control.packageManager.InitExpandCostData(true);
        int iDiamond = 0;
        if (iPackage == EnumManager.iEnumPackage[1])
        {
            if (expandPackageCost == null || PackageProps == null)
            {
                return;
            }

            // Prices every slot between the current length and the target. With 30 slots and a
            // target of 35, positions 31 to 35 are looked up and their costs added. Positions
            // missing from the table cost nothing, and a target at or below the current size costs
            // 0.
            for (int i = 0; i < iTWeiZhi - PackageProps.Length; i++)
            {
                // Positions are keyed as bytes to match the table's byte column.
                byte weiZhi = (byte)(1 + i + PackageProps.Length);
                if (expandPackageCost.ContainsKey(weiZhi))
                {
                    iDiamond += expandPackageCost[weiZhi];
                }
            }

        }
        else if (iPackage == EnumManager.iEnumPackage[2])
        {
            if (expandWarehouseCost == null || WarehouseProps == null)
            {
                return;
            }

            for (int i = 0; i < iTWeiZhi - WarehouseProps.Length; i++)
            {
                byte weiZhi = (byte)(1 + i + WarehouseProps.Length);
                if (expandWarehouseCost.ContainsKey(weiZhi))
                {
                    iDiamond += expandWarehouseCost[weiZhi];
                }
            }
        }

        // If the sum exceeds the player's diamonds, the shortage handler runs. Otherwise a
        // confirmation dialog shows the cost and target, and ExpandPackageQuestion carries the
        // container and target for the confirm action.
        if (iDiamond > PlayerManager.player.iDiamond)
        {
            global::Control.playerManager.HandleDiamondNotEnough();
        }
        else
        {
            ExpandPackageQuestion evt = new ExpandPackageQuestion();
            evt.SetData(iPackage, iTWeiZhi);
            QuestionGUI questiongui = new QuestionGUI(string.Format("是否花费{0}钻石扩容至{1}格？", iDiamond, iTWeiZhi), evt, false, -1f, true);
            global::Control.guiManager.OpenGUI(questiongui);
        }
    }

    /// <summary>
    /// 扩容一个背包或者仓库
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="reMsg"></param>
    public void ExpandPackage(bool isReq, int iPackage, int iWeiZhi, Message reMsg)
    {        
        // The request carries the container as a byte and the target slot count as an int. After
        // sending, MessageHandler.EnableSendingStatus is called with 11301.
        if (isReq)
        {
            Message ms = new Message(1301);
            ms.PutByte((byte)iPackage);
            ms.PutInt(iWeiZhi);
            ms.Send();
            global::Debuger.Log(this + ":ExpandPackage::请求扩充包" + iPackage + "至" + iWeiZhi + "格......."); // 调试日志
            MessageHandler.EnableSendingStatus(11301);
        }
        else
        {
            if (reMsg != null)
            {
                string tipValue = null;
                // The container byte follows the result code in every reply, and the -3 branch
                // uses it to choose between the bag and warehouse wording.
                short re = reMsg.GetShort();
                byte bPackage = reMsg.GetByte();
                switch (re)
                {
                    case 0:
                        // On success the reply gives the new total slot count and the diamonds
                        // spent. The cost is subtracted locally from the player's diamonds.
                        int iWZ = reMsg.GetInt();//扩充后背包格子总数
                        int iCost = reMsg.GetInt();//消耗
                        PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond, -iCost);

                        FullScreenGUI fullGUI = (FullScreenGUI)global::Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
                        //接收成功
                        if (bPackage == EnumManager.iEnumPackage[1])
                        {
                            global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "背包扩容成功！", false));
                            // Grows the bag locally instead of asking for a fresh init: a new
                            // array of iWZ placeholders is made and the old slot objects are
                            // copied into its front. For 30 old slots and iWZ 35, indices 0-29
                            // keep the existing items and 30-34 become empty slots numbered 31-35.
                            int iPackageProLen = PackageProps.Length;
                            Props[] tempPsCell = new Props[iPackageProLen];
                            tempPsCell = PackageProps;//中间值
                            PackageProps = new Props[iWZ];// 新的包裹容器
                            for (int i = 0; i < iWZ; i++)
                            {
                                PackageProps[i] = new Props();
                                PackageProps[i].iWeiZhi = i + 1;
                            }
                            for (int i = 0; i < iPackageProLen; i++)
                            {
                                PackageProps[i] = tempPsCell[i];
                            }
                            tempPsCell = null;//销毁中间值

                            if (fullGUI != null && fullGUI.GetPackageGUI() != null)//刷新显示
                            {
                                fullGUI.GetPackageGUI().UpdatePackageShow(true);
                            }
                        }
                        else if (bPackage == EnumManager.iEnumPackage[2])
                        {
                            global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "仓库扩容成功！", false));
                            // The warehouse is grown the same way, but only if it has been loaded.
                            // The success tip has already been shown either way.
                            if (WarehouseProps == null) return;
                            int iPackageProLen = WarehouseProps.Length;
                            Props[] tempPsCell = new Props[iPackageProLen];
                            tempPsCell = WarehouseProps;//中间值
                            WarehouseProps = new Props[iWZ];// 新的包裹容器
                            for (int i = 0; i < iWZ; i++)
                            {
                                WarehouseProps[i] = new Props();
                                WarehouseProps[i].iWeiZhi = i + 1;
                            }
                            for (int i = 0; i < iPackageProLen; i++)
                            {
                                WarehouseProps[i] = tempPsCell[i];
                            }
                            tempPsCell = null;//销毁中间值

                            if (fullGUI != null && fullGUI.GetWareHouseGUI() != null)//刷新显示
                            {
                                fullGUI.GetWareHouseGUI().InitToShow();
                            }

                        }
                        break;
                    case -1:
                        tipValue = "扩容操作失败！（错误码：-1）";
                        break;
                    case -2:
                        tipValue = "扩容服务器出错！（错误码：-2）";
                        break;
                    case -3:
                        if (bPackage == EnumManager.iEnumPackage[1])
                        {
                            tipValue = "背包格子数已达上限！";
                        }
                        else if (bPackage == EnumManager.iEnumPackage[2])
                        {
                            tipValue = "仓库格子数已达上限！";
                        }
                        break;
                    // -4 hands the diamond shortage to the player manager, so no tip is set here.
                    case -4:
                        global::Control.playerManager.HandleDiamondNotEnough();
                        break;

                }

                //提示信息
                if (tipValue != null)
                {
                    global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tipValue, CommonText.textColors[7], false));
                }
            }
        }
    }
    #endregion

    #region  包裹操作类接口

    /// <summary>
    /// 拆分一个物品实体————物品的堆叠拆分
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="iPackage"></param>
    /// <param name="iWeiZhi"></param>
    /// <param name="iNum"></param>
    /// <param name="reMsg"></param>
    public void SplitProps(bool isReq, int iPackage, int iWeiZhi, int iNum, Message reMsg = null)
    {       

        if (isReq)
        {
            // Request: the container as a byte, then the slot position and split amount as shorts.
            Message ms = new Message(1302);
            ms.PutByte((byte)iPackage);
            ms.PutShort((short)iWeiZhi);
            ms.PutShort((short)iNum);
            ms.Send();
            MessageHandler.EnableSendingStatus(11302);
            global::Debuger.Log(string.Format("请求拆分=====包裹{0}位置{1}数量{2}", iPackage, iWeiZhi, iNum));
        }
        else
        {
            if (reMsg != null)
            {
                string tipValue = null;
                // Only the success reply carries the container and positions; failures are handled
                // from the result code alone.
                short re = reMsg.GetShort();
                switch (re)
                {
                    case 0:
                        byte bPackage = reMsg.GetByte();//物品所在包裹类型
                        int iRequestPosition = reMsg.GetShort();//原物品位置
                        int iSplitNum = reMsg.GetShort();//拆分数量
                        long lNewGuid = reMsg.GetLong();//新物品guid
                        int iNewPosition = reMsg.GetShort();//返回的新物品位置
                        global::Debuger.Log(string.Format("拆分成功==包裹{0}位置{1}数量{2}，新物品guid为{3}，放入位置{4}；",
                            bPackage, iRequestPosition, iSplitNum, lNewGuid, iNewPosition));

                        //数据处理
                        if (bPackage == EnumManager.iEnumPackage[1])
                        {
                            // The source stack shrinks first. The source is then cloned into the
                            // new slot, and the clone's guid, position and stack are overwritten,
                            // so it inherits every other field. Example: 20 at position 3 split by
                            // 5 into position 7 leaves 15 at index 2 and a 5-item clone at index
                            // 6.
                            PackageProps[iRequestPosition - 1].iCurStack = PackageProps[iRequestPosition - 1].iCurStack - iSplitNum;

                            PackageProps[iNewPosition - 1] = PackageProps[iRequestPosition - 1].CloneSelf();
                            PackageProps[iNewPosition - 1].id = lNewGuid;
                            PackageProps[iNewPosition - 1].iWeiZhi = iNewPosition;
                            PackageProps[iNewPosition - 1].iCurStack = iSplitNum;

                            // Bag splits refresh the bag window and an open auction sell list.
                            // They also pass the source item to the medicine check, which rebuilds
                            // the quick button only if that item is an HP medicine.
                            FullScreenGUI guiFull = (FullScreenGUI)global::Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
                            if (guiFull != null && guiFull.GetPackageGUI() != null)//刷新显示
                            {
                                guiFull.GetPackageGUI().UpdatePackageShow(false);
                            }

                            AuctionMainGUI auctionMainGUI = (AuctionMainGUI)global::Control.guiManager.FindGUI(GUIDef.GUI_AuctionMainGUI);
                            if (auctionMainGUI != null)
                            {
                                auctionMainGUI.InitPlayerSellList(true);
                            }

                            //快捷药瓶按钮
                            CheckMedicineBtnUpdate(true, PackageProps[iRequestPosition - 1]);
                        }
                        else if (bPackage == EnumManager.iEnumPackage[2])
                        {
                            //数据处理
                            WarehouseProps[iRequestPosition - 1].iCurStack = WarehouseProps[iRequestPosition - 1].iCurStack - iSplitNum;

                            // Warehouse splits update the data the same way but refresh no window.
                            WarehouseProps[iNewPosition - 1] = WarehouseProps[iRequestPosition - 1].CloneSelf();
                            WarehouseProps[iNewPosition - 1].id = lNewGuid;
                            WarehouseProps[iNewPosition - 1].iWeiZhi = iNewPosition;
                            WarehouseProps[iNewPosition - 1].iCurStack = iSplitNum;

                        }

                        break;
                    case -1:
                        tipValue = "拆分物品，操作失败！（错误码：-1）";
                        break;

                    case -2:
                        tipValue = "拆分物品，服务器错误！（错误码：-2）";
                        break;

                    case -3:
                        tipValue = "空间不足，无法进行拆分！";
                        break;
                }

                //提示信息
                if (tipValue != null)
                {                    
                    global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tipValue, CommonText.textColors[7],false));
                }
            }
        }
    }

    /// <summary>
    /// 移动物品————目前只能移动物品，包含拆分物品，现还不接受交换物品------无位置参数，由服务器选择合适位置
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="iStackType">移动物品类型</param>
    /// <param name="iSWeiZhi">源位置</param>
    /// <param name="reMsg"></param>
    public void MoveProps(bool isReq, int iStackType, int iSWeiZhi, Message reMsg)
    {
        // Sends only the source container and position. The server chooses where the item goes and
        // reports the result through slot-change notices handled by PackageChange.
        if (isReq)
        {
            Message ms = new Message(1303);
            ms.PutByte((byte)iStackType);
            ms.PutShort((short)iSWeiZhi);
            ms.Send();
            MessageHandler.EnableSendingStatus(11303);
            global::Debuger.Log(string.Format("请求移动物品=====类型{0},源位置{1}", iStackType, iSWeiZhi));
            // Raised after sending, so the change notice caused by this move is applied without
            // chat lines or gain popups.
            isNextPackChangeNotPost = true;
        }
        else
        {
            if (reMsg != null)
            {
                string tipValue = null;
                short re = reMsg.GetShort();
                switch (re)
                {
                    // Success changes nothing locally. The container and position are read from
                    // the reply, but only the later change notice updates the arrays.
                    case 0:
                        byte bPackage = reMsg.GetByte();//物品所在的包裹类型
                        int iOPosition = reMsg.GetShort();//被移动物品位置
                        global::Debuger.Log("移动物品成功=====等待仓库、背包变动====");
                        break;
                    case -1:
                        tipValue = "移动物品，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        tipValue = "移动物品，服务器出错！（错误码：-2）";
                        break;
                    case -3:
                        tipValue = "空间不足，无法放入！";
                        break;
                }

                //提示信息
                if (tipValue != null)
                {                    
                    global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tipValue, CommonText.textColors[7], false));
                    // On a failure that shows a tip, the silence flag is dropped so the next
                    // change notice is reported normally. An unlisted result code leaves the flag
                    // set.
                    isNextPackChangeNotPost = false;
                }
            }      
        }
    }

    /// <summary>
    /// 整理背包物品
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="reMsg"></param>
    public void ArrangePackage(bool isReq, int iArrangeType, Message reMsg = null)
    {
        if (isReq)
        {
            // Asks the server to sort one container. Success only plays a sound and logs; the
            // sorted contents are not written here.
            Message ms = new Message(1304);
            ms.PutByte((byte)iArrangeType);
            ms.Send();
            MessageHandler.EnableSendingStatus(11304);
            global::Debuger.Log(string.Format("请求整理包裹==============={0}", iArrangeType));            
        }
        else
        {
            if (reMsg != null)
            {
                string tipValue = null;
                short re = reMsg.GetShort();
                switch (re)
                {
                    case 0:
                        global::Control.audioManager.PlaySound("yx_ui_beibaozl", 0f, 0f);
                        byte iPackage = reMsg.GetByte();
                        global::Debuger.Log(string.Format("整理包裹{0}操作成功，等待初始化协议----",iPackage));
                        break;
                    case -1:
                        tipValue = "自动整理，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        tipValue = "自动整理，服务器出错！（错误码：-2）";
                        break;
                }

                //提示信息
                if (tipValue != null)
                {                    
                    global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tipValue, CommonText.textColors[7], false));
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 接收仓库、背包商品实体变动协议
    /// </summary>
    /// <param name="reMsg"></param>
    public void PackageChange(Message reMsg)
    {
        if (reMsg != null)
        {
            // Handles a server-pushed list of changed slots: the result, the container byte, then
            // a count and that many item records.
            short re = reMsg.GetShort();
            int iPackage = reMsg.GetByte();
            Debuger.Log(string.Format("收到包裹变动协议========result={0},背包类型{1}",re,iPackage));
            switch (re)
            {
                case 0:
                    //成功
                    short iUpdateLength = reMsg.GetShort();//变动数量
                    global::Debuger.Log("变动格子总数：" + iUpdateLength);
                    // A count of zero or less returns before PackageChangeWrite, so a silence flag
                    // set by a move stays set for the next notice.
                    if (iUpdateLength <= 0) return;
                    Props[] updateProps = new Props[iUpdateLength];
                    for (int i = 0; i < updateProps.Length; i++)
                    {
                        // Each record is a full item whose position names the slot it replaces. A
                        // record whose id is 0 or less empties that slot.
                        updateProps[i] = ReadPropsFromMsg(reMsg);//读取格子物品
                        updateProps[i].iFromWhere = (EnumManager.EnumFromWhere)iPackage;
                        updateProps[i].isHaveDevelopData = false;//包裹变动协议中不存在养成属性数据                        
                    }
                    PackageChangeWrite(updateProps, iPackage);
                    break;
                // -1 and -2 raise the refresh flag of the named container so its data can be
                // requested again.
                case -1:
                case -2:
                    //更新期间退出，请求协议失败时————需修正包裹信息
                    if (iPackage == EnumManager.iEnumPackage[1])
                    {
                        isNeedUpdatePackage = true;
                    }
                    else if (iPackage == EnumManager.iEnumPackage[2])
                    {
                        isNeedUpdateWareHouse = true;
                    }
                    break;                
            }
        }
    }

    //包裹变动协议数据写入
    List<Props> listAdd;
    /// <summary>
    /// listAdd and listDel collect the gains and losses of one notice. They are fields so
    /// PackageChangeCombinTheSame can merge into them, and they are replaced at the start of every
    /// call.
    /// </summary>
    List<Props> listDel;
    private void PackageChangeWrite(Props[] writeProps, int bPackage)
    {
        listAdd = new List<Props>();
        listDel = new List<Props>();
        Props[] container = null;
        if (bPackage == EnumManager.iEnumPackage[1])
        {
            container = PackageProps;
        }
        else if (bPackage == EnumManager.iEnumPackage[2])
        {
            container = WarehouseProps;
        }

        // A container that has not been loaded turns the notice into a no-op.
        if (container == null) return;

        for (int i = 0; i < writeProps.Length; i++)
        {
            // Compares the stored slot with the incoming one by guid, treating an id of 0 or less
            // as empty. There are four cases: empty to filled records a gain, filled to empty a
            // loss, a different guid records both, and the same guid records the stack difference.
            int iWeiZhi = writeProps[i].iWeiZhi - 1;
            if (container[iWeiZhi].id <= 0 && writeProps[i].id > 0)
            {
                //增加，原本格子中无东西，现在添加
                Props changedProps = writeProps[i].CloneSelf();
                PackageChangeCombinTheSame(true, changedProps);
            }
            if (container[iWeiZhi].id > 0 && writeProps[i].id <= 0)
            {
                //删除，原本格子中有东西，现在清除
                Props changedProps = container[iWeiZhi].CloneSelf();
                PackageChangeCombinTheSame(false, changedProps);
            }
            if (container[iWeiZhi].id > 0 && writeProps[i].id > 0 && writeProps[i].id != container[iWeiZhi].id)
            {
                //交换位置，原本格子中有东西，现在和原有东西不一样
                Props changedProps = container[iWeiZhi].CloneSelf();
                PackageChangeCombinTheSame(false, changedProps);
                Props addedProps = writeProps[i].CloneSelf();
                PackageChangeCombinTheSame(true, addedProps);
            }
            if (container[iWeiZhi].id > 0 && writeProps[i].id > 0 && writeProps[i].id == container[iWeiZhi].id)
            {
                //格子2中有此物品,且和原来一样——进行属性值比对，之后刷新UI
                if (writeProps[i].iCurStack > container[iWeiZhi].iCurStack)
                {
                    //增加
                    Props changedProps = container[iWeiZhi].CloneSelf();
                    // For the same guid, a larger stack records only the increase; for example, 10
                    // to 14 adds a clone with stack 4. A smaller stack records the decrease, and
                    // an equal stack records nothing.
                    changedProps.iCurStack = writeProps[i].iCurStack - container[iWeiZhi].iCurStack;
                    PackageChangeCombinTheSame(true, changedProps);
                }
                else if (writeProps[i].iCurStack < container[iWeiZhi].iCurStack)
                {
                    //减少
                    Props changedProps = container[iWeiZhi].CloneSelf();
                    changedProps.iCurStack = container[iWeiZhi].iCurStack - writeProps[i].iCurStack;
                    PackageChangeCombinTheSame(false, changedProps);
                }
            }
            // The old item's expiry timer goes with it; the new entry brought its own when read.
            if (container[iWeiZhi].limitTimeEvent != null)
            {
                global::Control.eventTimerManager.Del(container[iWeiZhi].limitTimeEvent);
            }
            // The incoming object replaces the stored one. The loss clones were taken above,
            // before this overwrite, so they keep the old values.
            container[iWeiZhi] = null;
            container[iWeiZhi] = writeProps[i];
        }

        // Only bag changes produce chat lines, medicine checks, gain popups and the window
        // broadcast. Warehouse changes stop after the array update, apart from the flag reset at
        // the end.
        if (bPackage == EnumManager.iEnumPackage[1])
        {
            List<BroadCastTypes> lisTypes = new List<BroadCastTypes>();
            // Losses are reported before gains. Each entry also adds its three type codes to the
            // list passed to windows and the novice guide.
            for (int i = 0; i < listDel.Count; i++)
            {
                if (listDel[i] == null)
                {
                    continue;
                }
                if (!isNextPackChangeNotPost)
                {
                    string changeValue = "失去：" + ChatMessage.PropString(listDel[i].id, listDel[i].strName, listDel[i].iPropsId, listDel[i].iQuality) + "x" + listDel[i].iCurStack;
                    ChatSystemManager.HandleLoaclMessage(changeValue, ChatMessageChannel.EMSGTYPE_SYSTEM, false);
                }
                CheckMedicineBtnUpdate(true, listDel[i]);//检查更新快捷药品栏                
                BroadCastTypes broadcastType = new BroadCastTypes();
                broadcastType.iBigType = listDel[i].iBigType;
                broadcastType.iSecondType = listDel[i].iSecondType;
                broadcastType.iThirdType = listDel[i].iThirdType;
                lisTypes.Add(broadcastType);
            }

            // When anything was gained, it is reported in chat and checked for medicine, a nearly
            // full bag is warned about, gain popups may open, and the novice guide receives the
            // full gain list even when popups are suppressed.
            if (listAdd.Count > 0)
            {
                for (int i = 0; i < listAdd.Count; i++)
                {
                    if (listAdd[i] == null)
                    {
                        continue;
                    }
                    if (!isNextPackChangeNotPost)
                    {
                        string changeValue = "获得：" + ChatMessage.PropString(listAdd[i].id, listAdd[i].strName, listAdd[i].iPropsId, listAdd[i].iQuality) + "x" + listAdd[i].iCurStack;
                        ChatSystemManager.HandleLoaclMessage(changeValue, ChatMessageChannel.EMSGTYPE_SYSTEM, false);
                    }
                    CheckMedicineBtnUpdate(true, listAdd[i]);//检查更新快捷药品栏                  
                    BroadCastTypes broadcastType = new BroadCastTypes();
                    broadcastType.iBigType = listAdd[i].iBigType;
                    broadcastType.iSecondType = listAdd[i].iSecondType;
                    broadcastType.iThirdType = listAdd[i].iThirdType;
                    lisTypes.Add(broadcastType);
                }

                if (PackageProps != null)
                {
                    // Any gain that leaves one or no slots with id -1 shows a space warning.
                    if (PackageEmptyCount(EnumManager.iEnumPackage[1]) <= 1)
                    {
                        global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "您的背包空间即将不足，请及时清理!", CommonText.textColors[7], false));
                    }
                }

                //显示获取物品图标================
                GuildTreasuryGUI guildTreasuryGUI = (GuildTreasuryGUI)global::Control.guiManager.FindGUI(GUIDef.GUI_GuildTreasuryGUI);
                HordeTreasureGUI hordeTreasureGUI = (HordeTreasureGUI)global::Control.guiManager.FindGUI(GUIDef.GUI_HordeTreasureGUI);
                // Gain popups are skipped after a move and in scenes of type EWild. With a guild
                // treasury or horde treasure window open, only the first merged gain is shown,
                // through GetPropMoneySpecialGUI; otherwise the whole gain list goes to
                // GetPropsTipsGUI.
                if (!isNextPackChangeNotPost && SceneManager.sceneCore.eSceneType != ComponentEngine.ESceneType.EWild) //如果是仓库提取物品则不弹窗
                {
                    if (guildTreasuryGUI != null || hordeTreasureGUI != null) //如果为仓库捐献物品，则不显示弹框
                    {
                        global::Control.guiManager.OpenGUI(new GetPropMoneySpecialGUI(listAdd[0]));//获取金钱则动画特殊化
                    }
                    else
                    {
                        GetPropsTipsGUI.Instance.SetShowProps(listAdd);
                    }
                }


                //检查新手指引物品                        
                global::Control.noviceGuideManager.SetGuidProps(listAdd);
            }

            //包裹刷新广播
            PackageChangeBroadCast(lisTypes);
        }
        //m包裹变动使用结束，使用完需置非
        if (isNextPackChangeNotPost)
        {
            // The silence flag covers exactly one processed notice, bag or warehouse.
            // PackageChangeBroadCast has already run for every bag notice, even one whose entries
            // changed nothing.
            isNextPackChangeNotPost = false;
        }
    }

    /// <summary>
    /// 格子物品累加
    /// </summary>
    private void PackageChangeCombinTheSame(bool isAdd, Props p)
    {
        // Merges by item id, not guid, so gains of the same item across several slots in one
        // notice become one entry; slots gaining 3 and 2 of the same potion give a single entry of
        // 5. The first clone added is the one whose stack grows, and slot objects are untouched
        // because only clones are passed in.
        if (isAdd)
        {
            bool bAddNewAdd = false;
            for (int i = 0; i < listAdd.Count; i++)
            {
                if (listAdd[i].iPropsId == p.iPropsId) //累加增加项
                {
                    listAdd[i].iCurStack += p.iCurStack;
                    bAddNewAdd = true;
                    break;
                }
            }
            if (!bAddNewAdd)
            {
                listAdd.Add(p);
            }
        }
        else
        {
            // Losses are merged the same way into listDel.
            bool bAddNewDel = false;
            for (int i = 0; i < listDel.Count; i++)
            {
                if (listDel[i].iPropsId == p.iPropsId)
                {
                    listDel[i].iCurStack += p.iCurStack;
                    bAddNewDel = true;
                    break;
                }
            }
            if (!bAddNewDel)
            {
                listDel.Add(p);
            }
        }
    }

    /// <summary>
    /// 物品变动刷新商城购买数据
    /// </summary>
    public void PackageChangeBroadCast(List<BroadCastTypes> lisTypes)
    {
        // Refreshes every open window that shows bag-dependent data, each only if FindGUI or
        // GetGUIByID returns it. Task states and the novice-guide check run on every call.
        FullScreenGUI guiFullScreen = (FullScreenGUI)global::Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
        EquipStrengthenGUI strengthenGui = null;
        if (guiFullScreen != null)
        {
            // Panels inside the full-screen window are looked up only while that window is open.
            // The strengthen panel also reloads its stones and triggers the equipment develop
            // check.
            strengthenGui = (EquipStrengthenGUI)guiFullScreen.GetGUIByID(GUIDef.GUI_EquipStrengthenGUI);
            //刷新包裹表现
            if (guiFullScreen != null && guiFullScreen.GetPackageGUI() != null)
            {
                guiFullScreen.GetPackageGUI().UpdatePackageShow(false);
            }
            //时装养成
            FashionStrengthenGUI strengFashion = (FashionStrengthenGUI)guiFullScreen.GetGUIByID(GUIDef.GUI_FashionStrengthenGUI);
            if (strengFashion != null)
            {
                global::Control.fashionManager.CheckWhichFashionCanDevelop();
            }

            if (strengthenGui != null)
            {
                strengthenGui.InitStonesFromPackage();
                global::Control.equipmentManager.CheckWitchCanDevelop();
            }
        }
        //交易限定
        NPCBusinessGUI npcGUI = (NPCBusinessGUI)global::Control.guiManager.FindGUI(GUIDef.GUI_NPCBusinessGUI);
        // NPC-shop and auction sell lists are rebuilt, so items just gained or lost appear or
        // disappear.
        if (npcGUI != null)
        {
            npcGUI.UpdatePlayerSellList(true);
        }
        AuctionMainGUI auctiongui = (AuctionMainGUI)global::Control.guiManager.FindGUI(GUIDef.GUI_AuctionMainGUI);
        if (auctiongui != null)
        {
            auctiongui.InitPlayerSellList(true);
        }

        //包裹变动相应接口刷新任务
        global::Control.taskManager.UpdateTasksStates();
        
        //包裹变动刷新法宝
        MagicWeaponGUI magicWeaponGUI = (MagicWeaponGUI)global::Control.guiManager.FindGUI(GUIDef.GUI_MagicWeaponGUI);
        // The magic weapon, pet and mount systems recount their materials only while their windows
        // are open.
        if (magicWeaponGUI != null)
        {
            MagicWeaponManager.CheckPieceCanFeed();
        }

        //宠物系统中人物道具变更
        PetGUI petGUI = (PetGUI)global::Control.guiManager.FindGUI(GUIDef.GUI_PetGUI);
        if (petGUI != null)
        {
            PlayerManager.petManager.ModifyAllPropCount();
        }

        //坐骑系统中人物道具变更
        MountGUI mountGUI = (MountGUI)global::Control.guiManager.FindGUI(GUIDef.GUI_MountGUI);
        if (mountGUI != null)
        {
            PlayerManager.mountManager.ModifyAllPropCount();
        }

        //包裹变动相应时机检查新手指导变更------如商城购物
        global::Control.noviceGuideManager.PackageChangeChecking(lisTypes);
    }

    /// <summary>
    /// Records the source of the pending detail request. The reply is routed by whatever this holds
    /// when it arrives, so a later request overwrites the routing of an earlier one that is still
    /// in flight.
    /// </summary>
    private PackageManager.EnumInitPropsType InitPorpsType;        // 用于区分初始化物品的来源界面
    /// <summary>
    /// Menu buttons added to the detail window for ViewProps replies. The value may be null or
    /// empty.
    /// </summary>
    private EnumMenu[] InitPropsMenuBtns;                           // 用于初始化详细物品信息界面菜单按钮

    /// <summary>
    /// 外部调用，为初始化界面提供初始化类型
    /// </summary>
    /// <param name="initType"></param>
    public void SetInitPropsType(EnumInitPropsType initType, EnumMenu[] enumBtns)
    {
        // Sets the routing and the menu buttons without sending anything. InitSelectProps sets the
        // same two fields when it sends.
        this.InitPorpsType = initType;
        this.InitPropsMenuBtns = enumBtns;
    }

    /// <summary>
    /// 初始化显示的物品详细属性数据————通过读取服务器数据，供详细属性界面显示
    /// </summary>
    public void InitSelectProps(EnumInitPropsType initType, bool isReq, long guid, int id, int juese = -1, Message reMsg = null, params EnumMenu[] enumBtns)
    {
        if (isReq)
        {
            // A guid or id of -1 means "not given". A preset selection is kept only when every
            // given value matches it, so a caller can preset CurSelectProps with slot-only fields
            // such as position and stack, which the reply does not carry.
            if (CurSelectProps != null && guid != -1 && guid != CurSelectProps.id)
            {
                CurSelectProps = null;
            }
            if (CurSelectProps != null && id != -1 && id != CurSelectProps.iPropsId)
            {
                CurSelectProps = null;
            }

            this.InitPorpsType = initType;
            this.InitPropsMenuBtns = enumBtns;

            // Request: the guid as a long, then the item id and role id as ints; juese defaults to
            // -1.
            Message ms = new Message(1200);
            ms.PutLong(guid);
            ms.PutInt(id);
            ms.PutInt(juese);
            ms.Send();
            Debuger.Log(string.Format("请求查询物品详细属性：类型{0}， 物品guid={1}，id = {2}，角色id ={3}。。。",
                this.InitPorpsType, guid, id, juese));
            MessageHandler.EnableSendingStatus(11200);
        }
        else
        {
            if (reMsg != null)
            {
                string tipValue = null;
                short re = reMsg.GetShort();
                Debuger.Log("result = " + re);
                switch (re)
                {
                    case 0:
                        // The reply is read into CurSelectProps and then used according to
                        // InitPorpsType. ViewProps opens a detail window with the saved menu
                        // buttons, and HitStarCost hands the item to an open equipment-strengthen
                        // window.
                        ReadSelectPropsFromMsg(reMsg);//读取数据整理数据

                        if (this.InitPorpsType == EnumInitPropsType.ViewProps)
                        {
                            //刷新界面——打开对应界面
                            PropsInfoGUI propsInfoGUI = new PropsInfoGUI(CurSelectProps);
                            if (this.InitPropsMenuBtns != null && this.InitPropsMenuBtns.Length > 0)
                            {
                                foreach (EnumMenu btn in this.InitPropsMenuBtns)
                                {
                                    propsInfoGUI.SetMenuBtn(btn);
                                }
                            }
                            global::Control.guiManager.OpenGUI(propsInfoGUI);
                        }
                        else if (this.InitPorpsType == EnumInitPropsType.HitStarCost)
                        {
                            //装备升星材料检查接口
                            FullScreenGUI fullGUI = (FullScreenGUI)global::Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
                            if (fullGUI != null)
                            {
                                EquipStrengthenGUI equipStrengthenGUI = (EquipStrengthenGUI)fullGUI.GetGUIByID(GUIDef.GUI_EquipStrengthenGUI);
                                if (equipStrengthenGUI != null)
                                {
                                    equipStrengthenGUI.SetHitStarPorps(CurSelectProps);
                                }
                            }
                        }
                        break;
                    case -1:
                        tipValue = "获取物品详细属性，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        tipValue = "获取物品详细属性，服务器错误！（错误码：-2）";
                        break;
                    case -3:
                        tipValue = "物品不存在！";
                        break;
                }

                //提示信息
                if (tipValue != null)
                {                    
                    global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tipValue, CommonText.textColors[7], false));
                }
            }
        }
    }

    //被选中物品属性
    public Props CurSelectProps
    {
        get
        {
            return selectProps;
        }
        set
        {
            selectProps = value;
        }
    }

    //通过物品查看
    private void ReadSelectPropsFromMsg(Message reMsg)
    {
        // A blank object is created when nothing was preset; it still goes through the guid check
        // below.
        if (CurSelectProps == null)
        {
            global::Debuger.Log("#########【选中物品未预先保存，重置SelectProps】##########");
            CurSelectProps = new Props();
        }

        long lNewGuid = reMsg.GetLong();
        int iNewPropsId = reMsg.GetInt();
        global::Debuger.Log("#########【lNewGuid】 = " + lNewGuid + "【iNewPropsId】 = " + iNewPropsId + " ##########");
        // The business attributes and source container are saved first because a guid mismatch
        // replaces the object. Only these two fields survive that reset.
        Props.BusinessAttr businessAttr_cur = CurSelectProps.businessAttr;
        EnumManager.EnumFromWhere iFromWhere_cur = CurSelectProps.iFromWhere;

        //安全检查,传过来的物品与请求保存的物品不一致
        if (lNewGuid == -1 || lNewGuid != CurSelectProps.id)
        {
            // When the guid matches, the preset object is reused, so its position, current stack
            // and any field not overwritten below survive.
            global::Debuger.Log("#########【返回物品与保存物品不一致，重置SelectProps】##########");
            CurSelectProps = null;
            CurSelectProps = new Props();
            CurSelectProps.businessAttr = businessAttr_cur;
            CurSelectProps.iFromWhere = iFromWhere_cur;
        }

        CurSelectProps.id = lNewGuid;//物品guid，根据位置类型和格子查询并赋值
        CurSelectProps.iPropsId = iNewPropsId;//物品ID
        CurSelectProps.strName = reMsg.GetString();//物品名称
        CurSelectProps.iQuality = reMsg.GetByte();//物品颜色
        CurSelectProps.strPictureName = reMsg.GetString();//物品图标
        // The icon texture is loaded for the detail view. The slot loaders elsewhere in this class
        // only release icons.
        CurSelectProps.texPicture = Resource.GetIcon(CurSelectProps.strPictureName, 1, 1);
        CurSelectProps.strModel = reMsg.GetString();//物品模型
        CurSelectProps.strDes = reMsg.GetString();//物品描述
        CurSelectProps.iBigType = reMsg.GetShort();//大类
        CurSelectProps.iSecondType = reMsg.GetShort();//子类1
        CurSelectProps.iThirdType = reMsg.GetShort();//子类2
        global::Debuger.Log("选中物品大类型：" + CurSelectProps.iBigType + " 子类一：" + CurSelectProps.iSecondType + ",子类二：" + CurSelectProps.iThirdType);

        //处理装备位置———服务器未返回堆叠物品信息，用已拿到的信息
        int iPosition = reMsg.GetShort();//穿戴位置
        global::Debuger.Log("【iPosition】 = 服务器给的： " + iPosition + "本地存的：" + CurSelectProps.iPosition);
        // The server's wear position is used only when the preset object has none. A local value
        // of 3 is kept even if the reply says 0.
        if (CurSelectProps.iPosition <= 0)
        {
            CurSelectProps.iPosition = iPosition;
        }

        CurSelectProps.iPropsLevel = reMsg.GetShort();//等级
        CurSelectProps.iCurExp = reMsg.GetInt();//当前经验
        CurSelectProps.iUpdateExp = reMsg.GetInt();//升级经验
        // As in ReadPropsFromMsg, a non-positive level-up experience falls back to the current
        // experience.
        if (CurSelectProps.iUpdateExp <= 0)
        {
            CurSelectProps.iUpdateExp = CurSelectProps.iCurExp;
        }//数据检查，适配装备数据不返回满级经验;—20150707
        global::Debuger.Log("【选中物品经验】：" + CurSelectProps.iCurExp + "/" + CurSelectProps.iUpdateExp);
        CurSelectProps.iPlayerLevel = reMsg.GetShort();//适合自色等级

        short iPlayerNum = reMsg.GetShort();
        // The profession list is cleared before reading, so a count of 0 leaves null, which
        // CheckFitProfessor treats as fitting every profession.
        CurSelectProps.aProfessionTypes = null;
        if (iPlayerNum > 0)
        {
            CurSelectProps.aProfessionTypes = new int[iPlayerNum];
            CurSelectProps.strProfessionNames = string.Empty;
            for (int i = 0; i < iPlayerNum; i++)
            {
                int iPlayerType = reMsg.GetInt();//适合角色
                CurSelectProps.aProfessionTypes[i] = iPlayerType;
                CurSelectProps.strProfessionNames += EnumManager.strEnumProfessor[iPlayerType] + " ";
            }
        }

        CurSelectProps.iSuitID = reMsg.GetInt();//套装ID

        //为堆叠物品处理SetSelectProps方法中
        int ib = reMsg.GetByte();
        // The current stack is not in this reply; only the maximum is read, so iCurStack keeps
        // whatever the preset object held.
        CurSelectProps.iBinDing = (EnumManager.EnumBinDing)ib;//绑定类型
        CurSelectProps.iMaxStack = reMsg.GetShort();//最大叠加数量
        CurSelectProps.iYinBi = reMsg.GetInt();//出售银币
        CurSelectProps.iJinBi = reMsg.GetInt();//提炼金币

        //物品基础属性
        int iAttrNum = reMsg.GetShort();

        for (int i = 0; i < iAttrNum; i++)
        {
            int iAttrType = reMsg.GetByte();
            int iAttrValue = reMsg.GetInt();

            // Base attributes go through SetBaseAttr as in ReadPropsFromMsg, but no equipment
            // score is recalculated here.
            CurSelectProps.SetBaseAttr(iAttrType, iAttrValue);
        }

        //属性修正——物品限时销毁时间
        CurSelectProps.iLimitTime = reMsg.GetInt();//限时时间，0表示不限        
        // Any timer already on the reused object is removed before a new one is started from the
        // reply's limit, so the object never holds two timers.
        if (CurSelectProps.limitTimeEvent != null)
        {
            global::Control.eventTimerManager.Del(CurSelectProps.limitTimeEvent);
            CurSelectProps.limitTimeEvent = null;
            Debuger.Log("【清空旧物品计时器......】");
        }
        if (CurSelectProps.iLimitTime > 0)
        {
            CurSelectProps.limitTimeEvent = new PropsLimitTimeEvent(CurSelectProps.iLimitTime, true);
            CurSelectProps.limitTimeEvent.SetPropsGuid(CurSelectProps.id);
            global::Control.eventTimerManager.Add(CurSelectProps.limitTimeEvent);
            Debuger.Log("【新建物品计时器......】");
        }
        
        //更新物品养成属性——20140923
        byte bDevelopData = reMsg.GetByte();
        // Enhancement data follows only when this byte is 1. SelectEquipDevelop is replaced either
        // way, so a plain item clears the previous item's data.
        CurSelectProps.isHaveDevelopData = bDevelopData == 1 ? true : false;
        SelectEquipDevelop = new EquipmentManager.EquipDevelop();
        if (CurSelectProps.isHaveDevelopData)//是否存在装备养成数据
        {
            Debuger.Log("------存在养成属性---------");

            SelectEquipDevelop.guid = CurSelectProps.id;
            SelectEquipDevelop.iCurStreng = reMsg.GetShort();
            SelectEquipDevelop.iCurStarLevel = reMsg.GetShort();

            // Seal slots arrive as a short count, then for each slot a byte hole, short type, int
            // value, byte quality and short level.
            short iFLHoleNum = reMsg.GetShort();
            if (iFLHoleNum > 0)
            {               
                SelectEquipDevelop.aFengLingAttr = new Props.FengLingAttr[iFLHoleNum];
                for (int i = 0; i < iFLHoleNum; i++)
                {
                    SelectEquipDevelop.aFengLingAttr[i] = new Props.FengLingAttr();
                    SelectEquipDevelop.aFengLingAttr[i].iHole = reMsg.GetByte();
                    SelectEquipDevelop.aFengLingAttr[i].iType = reMsg.GetShort();
                    SelectEquipDevelop.aFengLingAttr[i].iValue = reMsg.GetInt();
                    SelectEquipDevelop.aFengLingAttr[i].iQuality = reMsg.GetByte();
                    SelectEquipDevelop.aFengLingAttr[i].iLevel = reMsg.GetShort();
                }
            }

            short iHoleNum = reMsg.GetShort();
            if (iHoleNum > 0)
            {
                SelectEquipDevelop.aStones = new Props.StonesAttr[iHoleNum];
                // Gems are stored by the hole number from the message, not by loop order. Hole 2
                // lands at index 1 whatever its place in the list, holes not reported stay null,
                // and a hole number above the count throws.
                for (int iHole = 0; iHole < iHoleNum; iHole++)
                {
                    int iTHole = reMsg.GetByte();
                    SelectEquipDevelop.aStones[iTHole - 1] = new Props.StonesAttr();
                    SelectEquipDevelop.aStones[iTHole - 1].iHole = iTHole;
                    SelectEquipDevelop.aStones[iTHole - 1].iPropsId = reMsg.GetInt();
                    SelectEquipDevelop.aStones[iTHole - 1].strName = reMsg.GetString();

                    int iPropsNum = reMsg.GetShort();
                    SelectEquipDevelop.aStones[iTHole - 1].dicAttr = new Dictionary<int, int>();
                    for (int j = 0; j < iPropsNum; j++)
                    {
                        int iTypeId = reMsg.GetByte();
                        int iTypeValue = reMsg.GetInt();
                        // A repeated attribute type within one gem makes Dictionary.Add throw.
                        SelectEquipDevelop.aStones[iTHole - 1].dicAttr.Add(iTypeId, iTypeValue);
                    }
                }
            }
        }        
        //---------------------------------------------
        //物品状态检查
        CurSelectProps.isCanBeUse = CheckPropsCanBeUse(CurSelectProps);
        // The usability flags are recomputed after all fields are read because they depend on the
        // level requirement and the profession list.
        CurSelectProps.isFitProfessor = CheckFitProfessor(CurSelectProps);

        Debuger.Log("【旧属性】iWeiZhi：【" + CurSelectProps.iWeiZhi + "】 iCurStack: 【" + CurSelectProps.iCurStack
            + "】 iMaxStack:【" + CurSelectProps.iMaxStack);
        Debuger.Log("】 isCanBeUse:【" + CurSelectProps.isCanBeUse + "】 iFromWhere:【"
            + CurSelectProps.iFromWhere + "】");
    }

    /// <summary>
    /// 物品可使用性检查
    /// </summary>
    /// <param name="p"></param>
    public bool CheckPropsCanBeUse(Props p)
    {
        // && binds tighter than ||, so this rejects null and any placeholder whose id and item id
        // are both -1. After that, the level requirement must not exceed the player's level, and
        // the profession check decides the rest.
        if (p == null || p.id == -1 && p.iPropsId == -1)
        {
            return false;
        }

        if (p.iPlayerLevel > PlayerManager.player.iLevel)
        {
            return false;
        }

        return CheckFitProfessor(p);
    }

    /// <summary>
    /// 检查职业是否匹配
    /// </summary>
    /// <param name="p"></param>
    /// <returns></returns>
    public bool CheckFitProfessor(Props p)
    {
        // Uses the same placeholder test. A null profession list fits everyone.
        if (p == null || p.id == -1 && p.iPropsId == -1)
        {
            return false;
        }

        //职业检查
        if (p.aProfessionTypes != null)
        {
            // Any entry of 0, or any entry equal to the player's profession, passes. A list [2, 0]
            // fits every profession, while [2, 3] fits only professions 2 and 3.
            bool bFitProf = false;
            for (int i = 0; i < p.aProfessionTypes.Length; i++)
            {
                //职业类型0表示不限职业
                if (p.aProfessionTypes[i] == 0 || p.aProfessionTypes[i] == PlayerManager.player.iProfessionID)
                {
                    bFitProf = true;
                    break;
                }
            }

            if (!bFitProf)
            {
                //不匹配职业
                return false;
            }
        }

        return true;
    }

    #region 物品丢弃协议

    public void ThrowProps(bool isReq, int iPackage, int iWeiZhi, Message reMsg = null)
    {
        if (isReq)
        {
            // Request: the container as a byte and the slot position as an int. PropsTimeOut also
            // sends this request to discard expired items.
            Message ms = new Message(1201);
            ms.PutByte((byte)iPackage);
            ms.PutInt(iWeiZhi);
            ms.Send();
            global::Debuger.Log(string.Format("请求丢弃物品===包{0}，位置{1}=========", iPackage, iWeiZhi));
            MessageHandler.EnableSendingStatus(11201);
        }
        else
        {
            if (reMsg != null)
            {
                string tipValue = null;
                short re = reMsg.GetShort();
                switch (re)
                {
                    case 0:
                        // On success, the discarded slot's guid is looked up by its 1-based
                        // position and the whole stack is removed through DeleteOnePropsByGuid
                        // with num 0.
                        byte bPackage = reMsg.GetByte();//物品所在的包裹类型
                        int iOPosition = reMsg.GetInt();//丢弃物品位置

                        //销毁物品的数据操作
                        if (bPackage == EnumManager.iEnumPackage[1])
                        {
                            DeleteOnePropsByGuid(PackageProps[iOPosition - 1].id, 0, bPackage);//销毁数据
                        }
                        else if (bPackage == EnumManager.iEnumPackage[2])
                        {
                            DeleteOnePropsByGuid(WarehouseProps[iOPosition - 1].id, 0, bPackage);//销毁数据
                        }

                        global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "销毁成功", false));

                        global::Debuger.Log(string.Format("丢弃物品成功===包{0}，位置{1}", bPackage, iOPosition));
                        break;
                    case -1:
                        tipValue = "销毁物品，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        tipValue = "销毁物品，服务器出错！（错误码：-2）";
                        break;
                }

                //提示信息
                if (tipValue != null)
                {                    
                    global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tipValue, CommonText.textColors[7], false));
                }
            }

        }
    }


    #endregion


    #region 物品提炼
    /// <summary>
    /// 装备提炼金币
    /// </summary>
    /// <param name="isReq"></param>
    /// <param name="guid">提炼装备guid，guid不可用时则为自动选取并提炼</param>
    /// <param name="reMsg"></param>
    public void PropsExtract(bool isReq, long guid, List<long> listRemove, Message reMsg = null)
    {
        if (isReq)
        {
            // A positive guid extracts one item, with the count 1 written before it. Otherwise the
            // batch chosen by InitExtOrSellData is sent as a count followed by the guids.
            if (guid > 0)
            {
                Message ms = new Message(1306);
                ms.PutShort(1);//请求指定提炼物品
                ms.PutLong(guid);
                ms.Send();
                MessageHandler.EnableSendingStatus(11306);
                global::Debuger.Log(string.Format("请求单件提炼金币：guid={0}", guid));
            }
            else
            {
                // Guids listed in listRemove are left out. If nothing remains, no message is sent.
                if (listExtOrSellGuid != null && listExtOrSellGuid.Count > 0)
                {
                    List<long> listSend = new List<long>();
                    for (int i = 0; i < listExtOrSellGuid.Count; i++)
                    {
                        long lGuid = listExtOrSellGuid[i];
                        if (listRemove != null && listRemove.Contains(lGuid))//出售界面保护物品
                        {
                            continue;
                        }
                        listSend.Add(lGuid);//未被移除的加如请求列表
                    }

                    if (listSend.Count > 0)
                    {
                        Message ms = new Message(1306);
                        ms.PutShort((short)listSend.Count);
                        for (int i = 0; i < listSend.Count; i++)
                        {
                            ms.PutLong(listSend[i]);
                        }
                        ms.Send();
                        MessageHandler.EnableSendingStatus(11306);
                    }
                }
            }
        }
        else
        {
            if (reMsg != null)
            {
                string tipValue = null;
                short re = reMsg.GetShort();
                global::Debuger.Log(string.Format("提炼金币====result={0}；", re));
                switch (re)
                {
                    case 0:
                        global::Control.audioManager.PlaySound("yx_ui_wupincl", 0f, 0f);
                        // Success returns only the gold gained, which is added to the player and
                        // recorded in statistics. The extracted items are not removed from the
                        // arrays here.
                        int iJinBi = reMsg.GetInt();
                        PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.JinBi, iJinBi);
                        global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, string.Format("提炼成功，获得金币{0}；", iJinBi), false));
                        Statistics.OnReward(iJinBi, "[装备提炼]获得金币：");
                        break;
                    case -1:
                        tipValue = "提炼装备，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        tipValue = "提炼装备，服务器出错！（错误码：-2）";
                        break;
                    case -3:
                        tipValue = "未提炼任何物品！";
                        break;
                    case -4:
                        tipValue = "金币携带数量已达上限！";
                        break;
                }

                //提示信息
                if (tipValue != null)
                {                    
                    global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tipValue, CommonText.textColors[7], false));
                }
            }
        }
    }

    #endregion

    #region 使用道具--宝箱


    public void UseTreasureBox(bool isReq, long guid, int num, Message reMsg = null)
    {
        if (isReq)
        {
            // Request: the item guid, then the number to use as a short.
            Message ms = new Message(1205);
            ms.PutLong(guid);
            ms.PutShort((short)num);
            ms.Send();
            global::Debuger.Log("请求使用物品.......guid:" + guid + " 数量：" + num);
            MessageHandler.EnableSendingStatus(11205);
        }
        else
        {
            if (reMsg != null)
            {
                string tipValue = null;
                // Every reply carries the result, a name and a limit byte before the switch. The
                // name feeds case -7 and the byte feeds case -10.
                short re = reMsg.GetShort();
                string name = reMsg.GetString();
                byte iLimit = reMsg.GetByte();
                switch (re)
                {
                    case 0:
                        global::Control.audioManager.PlaySound("yx_ui_jianglilq", 0f, 0f);
                        //更改经济——物品使用接口：获取经济
                        short iNum = reMsg.GetShort();
                        // Rewards arrive as a short count of (byte type, int value) pairs. Each
                        // pair is applied to the player's currency with 3 as the third argument.
                        for (int i = 0; i < iNum; i++)
                        {
                            byte iType = reMsg.GetByte();
                            int iValue = reMsg.GetInt();
                            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)iType, iValue, 3);
                        }
                        break;
                    case -1:
                        tipValue = "使用物品，操作失败！（错误码：-1）";
                        break;
                    case -2:
                        tipValue = "使用物品，操作失败！（错误码：-2）";
                        break;
                    case -3:
                        tipValue = "物品不存在！";
                        break;
                    case -4:
                        tipValue = "物品数量不足！";
                        break;
                    case -5:
                        tipValue = "需求角色等级不足！";
                        break;
                    case -6:
                        tipValue = "职业不符，无法使用！";
                        break;
                    case -7:
                        // -7 opens a question offering the item store for the opening item named
                        // in the reply, instead of a plain tip.
                        string questionText = string.Format("缺少开启道具[{0}]！\n是否前往购买？", name);
                        JumpToStoreQuestion jts = new JumpToStoreQuestion();
                        jts.SetJumpType(BusinessManager.EnumStoreType.DaoJu);
                        global::Control.guiManager.OpenGUI(new QuestionGUI(questionText, jts, false, -1, true));
                        break;
                    case -8:
                        tipValue = "您今天使用次数已达到上限，请明日再使用！";
                        break;
                    case -9:
                        tipValue = "背包剩余空间不足！";
                        break;
                    case -10:                        
                        // -10 names the capped currency by indexing strEnumEconomicValue with the
                        // limit byte.
                        tipValue = string.Format("[{0}]已达上限！", EnumManager.strEnumEconomicValue[iLimit]);                        
                        break;
                }

                //提示信息
                if (tipValue != null)
                {                    
                    global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tipValue, CommonText.textColors[7], false));
                }
            }
        }
    }

    #endregion

    #region HP药品使用

    public void UseHpMedicine(bool isReq, int level, Message reMsg, long lGuid = -1)
    {
        if (isReq)
        {
            // Checks run in order, and the first failure shows a tip and returns: the scene
            // disallows medicine, the player is dead, the allowance is used up, the button is
            // cooling down, or HP is already full.
            if (!global::Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.UseHPMP))
            {
                global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "...该场景无法使用药品...", CommonText.textColors[7], false));
                return;
            }

            if (PlayerManager.playerState != null && PlayerManager.playerState.IsDead)
            {
                global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "...你已死亡...", CommonText.textColors[7], false));
                return;
            }

            if (HP_Permission != null && HP_Permission.iLeftCount == 0)
            {
                global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该副本血药使用次数已用完，大侠，保重啊!", CommonText.textColors[7], false));
                return;
            }
            if (global::Control.fightGUI.coldHPMarks != null && global::Control.fightGUI.coldHPMarks.ColdDown)
            {
                global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "药品冷却中!", CommonText.textColors[7], false));
                return;
            }

            if (PlayerManager.playerFightAttr.iCurrHp == PlayerManager.playerFightAttr.iMaxHp)
            {
                global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "生命值已满!", false));
                return;
            }

            // While an earlier request awaits its reply, the call returns silently. Without a
            // guid, the first medicine in MedicineList whose level equals the requested level is
            // used.
            if (isCanUseMedicine)
            {
                if (lGuid == -1)
                {
                    foreach (Props p in MedicineList)
                    {
                        if (p.iPropsLevel == level)
                        {
                            lGuid = p.id;
                            break;
                        }
                    }
                }
            }
            else
            {
                return;
            }

            // Request: the level as a byte and the medicine guid. The use timer starts, and
            // further requests are blocked until a reply arrives.
            if (lGuid != -1)
            {
                Message info = new Message(2203);
                info.PutByte((byte)level);
                info.PutLong(lGuid);
                info.Send();
                Debuger.Log("请求进行血药补给:品级【" + level + "】，药品guid：" + lGuid);

                useMedicineTimeEvent = new UseMedicineTimeEvent(2, true);
                global::Control.eventTimerManager.Add(useMedicineTimeEvent);
                isCanUseMedicine = false;
            }
            else
            {
                Debuger.LogError("没找到等级为：" + level + "，的药品。。。。");
            }
        }
        else
        {
            if (reMsg != null)
            {
                string tipValue = null;

                // Reply: the result and the guid of the medicine used.
                short rec = reMsg.GetShort();
                long reqGuid = reMsg.GetLong();
                Debuger.Log("UseHpMpMedicine:result:" + rec + ",药品guid：" + reqGuid);

                switch (rec)
                {
                    // On success, the cooldown is applied only in scenes with the HPMPCD limit,
                    // one medicine is removed from its stack, and the remaining allowance drops by
                    // one if it is positive.
                    case 0:
                        //冷却
                        if (global::Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.HPMPCD))
                        {
                            global::Control.fightGUI.ColdMedicine(HP_Permission.fCD);
                        }

                        // num 1 reduces the stack by one, or clears the slot when only one was
                        // left. The container argument is the literal 1.
                        DeleteOnePropsByGuid(reqGuid, 1, 1);//数据扣除

                        if (HP_Permission != null && HP_Permission.iLeftCount > 0)
                        {
                            HP_Permission.iLeftCount--;
                        }
                        break;
                    case -1:
                        Debuger.Log("【未知或者CD时间未到】");
                        break;
                    case -2:
                        tipValue = "使用药品，服务器错误！";
                        CheckMedicineBtnUpdate();
                        break;
                    // -100 removes the whole medicine stack and rebuilds the button.
                    case -100:
                        DeleteOnePropsByGuid(reqGuid);
                        CheckMedicineBtnUpdate();
                        break;
                    // -101 sets the item's limit time to 0. CheckMedicineBtnUpdate skips items
                    // with a limit of 0, so the rebuild drops this item from the button.
                    case -101:
                        Props p = GetPropsByGuid(reqGuid, EnumManager.iEnumPackage[1]);
                        if (p != null)
                        {
                            p.iLimitTime = 0;
                        }
                        p = null;
                        CheckMedicineBtnUpdate();
                        break;
                    // -102 zeroes the allowance, so later requests are refused locally.
                    case -102:
                        tipValue = "该副本血药使用次数已用完，大侠，保重啊!";
                        if (HP_Permission != null)
                        {
                            HP_Permission.iLeftCount = 0;
                        }
                        break;
                    case -103:
                        tipValue = "...你已死亡...";
                        break;

                }

                //提示信息
                if (tipValue != null)
                {                    
                    global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tipValue, CommonText.textColors[9], false));
                }

                //背包整理刷新
                if (rec <= -2 && rec != -5)
                {
                    // Results of -2 and below, except -5, send a sort request for container 1;
                    // results -1 and 0 do not.
                    global::Control.packageManager.ArrangePackage(true, 1, null);
                }
                // Any reply unblocks the next request, whatever the result.
                isCanUseMedicine = true;
            }
        }
    }

    //刷新药品按钮
    private void CheckMedicineBtnUpdate(bool isNeedCheck = false, Props p = null)
    {
        // With isNeedCheck and an item, the rebuild runs only if that item is an HP medicine (big
        // type [5], second type [2], third type [1]). Otherwise, or with no item, it always runs.
        // PackageProps has to be loaded because the loop reads its length.
        if (isNeedCheck && p != null)
        {
            if (p.iBigType != EnumManager.iEnumPropsBigType[5])
            {
                return;
            }
            if (p.iSecondType != EnumManager.iEnumXiaoHaoSecondType[2])
            {
                return;
            }
            if (p.iThirdType != EnumManager.iEnumMedicineThirdType[1])
            {
                return;
            }
        }

        Debuger.Log("【包裹有变动】更新药品快捷按钮.........");
        if (MedicineList != null)
        {
            MedicineList.Clear();
            MedicineList = null;
        }
        MedicineList = new List<Props>();
        HP_BUFF = new PropsBuffer();
        // Collects bag medicines, skipping slots whose id is negative or whose limit time is
        // exactly 0.
        for (int i = 0; i < PackageProps.Length; i++)
        {
            if (PackageProps[i].id < 0 || PackageProps[i].iLimitTime == 0)
            {
                continue;
            }

            if (PackageProps[i].iBigType != EnumManager.iEnumPropsBigType[5])
            {
                continue;
            }
            //常规道具
            if (PackageProps[i].iSecondType != EnumManager.iEnumXiaoHaoSecondType[2])
            {
                continue;
            }
            //药品
            if (PackageProps[i].iThirdType != EnumManager.iEnumMedicineThirdType[1])
            {
                continue;
            }
            //--------
            Debuger.Log("找到一个血药【" + PackageProps[i].strName + "】【id=" + PackageProps[i].id + "】【类型："
                + PackageProps[i].iSecondType + "】【等级" + PackageProps[i].iThirdType + "】【数量：" + PackageProps[i].iCurStack
                + "】");
            MedicineList.Add(PackageProps[i]);
        }

        //找出药品中品级最高的可使用药品，装载到药品栏——如果没有更高的则，则取下一个。。。。
        if (MedicineList.Count == 0)
        {
            HP_BUFF = null;
            return;
        }

        // Walks levels 4 down to 1 and stops at the first level that holds any medicine, summing
        // all stacks of that level. Example: no level-4 medicine and level-3 stacks of 5 and 7
        // give iMaxStack 12 at level 3, with the last stack's icon. Medicines whose levels fall
        // outside 1-4 are never chosen.
        int iMaxLevel = 4;//暂定最高品级为4
        for (int r = iMaxLevel; r > 0; r--)
        {
            if (HP_BUFF.iMaxStack > 0)
            {
                break;
            }
            for (int i = 0; i < MedicineList.Count; i++)
            {
                if (MedicineList[i].iPropsLevel != r)
                {
                    continue;
                }
                else
                {
                    HP_BUFF.strIcon = MedicineList[i].strPictureName;
                    HP_BUFF.iMaxStack += MedicineList[i].iCurStack;
                    HP_BUFF.iBufferLevel = r;

                    Debuger.Log("增加【HP】数量" + MedicineList[i].iCurStack + "【" + HP_BUFF.strIcon + ",等级【" + r + "】");
                }
            }
        }
        // When no level in 1-4 matched, HP_BUFF is left null, as it is for an empty list.
        if (HP_BUFF.iMaxStack > 0)
        {
            HP_BUFF.texIcon = Resource.GetIcon(HP_BUFF.strIcon, 1, 1);
            Debuger.Log("最终数量【HP】【" + HP_BUFF.iMaxStack + "】等级【" + HP_BUFF.iBufferLevel + "】" + HP_BUFF.strIcon);
        }
        else
        {
            HP_BUFF = null;
        }
    }
    #endregion

    #region 物品过期
    public void PropsTimeOut(bool isReq, long guid, Message reMsg)
    {
        if (isReq)
        {
            // Reports an expired item by guid. The reply says whether the item is gone or has more
            // time.
            Message ms = new Message(1207);
            ms.PutLong(guid);
            ms.Send();
            Debuger.Log(this + ":PropsTimeOut:发送过期物品guid:【" + guid + "】");
        }
        else if (reMsg != null)
        {
            string tipValue = null;

            // Reply: the result, the guid and the remaining time. The literal 0 is passed as the
            // container, and GetPropsByGuid searches both containers when that value equals
            // iEnumPackage[0].
            short re = reMsg.GetShort();
            long req_guid = reMsg.GetLong();
            int iLeftTime = reMsg.GetInt();

            Debuger.Log(this + ":PropsTimeOut:result:" + re + ",req_guid :" + req_guid + ",leftTime :" + iLeftTime);

            Props p = null;
            if (req_guid != -1)
            {
                p = GetPropsByGuid(req_guid, 0);
            }

            switch (re)
            {
                // The item is announced as expired in chat, its limit is cleared, and a discard
                // request is sent for its slot in container 1 or 2 according to iFromWhere. The
                // slot itself is emptied when the discard reply arrives.
                case 0://消耗的时候不会告知失效，失效时通知
                    if (p != null)
                    {
                        string changeValue = "您的物品" + ChatMessage.PropString(p.id, p.strName, p.iPropsId, p.iQuality) + "x" + p.iCurStack + "应过期而消失.";
                        ChatSystemManager.HandleLoaclMessage(changeValue, ChatMessageChannel.EMSGTYPE_SYSTEM, false);
                        p.iLimitTime = 0;
                        if (p.iFromWhere == EnumManager.EnumFromWhere.Package)
                        {
                            global::Control.packageManager.ThrowProps(true, 1, p.iWeiZhi, null);
                        }
                        else if (p.iFromWhere == EnumManager.EnumFromWhere.WareHouse)
                        {
                            global::Control.packageManager.ThrowProps(true, 2, p.iWeiZhi, null);
                        }
                    }
                    else
                    {
                        // No item with this guid is in the package or warehouse (a worn item, or a
                        // guid of -1), so the notice cannot name it and there is no limit to reset.
                        string changeValue = "您的物品已过期.";
                        ChatSystemManager.HandleLoaclMessage(changeValue, ChatMessageChannel.EMSGTYPE_SYSTEM, false);
                    }
                    break;
                case 1://消耗的时候会告知下一次失效时间
                    // With time left, the limit is restarted with a new registered timer for the
                    // same guid.
                    if (p != null)
                    {
                        if (iLeftTime > 0)
                        {
                            p.iLimitTime = iLeftTime;
                            p.limitTimeEvent = new PropsLimitTimeEvent(iLeftTime, true);
                            p.limitTimeEvent.SetPropsGuid(req_guid);
                            global::Control.eventTimerManager.Add(p.limitTimeEvent);
                        }
                    }
                    break;
                case -1:
                    tipValue = "处理物品过期，操作失败!（错误码：-1）";
                    break;
                case -2:
                    tipValue = "处理物品过期，服务器错误!（错误码：-2）";
                    break;
            }

            if (tipValue != null)
            {
                global::Control.guiManager.OpenGUI(new TipsInfoGUI(2f, tipValue, CommonText.textColors[7], false));
            }
        }
    }
    #endregion

    /// <summary>
    /// 根据物品大类型查询
    /// </summary> 
    public Props[] GetPropsWithBigType(List<int> lBigTypes)
    {
        // Returns bag items with an id above 0 whose big type is in the list, grouped in list
        // order. A type of 0 in the list is skipped, and a repeated type adds its items twice. The
        // result is null for an empty bag, an empty list or no match.
        if (PackageProps == null || PackageProps.Length <= 0)
        {
            return null;
        }

        if (lBigTypes == null || lBigTypes.Count <= 0)
        {
            return null;
        }

        List<Props> psTemp = new List<Props>();
        for (int i = 0; i < lBigTypes.Count; i++)
        {
            if (lBigTypes[i] == 0)
            {
                continue;
            }

            foreach (Props p in PackageProps)
            {
                if (p.id <= 0 || p.iBigType != lBigTypes[i])
                {
                    continue;
                }

                psTemp.Add(p);
            }
        }

        if (psTemp.Count <= 0)
        {
            return null;
        }
        // Copies the matches into a new array; the entries are still the live slot objects.
        Props[] props = new Props[psTemp.Count];

        for (int i = 0; i < props.Length; i++)
        {
            props[i] = psTemp[i];
        }

        return props;
    }

    /// <summary>
    /// 根据物品类型查询
    /// </summary>
    public Props[] GetPoppsWithType(int iBigType, int iSecondType, int iThridType)
    {
        // Filters the bag by type codes, where 0 at a level means any value at that level. For
        // example, (5, 2, 0) returns every item with big type 5 and second type 2.
        if (PackageProps == null || PackageProps.Length <= 0)
        {
            return null;
        }

        // Big type 0 returns PackageProps itself, empty placeholders included, rather than a
        // filtered copy.
        if (iBigType == 0)
        {
            return PackageProps;
        }

        List<Props> psTemp = new List<Props>();
        for (int i = 0; i < PackageProps.Length; i++)
        {
            if (PackageProps[i] == null || PackageProps[i].id <= 0 || PackageProps[i].iBigType != iBigType)
            {
                continue;
            }

            if (iSecondType == 0)
            {
                psTemp.Add(PackageProps[i]);
                continue;
            }

            if (PackageProps[i].iSecondType != iSecondType)
            {
                continue;
            }

            if (iThridType == 0)
            {
                psTemp.Add(PackageProps[i]);
            }
            else
            {
                if (PackageProps[i].iThirdType == iThridType)
                {
                    psTemp.Add(PackageProps[i]);
                }
            }
        }

        if (psTemp.Count <= 0)
        {
            return null;
        }
        Props[] props = new Props[psTemp.Count];

        for (int i = 0; i < props.Length; i++)
        {
            props[i] = psTemp[i];
        }

        return props;
    }

    //根据guid查找数据删除
    public void DeleteOnePropsByGuid(long guid, int num = 0, int iPackage = 1)
    {
        // Removes num items from the stack with this guid in the chosen container, or the whole
        // stack when num is 0 or at least the stack size. Guids of 0 or less and containers that
        // are not loaded are ignored.
        if (guid <= 0)
        {
            return;
        }

        Props[] pps = null;
        if (iPackage == EnumManager.iEnumPackage[1] && PackageProps != null)
        {
            pps = PackageProps;
        }
        else if (iPackage == EnumManager.iEnumPackage[2] && WarehouseProps != null)
        {
            pps = WarehouseProps;
        }

        if (pps == null)
        {
            return;
        }

        List<BroadCastTypes> lisTypes = new List<BroadCastTypes>();
        bool needFresh = false;
        // Only the first matching slot is changed. Its type codes are added to the broadcast list,
        // and an HP medicine marks the quick button for a rebuild.
        for (int i = 0; i < pps.Length; i++)
        {
            if (pps[i] != null && pps[i].id == guid)
            {
                if (pps[i].iBigType == EnumManager.iEnumPropsBigType[5]
                && pps[i].iSecondType == EnumManager.iEnumXiaoHaoSecondType[2]
                && pps[i].iThirdType == EnumManager.iEnumMedicineThirdType[1])
                {
                    needFresh = true;
                }

                BroadCastTypes broadcastType = new BroadCastTypes();
                broadcastType.iBigType = pps[i].iBigType;
                broadcastType.iSecondType = pps[i].iSecondType;
                broadcastType.iThirdType = pps[i].iThirdType;
                lisTypes.Add(broadcastType);

                // Example: a stack of 5 with num 1 leaves 4. A stack of 1 with num 1, or any stack
                // with num 0, becomes a placeholder at the same position after its icon is
                // released and its timer removed.
                if (num == 0 || num >= pps[i].iCurStack)
                {
                    if (pps[i].texPicture != null)
                    {
                        Resource.FreeIcon(pps[i].strPictureName);
                        pps[i].texPicture = null;
                    }
                    if (pps[i].limitTimeEvent != null)
                    {
                        global::Control.eventTimerManager.Del(pps[i].limitTimeEvent);
                    }
                    pps[i] = new Props();
                    pps[i].iWeiZhi = i + 1;
                    pps[i].iFromWhere = EnumManager.EnumFromWhere.Package;
                    pps[i].isHaveDevelopData = false;
                }
                else
                {
                    pps[i].iCurStack -= num;
                }

                break;
            }
        }

        if (needFresh)
        {
            //仅仅是包裹
            CheckMedicineBtnUpdate();
        }

        // The broadcast runs for any bag call, even when no slot matched.
        if (iPackage == EnumManager.iEnumPackage[1])
        {
            PackageChangeBroadCast(lisTypes);
        }
    }

    /// <summary>
    /// 查看背包内空格子数
    /// </summary>
    /// <returns></returns>
    public int PackageEmptyCount(int itype)
    {
        // Counts slots whose id is exactly -1 in the bag or the warehouse. Any other type value,
        // or a container that is not loaded, gives 0.
        int count = 0;
        if (itype == EnumManager.iEnumPackage[1] && PackageProps != null)
        {
            foreach (Props p in PackageProps)
            {
                if (p.id == -1)
                {
                    count++;
                }
            }
        }
        if (itype == EnumManager.iEnumPackage[2] && WarehouseProps != null)
        {
            foreach (Props p in WarehouseProps)
            {
                if (p.id == -1)
                {
                    count++;
                }
            }
        }

        return count;
    }

    #region 包裹物品信息构筑
    /// <summary>
    /// 准备出售给商店的物品信息
    /// </summary>
    public List<Props> GetSellToNPCPropsList()
    {
        // Lists bag items whose binding is not BuKeJiaoYi and writes a fresh businessAttr onto
        // each live slot object: currency code iEnumEconomicValue[13], price iYinBi times the
        // stack, and the stack as the unit count. Example: 12 each with a stack of 5 gives a price
        // of 60. Returns null instead of an empty list.
        if (PackageProps == null)
        {
            return null;
        }

        List<Props> lps = new List<Props>();
        foreach (Props p in PackageProps)
        {
            if (p.id <= 0)
            {
                continue;
            }

            if (p.iBinDing != EnumManager.EnumBinDing.BuKeJiaoYi)
            {
                p.businessAttr = new Props.BusinessAttr();
                p.businessAttr.iMoneyType = EnumManager.iEnumEconomicValue[13];//银币
                p.businessAttr.iBuyPrice = p.iYinBi * p.iCurStack;
                p.businessAttr.iPerNum = p.iCurStack;
                lps.Add(p);
            }
        }
        if (lps.Count > 0)
        {
            return lps;
        }
        return null;
    }

    /// <summary>
    /// 准备拍卖行出售物品列表
    /// </summary>
    public List<Props> GetSellAuctionPropsList()
    {
        // Only BuBangDing and ZhuangBeiBangDing items qualify. No business data is written, and
        // the result is null instead of an empty list.
        if (PackageProps == null)
        {
            return null;
        }

        List<Props> lps = new List<Props>();
        foreach (Props p in PackageProps)
        {
            if (p.id <= 0)
            {
                continue;
            }

            if (p.iBinDing == EnumManager.EnumBinDing.BuBangDing
                || p.iBinDing == EnumManager.EnumBinDing.ZhuangBeiBangDing)
            {
                lps.Add(p);
            }
        }
        if (lps.Count > 0)
        {
            return lps;
        }
        return null;
    }

    /// <summary>
    /// 提炼或出售物品时，初始化可供操作的数据
    /// </summary>
    /// <param name="isExtract">为真则为寻找可提炼物品，为假则为寻找可出售物品</param>
    public void InitExtOrSellData(bool isExtract)
    {
        if (PackageProps == null || PackageProps.Length <= 0)
        {
            return;
        }

        // Both lists are replaced on every call with a loaded bag, so the previous selection is
        // discarded. An empty or unloaded bag keeps the old lists.
        listExtOrSellGuid = new List<long>();
        listExtOrSellProps = new List<Props>();

        // The config array gives the profession filter at [0] and the highest allowed quality at
        // [1].
        int[] cfg;
        int iJob = 0;
        int iQua = 0;
        if (isExtract)
        {
            cfg = Config.GetExtractConfig();
            iJob = cfg[0];
            iQua = cfg[1];
        }
        else
        {
            cfg = Config.GetSellConfig();
            iJob = cfg[0];
            iQua = cfg[1];
        }

        foreach (Props p in PackageProps)
        {   
            //物品筛选条件：职业、品级、物品大类型
            if (p.id <= 0)
            {
                continue;
            }
            if (isExtract)
            {
                // Extraction needs a positive gold value and either big type [1], or big type [5]
                // with second type [5]. Sale takes big type [1] only.
                if (p.iJinBi <= 0)
                {
                    continue; //没有提炼价值
                }
                if (p.iBigType != EnumManager.iEnumPropsBigType[1] && p.iBigType != EnumManager.iEnumPropsBigType[5])
                {
                    continue; //装备或者药品
                }
                if (p.iBigType == EnumManager.iEnumPropsBigType[5] && p.iSecondType != EnumManager.iEnumXiaoHaoSecondType[5])
                {
                    continue;   //药品不被做特例
                }
            }
            else
            {
                if (p.iBigType != EnumManager.iEnumPropsBigType[1])
                {
                    continue;
                }
            }
            // Items above the quality cap are left out. Profession filter 1 keeps only items that
            // do not fit the player's profession, 2 keeps only those that do, and any other value
            // keeps both.
            if (p.iQuality > iQua)
            {
                continue;
            }
            if (iJob == 1 && p.isFitProfessor)
            {
                continue; //非本职
            }
            if (iJob == 2 && !p.isFitProfessor)
            {
                continue; //本职
            }

            //可出售的物品加入列表
            listExtOrSellGuid.Add(p.id);
            listExtOrSellProps.Add(p);
        }
    }
    #endregion

    #region 背包物品操作
    public void HandleSoldToNPC()
    {
        // Builds a confirmation for CurSelectProps, which has to be set. The name is wrapped in a
        // rich-text colour tag taken from textColors by quality, followed by the stack count.
        SoldToNPCQuestion evt = new SoldToNPCQuestion();
        int iQuality = global::Control.packageManager.CurSelectProps.iQuality;
        string name = "<color=" + Utils.ColorToHex(CommonText.textColors[iQuality]) + ">" + " 【" + global::Control.packageManager.CurSelectProps.strName + "】" + "</color>" + " x " + global::Control.packageManager.CurSelectProps.iCurStack;
        QuestionGUI questiongui = new QuestionGUI(string.Format("确定售出{0}?", name), evt, true, -1f, true);
        global::Control.guiManager.OpenGUI(questiongui);
    }

    public void HandleExtractOne()
    {
        // Builds the same confirmation for extraction, with ExtractQuestion as the confirm action
        // and false as the dialog's third argument.
        ExtractQuestion evt = new ExtractQuestion();
        int iQuality = global::Control.packageManager.CurSelectProps.iQuality;
        string name = "<color=" + Utils.ColorToHex(CommonText.textColors[iQuality]) + ">" + " 【" + global::Control.packageManager.CurSelectProps.strName + "】" + "</color>" + " x " + global::Control.packageManager.CurSelectProps.iCurStack;
        QuestionGUI questiongui = new QuestionGUI(string.Format("确定提炼{0}?", name), evt, false, -1f, true);
        global::Control.guiManager.OpenGUI(questiongui);
    }

    /// <summary>
    /// 快捷放入物品功能处理
    /// </summary>
    /// <param name="targetProps"></param>
    public void HanlePropsQuickPut(Props targetProps, int type)
    {
        // Acts only while the full-screen window is open. Types 1 and 100 put the item into the
        // stone-compose panel, creating it as the left panel if another panel is shown; they
        // differ only in the flag passed to SetStones, which is true for 1. Types 2 and 3 do
        // nothing.
        if (targetProps == null) return;
        FullScreenGUI fullGUI = (FullScreenGUI)global::Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
        List<int> iSlotCanBePut = new List<int>();
        //快捷放入类型1：直接放入宝石制作界面----PS：放入物品类型即为宝石
        if (fullGUI != null)
        {
            PackageGUI packGUI = fullGUI.GetPackageGUI();
            switch (type)
            {
                case 1://放入宝石制作界面
                case 100:
                    if (fullGUI.GetLeftGUIID() != GUIDef.GUI_StonesComposeGUI)
                    {
                        StonesComposeGUI stonesCompose = new StonesComposeGUI();
                        if (type == 1)
                        {
                            stonesCompose.SetStones(targetProps, true);
                        }
                        else
                        {
                            stonesCompose.SetStones(targetProps, false);
                        }
                        fullGUI.SetLeftIGUI(stonesCompose);//设置左则界面开启
                    }
                    else
                    {
                        StonesComposeGUI stonesCompose = ((StonesComposeGUI)fullGUI.GetLeftGUI());
                        if (type == 1)
                        {
                            stonesCompose.SetStones(targetProps, true);
                        }
                        else
                        {
                            stonesCompose.SetStones(targetProps, false);
                        }
                    }
                    break;
                case 2://放入强化批量强化材料栏———不使用
                    break;
                case 3://放入提炼界面材料栏---不使用
                    break;
            }

        }

        iSlotCanBePut = null;
    }
    #endregion

    /// <summary>
    /// 依据物品ID获得其道具数量
    /// 1：只查背包  2：只查仓库  3：查背包、仓库
    /// </summary>
    public int GetPropsNumByID(int iPropsID, int type = 1)
    {
        // Sums the stacks of the item id over the bag (type 1), the warehouse (2) or both (3). Any
        // other type returns 0, as do containers that are not loaded.
        int iCurNum = 0;

        if (type == 1 || type == 3)
        {
            //背包
            if (PackageProps != null)
            {
                for (int i = 0; i < PackageProps.Length; i++)
                {
                    if (PackageProps[i] == null)
                    {
                        continue;
                    }

                    if (PackageProps[i].iPropsId != -1 && PackageProps[i].iPropsId == iPropsID)
                    {
                        iCurNum += PackageProps[i].iCurStack;
                    }
                }
            }
        }

        if (type == 2 || type == 3)
        {
            //仓库
            if (WarehouseProps != null)
            {
                for (int i = 0; i < WarehouseProps.Length; i++)
                {
                    if (WarehouseProps[i] == null)
                    {
                        continue;
                    }

                    if (WarehouseProps[i].iPropsId != -1 && WarehouseProps[i].iPropsId == iPropsID)
                    {
                        iCurNum += WarehouseProps[i].iCurStack;
                    }
                }
            }
        }

        return iCurNum;
    }

    /// <summary>
    /// 依据物品ID获得背包中的道具
    /// </summary>
    public Props GetPropsByID(int iPropsID)
    {
        // Returns the first bag slot object with this item id, in slot order, or null.
        if (PackageProps != null)
        {
            for (int i = 0; i < PackageProps.Length; i++)
            {
                if (PackageProps[i] == null)
                {
                    continue;
                }

                if (PackageProps[i].iPropsId != -1 && PackageProps[i].iPropsId == iPropsID)
                {
                    return PackageProps[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 根据物品guid获取物品
    /// </summary>
    /// <param name="guid">物品guid</param>
    /// <param name="iPackage">包裹类型————采用通用包裹类型，可查找多个容器中的物品时则用0表示通用包裹类型</param>
    /// <returns>物品【不存在】则返回【null】</returns>
    public Props GetPropsByGuid(long guid, int iPackage)
    {
        // The bag is searched before the warehouse, and the live slot object is returned.
        if (guid <= 0)
        {
            return null;
        }
        if (iPackage == EnumManager.iEnumPackage[0] || iPackage == EnumManager.iEnumPackage[1])
        {
            if (PackageProps != null)
            {
                for (int i = 0; i < PackageProps.Length; i++)
                {
                    if (PackageProps[i].id == guid)
                    {
                        return PackageProps[i];
                    }
                }
            }
        }

        if (iPackage == EnumManager.iEnumPackage[0] || iPackage == EnumManager.iEnumPackage[2])
        {
            if (WarehouseProps != null)
            {
                for (int i = 0; i < WarehouseProps.Length; i++)
                {
                    if (WarehouseProps[i].id == guid)
                    {
                        return WarehouseProps[i];
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 玩家等级变动物品属性检查接口———
    /// 背包物品可能会有最低等级要求，当玩家升级后，将有一些物品又可以使用
    /// </summary>
    public void LevelUpChecking(int iPlayerLevel)
    {
        // Recomputes isCanBeUse for every bag slot, placeholders included, using the level from
        // PlayerManager.player.iLevel through CheckPropsCanBeUse. Clones of usable items of big
        // type [1] go to the novice guide, which receives the list even when it is empty.
        List<Props> lPs = new List<Props>();

        if (PackageProps != null)//检查背包数据
        {
            for (int i = 0; i < PackageProps.Length; i++)
            {
                PackageProps[i].isCanBeUse = global::Control.packageManager.CheckPropsCanBeUse(PackageProps[i]);
                if (PackageProps[i].isCanBeUse && PackageProps[i].iBigType == EnumManager.iEnumPropsBigType[1])
                {
                    Props p = PackageProps[i].CloneSelf();
                    lPs.Add(p);
                }
            }
        }

        //新手指引检查加入新物品
        global::Control.noviceGuideManager.SetGuidProps(lPs);
    }

    /// <summary>
    /// 查看物品类奖励
    /// </summary>
    public void ViewReward(Reward reward)
    {
        // Types 1 and 3 open the reward window. Type 2 with a positive id requests item details by
        // item id with guid -1 and shows them as ViewProps. Other types do nothing.
        if (reward == null) return;

        if (reward.iType == 1)
        {
            global::Control.guiManager.OpenGUI(new ViewRewardGUI(reward));
        }
        else if (reward.iType == 2)
        {
            if (reward.id > 0)
            {
                global::Control.packageManager.InitSelectProps(
                     EnumInitPropsType.ViewProps, true, -1, reward.id, -1, null);
            }
        }
        else if (reward.iType == 3)
        {
            global::Control.guiManager.OpenGUI(new ViewRewardGUI(reward));
        }
    }

    //物品获取途径的类型
    public enum DropType
    {
        /// <summary>
        /// One value per source column of the acquisition table, in the order LoadPropsDropInfo
        /// reads the columns.
        /// </summary>
        Store,   //商店
        NPC,     //NPC
        JiShou,  //集市
        FuBen,   //副本
        YeWai,   //野外
        WanFa,   //活动
        KuaFu,   //跨服战
        YunYingHuoDong, //运营活动
        GongHui, //公会
        ZhenYing  //阵营
    }

    //初始化物品详细属性的来源类型
    public enum EnumInitPropsType
    {
        /// <summary>
        /// Chooses what InitSelectProps does with a detail reply.
        /// </summary>
        ViewProps,   //查看物品
        HitStarCost  //装备升星材料
    }

    public class DropInfo
    {
        /// <summary>
        /// iTargetID holds the id from the source column named by enumDropType. targetVector2 is
        /// set only for YeWai, and strSerchName only for JiShou.
        /// </summary>
        public int iPropsID;
        public DropType enumDropType;
        public string strBtnName;
        public int iTargetID;   //跳转的目标ID
        public Vector2 targetVector2;   //跳转目标二维坐标点
        public string strSerchName;//集市查找的装备名称
    }

    //物品变动推送，引导物品表
    public class BroadCastTypes
    {
        /// <summary>
        /// Type codes of a changed item, passed to the novice guide after bag changes.
        /// </summary>
        public int iBigType;
        public int iSecondType;
        public int iThirdType;
    }

    /// <summary>
    /// 加载物品获取途径信息表
    /// </summary>
    public void LoadPropsDropInfo(bool isLoad)
    {
        // isLoad false releases the table. Loading is skipped when the table already has entries.
        if (!isLoad)
        {
            if (dicPropsDropInfo != null)
            {
                dicPropsDropInfo.Clear();
                dicPropsDropInfo = null;
            }

            return;
        }

        if (dicPropsDropInfo != null && dicPropsDropInfo.Count > 0)
        {
            return;
        }

        // Each row is read in a fixed order: an int item id, a short store id, then strings for
        // NPC, market name, instance, field, activity and cross-server, then shorts for
        // operations, guild and camp. -1, or "-1" for strings, means no route of that kind.
        FileIO file = new FileIO("ti_huoqu_tujing.dat", true);
        if (file.CheckFile())
        {
            dicPropsDropInfo = new Dictionary<int, List<DropInfo>>();

            int rowCount = file.GetShort();
            for (int i = 0; i < rowCount; i++)
            {
                List<DropInfo> lDi = new List<DropInfo>();

                int iPropsID = file.GetInt();//物品ID

                short iStoreID = file.GetShort();//商店ID
                if (iStoreID != -1)
                {
                    DropInfo di = new DropInfo();
                    di.iPropsID = iPropsID;
                    di.enumDropType = DropType.Store;
                    di.strBtnName = "点击前往";
                    di.iTargetID = iStoreID;
                    lDi.Add(di);
                }

                string str_NPC_ID = file.GetString();//NPC
                if (str_NPC_ID != "-1")
                {
                    // NPC and instance strings are name,id pairs separated by '|'. A pair without
                    // exactly two parts is logged and skipped, while a non-numeric id makes
                    // int.Parse throw.
                    string[] strs = str_NPC_ID.Split('|');
                    if (strs.Length >= 1)
                    {
                        for (int k = 0; k < strs.Length; k++)
                        {
                            DropInfo NPCDi = new DropInfo();
                            string[] strs2 = strs[k].Split(',');
                            if (strs2.Length != 2)
                            {
                                Debuger.LogError(string.Format("道具ID={0}的NPC商店获取途径填写有误!", iPropsID));
                                continue;
                            }
                            int NpcID = int.Parse(strs2[1]);
                            string bnt_Name = strs2[0];
                            NPCDi.iPropsID = iPropsID;
                            NPCDi.enumDropType = DropType.NPC;
                            NPCDi.strBtnName = bnt_Name;
                            NPCDi.iTargetID = NpcID;
                            lDi.Add(NPCDi);
                        }
                    }
                }

                string str_Store_Name = file.GetString();//集市
                if (str_Store_Name != "-1")
                {
                    DropInfo di = new DropInfo();
                    di.iPropsID = iPropsID;
                    di.enumDropType = DropType.JiShou;
                    di.strBtnName = "点击前往";
                    di.strSerchName = str_Store_Name;
                    lDi.Add(di);
                }

                string str_FuBen_ID = file.GetString();//副本
                if (str_FuBen_ID != "-1")
                {
                    string[] strs = str_FuBen_ID.Split('|');
                    if (strs.Length >= 1)
                    {
                        for (int k = 0; k < strs.Length; k++)
                        {
                            DropInfo FuBenDi = new DropInfo();
                            string[] strs2 = strs[k].Split(',');
                            if (strs2.Length != 2)
                            {
                                Debuger.LogError(string.Format("道具ID={0}的副本获取途径填写有误!", iPropsID));
                                continue;
                            }
                            int FuBenID = int.Parse(strs2[1]);
                            string bnt_Name = strs2[0];
                            FuBenDi.iPropsID = iPropsID;
                            FuBenDi.enumDropType = DropType.FuBen;
                            FuBenDi.strBtnName = bnt_Name;
                            FuBenDi.iTargetID = FuBenID;
                            lDi.Add(FuBenDi);
                        }
                    }
                }

                string str_YeWai_ID = file.GetString();//野外
                if (str_YeWai_ID != "-1")
                {
                    string[] strs = str_YeWai_ID.Split('|');
                    if (strs.Length >= 1)
                    {
                        for (int k = 0; k < strs.Length; k++)
                        {
                            DropInfo YeWaiDi = new DropInfo();
                            string[] strs2 = strs[k].Split(',');
                            // Field entries need four parts: button name, id, x and y. The
                            // coordinates become targetVector2.
                            if (strs2.Length != 4)
                            {
                                Debuger.LogError(string.Format("道具ID={0}的野外获取途径填写有误!", iPropsID));
                                continue;
                            }
                            int YeWaiID = int.Parse(strs2[1]);
                            string bnt_Name = strs2[0];
                            int x = int.Parse(strs2[2]);
                            int y = int.Parse(strs2[3]);
                            YeWaiDi.iPropsID = iPropsID;
                            YeWaiDi.enumDropType = DropType.YeWai;
                            YeWaiDi.strBtnName = bnt_Name;
                            YeWaiDi.iTargetID = YeWaiID;
                            YeWaiDi.targetVector2 = new Vector2(x, y);
                            lDi.Add(YeWaiDi);
                        }
                    }
                }

                string str_WanFa_ID = file.GetString();//玩法
                if (str_WanFa_ID != "-1")
                {
                    string[] strs = str_WanFa_ID.Split('|');
                    if (strs.Length >= 1)
                    {
                        for (int k = 0; k < strs.Length; k++)
                        {
                            // Activity and cross-server strings are bare ids separated by '|'. The
                            // button label is the system name from fightGUI.kfs when that id is
                            // known, and the generic label otherwise.
                            int iWanFaID = int.Parse(strs[k]);
                            DropInfo wanFaDi = new DropInfo();
                            wanFaDi.iPropsID = iPropsID;
                            wanFaDi.enumDropType = DropType.WanFa;
                            if (global::Control.fightGUI.kfs.ContainsKey(iWanFaID))
                            {
                                wanFaDi.strBtnName = global::Control.fightGUI.kfs[iWanFaID].str_xitong_mingcheng;
                            }
                            else
                            {
                                wanFaDi.strBtnName = "点击前往";
                            }
                            wanFaDi.iTargetID = iWanFaID;
                            lDi.Add(wanFaDi);
                        }
                    }
                }

                string str_KuaFu_ID = file.GetString();//跨服
                if (str_KuaFu_ID != "-1")
                {
                    string[] strs = str_KuaFu_ID.Split('|');
                    if (strs.Length >= 1)
                    {
                        for (int k = 0; k < strs.Length; k++)
                        {
                            int iKuaFuID = int.Parse(strs[k]);
                            DropInfo kuaFuDi = new DropInfo();
                            kuaFuDi.iPropsID = iPropsID;
                            kuaFuDi.enumDropType = DropType.KuaFu;
                            if (global::Control.fightGUI.kfs.ContainsKey(iKuaFuID))
                            {
                                kuaFuDi.strBtnName = global::Control.fightGUI.kfs[iKuaFuID].str_xitong_mingcheng;
                            }
                            else
                            {
                                kuaFuDi.strBtnName = "点击前往";
                            }
                            kuaFuDi.iTargetID = iKuaFuID;
                            lDi.Add(kuaFuDi);
                        }
                    }
                }

                short iYunYingID = file.GetShort();//运营活动
                if (iYunYingID != -1)
                {
                    DropInfo di = new DropInfo();
                    di.iPropsID = iPropsID;
                    di.enumDropType = DropType.YunYingHuoDong;
                    di.strBtnName = "点击前往";
                    di.iTargetID = iYunYingID;
                    lDi.Add(di);
                }

                short iGonghuiID = file.GetShort();//公会
                if (iGonghuiID != -1)
                {
                    //公会类型【100：宝库领取，200：公会商店，300：公会活动】
                    DropInfo di = new DropInfo();
                    di.iPropsID = iPropsID;
                    di.enumDropType = DropType.GongHui;
                    string strBtn = "点击前往";
                    switch (iGonghuiID)
                    {
                        case 100:
                            strBtn = "公会宝库";
                            break;
                        case 200:
                            strBtn = "公会商店";
                            break;
                        case 300:
                            strBtn = "公会活动";
                            break;
                    }
                    di.strBtnName = strBtn;
                    di.iTargetID = iGonghuiID;
                    lDi.Add(di);
                }

                //阵营处理
                short iZhengYingID = file.GetShort();//阵营
                if (iZhengYingID != -1)
                {
                    //阵营类型【100：阵营宝库，200：阵营商店，300：阵营活动】
                    DropInfo di = new DropInfo();
                    di.iPropsID = iPropsID;
                    di.enumDropType = DropType.ZhenYing;
                    string strBtn = "点击前往";
                    switch (iZhengYingID)
                    {
                        case 100:
                            strBtn = "阵营宝库";
                            break;
                        case 200:
                            strBtn = "阵营商店";
                            break;
                        case 300:
                            strBtn = "阵营活动";
                            break;
                    }
                    di.strBtnName = strBtn;
                    di.iTargetID = iZhengYingID;
                    lDi.Add(di);
                }
                // The first row for an item id wins, and items with no route are not stored.
                if (!dicPropsDropInfo.ContainsKey(iPropsID))
                {
                    if (lDi.Count > 0)
                    {
                        dicPropsDropInfo.Add(iPropsID, lDi);
                    }
                }
            }
        }
        // Close runs even when the file is missing, in which case the table stays null.
        file.Close();
    }

    #region 资源释放
    /// <summary>
    /// Releases icons held by slot entries and sets both arrays to null. The next init reply for
    /// each container builds its array again.
    /// </summary>
    public void Reset()
    {
        //包裹资源释放
        if (PackageProps != null)
        {
            for (int i = 0; i < PackageProps.Length; i++)
            {
                if (PackageProps[i].texPicture != null)
                {
                    Resource.FreeIcon(PackageProps[i].strPictureName);
                    PackageProps[i].texPicture = null;
                }
            }
            PackageProps = null;
        }

        //仓库资源释放
        if (WarehouseProps != null)
        {
            for (int i = 0; i < WarehouseProps.Length; i++)
            {
                if (WarehouseProps[i].texPicture != null)
                {
                    Resource.FreeIcon(WarehouseProps[i].strPictureName);
                    WarehouseProps[i].texPicture = null;
                }
            }
            WarehouseProps = null;
        }
    }
    #endregion
}

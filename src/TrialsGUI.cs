/*
 * Runs the trial task screen. Init requests trial data. InitTrialsTaskData fills the static task
 * list, the entry counters and the prices from a server message, and it sets up one reward slide
 * per task plus the vertical task slide. Draw shows the task rows with their reward strips and the
 * buttons, which send codes to GUIEvent: 1 close, 2 sweep, 3 start, 4 refresh, 8 select, 9 reward
 * details. Action updates the slides, counts down to the next refresh and asks for new data once
 * the timer hits zero. Static members let ModifyEnterTime, ReduceEnterTime and GetAward work
 * without an instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ComponentEngine;

public class TaskData
{
    public int task_id;
    public string task_icon;
    public Texture2D iconTexture;
    /// <summary>
    /// Holds the quality level. InitTrialsTaskData clamps it to a valid index into
    /// CommonTexture2.PropsColorBGCircle.
    /// </summary>
    public byte task_pingzhi;
    public string task_Des;
    /// <summary>
    /// TrialCarnetGUI draws this many stars for the task.
    /// </summary>
    public int banding_guangqia;
    public int guangqia_score;
    public string strName = string.Empty;
    public Reward[] ashow;
    
    /// <summary>
    /// Each task has its own horizontal slide for its reward strip, sized from the number of
    /// rewards.
    /// </summary>
    public Slide awardSlide;
    /// <summary>
    /// Sweeping is allowed only when this is true. Otherwise strSweepTips is shown as a tip.
    /// </summary>
    public bool CanSweep;
    public string strSweepTips;
    public TaskData()
	{
	}
}

public class TrialsGUI : IGUI
{
    private GuiData gData;
    private GUIResource guiRes;
    /// <summary>
    /// This static list is shared through GetAward. It is replaced on each parse and set to null by
    /// Close.
    /// </summary>
    private static List<TaskData> allTask;
    /// <summary>
    /// A value of -1 means no task is selected. In that state the sweep and start buttons are drawn
    /// gray and do nothing.
    /// </summary>
    private int iSelectedTask = -1;
    private int iClickTask;
    private Reward clickAward;

    //GuiData
    private int refresh_time;
    /// <summary>
    /// The remaining free entries and remaining purchases are static, so ModifyEnterTime and
    /// ReduceEnterTime can change them from outside.
    /// </summary>
    private static int remain_count;
    private static int remain_buy;
    public static byte cost_type;
    public static int cost_value;
    public static byte buy_cost_type;
    public static int buy_cost_value;
    /////////////////

    private static int wupingCount;
    private string strDes;
    private Slide taskSlide;
    private float timeNow;//显示刷新倒计时
    private bool isSendReq;
    private bool isSend = true;
    public TrialsGUI()
	{
	}

    /**
     * 
     **/
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /**
	 * 
	 **/
    public void Init()
    {
        gData = new GuiData();
        gData.isShow = false;
        gData.id = GUIDef.GUI_TrialsGUI;
        guiRes = new GUIResource("TrialsGUI", true, -1, -1);
        gData.x = (int)guiRes.ox;
        gData.y = (int)guiRes.oy;
        gData.width = guiRes.width;
        gData.height = guiRes.height;

        taskSlide = new Slide(guiRes.rects[71], Control.inputManager, -1, SlideType.UpDown, 1000);
        // This is a starting countdown. InitTrialsTaskData replaces it with the server's refresh
        // time.
        timeNow = 100f;
        allTask = new List<TaskData>();
        strDes = "1.点击全部刷新需要花费钻石\n2.怪物具有品质，品质越高，奖励越丰厚\n3.完成试炼时评分越高，奖励内容将具有加成\n4.失败不会扣除可完成试炼次数\n5.首次通关主线副本，试炼任务将进行一次刷新";
        // Sends the data request. InitTrialsTaskData is the method that fills allTask from a
        // message.
        InData();
    }

    /**
	 * 打开界面
	 **/
    public void Open()
    {
        gData.isShow = true;
    }

    /**
	 * 关闭界面
	 **/
    public void Close()
    {
        gData.isShow = false;
        gData = null;
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        // Frees each reward icon by name and then drops the list, so GetAward returns null until
        // the next parse.
        foreach (TaskData task in allTask)
            for (int i = 0; i < task.ashow.Length; i++)
                Resource.FreeIcon(task.ashow[i].strIcon);

        allTask = null;
        
    }

    /**
	 * 逻辑处理
	 **/
    public void Action()
    {
       
        if (gData == null || !gData.isFocus)
            return;

        if (taskSlide != null)
            taskSlide.Update();

        if (allTask != null)
        {
            // The touch areas move with the scroll. The first starts at rects[72] plus the task
            // slide position, and each later one is one row height further down.
            Rect onewupinrect = guiRes.rects[72];
            onewupinrect.y += taskSlide.CurrSlidePos;
            for (int i = 0; i < allTask.Count; i++)
            {
                if (allTask[i].awardSlide != null)
                {
                    allTask[i].awardSlide.ResizeTouchRect(onewupinrect);
                    allTask[i].awardSlide.Update();
                }
                
                onewupinrect.y += guiRes.rects[70].height;
            }
        }

        //倒计时减为0之前30秒内点击，服务器算作为第二天请求数据量的读取，读取后需要再次主动请求数据，以刷新试炼界面
        if (timeNow > 0)
        {
            // The timer counts down and is clamped so it never goes below zero for the display.
            // While time remains, isSend is set again so a later request can go out.
            timeNow -= Time.deltaTime;
            timeNow = Mathf.Clamp(timeNow, 0, 10000000);
            if (!isSend)
            { 
                isSend = true;
            }
        }
        else
            isSendReq = true;

        // Once the timer reaches zero, one request goes out and both flags are cleared. The next
        // request needs the timer to rise above zero again, which happens when a new parse sets
        // timeNow. For example, with refresh_time 5, a single request is sent about 5 seconds
        // later.
        if (isSendReq && isSend)
            CheckTimeIsEnd(timeNow);
    }
    /**
	 * 
	 **/
    public void Draw()
    {
        if (gData != null && gData.isShow)
        {
            GUI.BeginGroup(new Rect(gData.x, gData.y, gData.width, gData.height));
            Window(gData.id);
            GUI.EndGroup();
        }
    }

    /**
     * 
     * 绘制每个窗口，GUI.Window调用委托
     **/
    private void Window(int windowId)
    {
        GUI.DrawTexture(guiRes.rects[35], guiRes.images[35]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[30], guiRes.images[30], 10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[74], guiRes.images[30], 10);

        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);

        GUI.Label(guiRes.rects[41], "玩法说明", CommonText.str24middleStyles[10]);
        GUI.Label(guiRes.rects[59], strDes, CommonText.str22upperleftStyles[10]);

        if (GUI.Button(guiRes.rects[65], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent(1);
            return;
        }

        GUI.Label(guiRes.rects[66], "刷新倒计时:", CommonText.str20leftStyles[9]);
        GUI.Label(guiRes.rects[75], "消耗:", CommonText.str20leftStyles[9]);
        GUI.Label(guiRes.rects[67], Utils.GetTimeFormat(timeNow, 3), CommonText.str20leftStyles[10]);//倒计时
        GUI.Label(guiRes.rects[40], "今日可完成试练次数：", CommonText.str18leftStyles[9]);
        GUI.Label(guiRes.rects[46], remain_count.ToString(), CommonText.str18leftStyles[10]);

        //花费金额信息
        GUI.Label(guiRes.rects[36], cost_value.ToString(), CommonText.str20leftStyles[10]);
        GUI.DrawTexture(guiRes.rects[37], CommonTexture2.EconomicIcon[cost_type]);

        if (MyGUI.Button(guiRes.rects[27], "刷新", CommonStyle.buttonStyle11))
            GUIEvent(4);

        // The action buttons work only when a task is selected and at least one free or buyable
        // entry is left. Otherwise gray copies are drawn and their results are ignored.
        if (iSelectedTask != -1 && (remain_count + remain_buy) > 0)
        {
            if (MyGUI.Button(guiRes.rects[28], "扫荡", CommonStyle.buttonStyle21))
                GUIEvent(2);

            if (MyGUI.Button(guiRes.rects[29], "开始试炼", CommonStyle.buttonStyle32))
                GUIEvent(3);
        }
        else
        {
            MyGUI.Button(guiRes.rects[28], "扫荡", CommonStyle.buttonGrayStyle);
            MyGUI.Button(guiRes.rects[29], "开始试炼", CommonStyle.buttonGrayStyle);
        }

        DrawTask();
    }

    private void DrawTask()
    {

        if (allTask == null || allTask.Count < 1)
            return;

        // Row rects use panel coordinates. Subtracting rects[70] puts the first row at the group
        // origin, and the task slide adds the vertical scroll.
        Vector2 startPos = new Vector2(-guiRes.rects[70].x, taskSlide.CurrSlidePos - guiRes.rects[70].y);
        GUI.BeginGroup(guiRes.rects[71]);
        for (int i = 0; i < allTask.Count; i++)
        {
            Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[31], startPos), guiRes.images[31], 10);

            GUI.DrawTexture(OffsetRect(guiRes.rects[10], startPos), guiRes.images[10]);

            GUI.DrawTexture(OffsetRect(guiRes.rects[4], startPos), allTask[i].iconTexture);
            
            GUI.DrawTexture(OffsetRect(guiRes.rects[4], startPos), CommonTexture2.PropsColorBGCircle[allTask[i].task_pingzhi]);

            if (i == iSelectedTask)
            {
                Graphics.DrawTextureWithPixBorder(OffsetRect(guiRes.rects[31], startPos), CommonTexture2.SelectFrameWidth, 30);
            }

            GUI.Label(OffsetRect(guiRes.rects[5], startPos), allTask[i].strName, CommonText.str24middleStyles[16]);
            GUI.Label(OffsetRect(guiRes.rects[43], startPos), "奖励：", CommonText.str20middleStyles[16]);
            GUI.Label(OffsetRect(guiRes.rects[50], startPos), allTask[i].task_Des, CommonText.str16upperleftStyles[16]);
            // A task with no rewards shows three placeholder images in place of the strip.
            if (allTask[i].ashow == null || allTask[i].ashow.Length < 1)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[18], startPos), guiRes.images[18]);
                GUI.DrawTexture(OffsetRect(guiRes.rects[21], startPos), guiRes.images[18]);
                GUI.DrawTexture(OffsetRect(guiRes.rects[24], startPos), guiRes.images[18]);
            }
            else
            { 
                // The reward strip is placed like the task rows, but along x, using rects[73] and
                // that task's own slide.
                Vector2 tempPos = new Vector2(allTask[i].awardSlide.CurrSlidePos - guiRes.rects[73].x, -guiRes.rects[73].y);
                GUI.BeginGroup(OffsetRect(guiRes.rects[72], startPos));
                for (int j = 0; j < allTask[i].ashow.Length; j++)
                {
                    if (allTask[i].ashow[j] == null)
                        continue;
                    Rect currRect = OffsetRect(guiRes.rects[18], tempPos);
                    Graphics.DrawRewardInfo(currRect, allTask[i].ashow[j], true);
                    // A press on a reward counts only when the award slide reports IsClick. The
                    // reward is then stored for event 9.
                    if (GUI.Button(currRect, string.Empty, GUIStyle.none) && allTask[i].awardSlide.IsClick)
                    {
                        clickAward = allTask[i].ashow[j];
                        GUIEvent(9);
                    }
                    tempPos.x += guiRes.rects[73].width;
                }
                GUI.EndGroup();
            }

            // The row's invisible button selects the task only when the task slide reports
            // IsClick.
            if (GUI.Button(OffsetRect(guiRes.rects[31], startPos), string.Empty, GUIStyle.none) && taskSlide.IsClick)
            {
                iClickTask = i;
                GUIEvent(8);
            }

            startPos.y += guiRes.rects[70].height;
        }
        GUI.EndGroup();
    }

    /**
	 * 
	 **/
    private Rect OffsetRect(Rect rect, Vector2 pos)
    {
        return new Rect(rect.x + pos.x, rect.y + pos.y, rect.width, rect.height);
    }

    /**
	 * 
	 **/
    public int CurrentClickButton()
    {
        return (int)ComponentEngine.EGuideUIEvent.None;
    }

    /**
	 * 
	 **/
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {

    }

    /**
	 * 
	 **/
    public GuiData GetGUIData()
    {
        return gData;
    }

    /**
     * 
     **/
    public void GUIEvent(int eventType)
    {
        if (!gData.isFocus || !Control.inputManager.GetState())
            return;

        // Events are also dropped whenever the guide manager refuses UI events.
        if (!Control.myGuideManager.CanTriggerUiEvent())
            return;
        switch (eventType)
        {
            case 1:     //关闭
                Control.guiManager.CloseGUI();
                break;
            case 2:     //扫荡
                // With no free entries left, pressing sweep offers to buy one entry at
                // buy_cost_value if any purchases remain. If none remain, it shows a message
                // instead. Either way no sweep happens.
                if (remain_count <= 0)
                {
                    if (remain_buy > 0)
                    {
                        string strHint = string.Format("是否花费<color=red>{0}</color><color=yellow>{1}</color>购买1次进入次数?\n剩余购买次数<color=yellow>{2}</color>"
                            , buy_cost_value, EnumManager.strEnumEconomicValue[buy_cost_type], remain_buy);
                        BuyEnterTimeQuestion questioninfo = new BuyEnterTimeQuestion(ESceneType.ETrial, 1);
                        //确认购买次数提示框
                        QuestionGUI questionGui = new QuestionGUI(strHint, questioninfo, false, -1, true);
                        Control.guiManager.OpenGUI(questionGui);
                    }
                    else
                        Control.guiManager.OpenGUI(new ShowInfoGUI("已经没有购买次数了"));
                    
                    return;
                }

                // This case and case 3 use iSelectedTask as an index. Draw sends them only while a
                // task is selected.
                if (allTask[iSelectedTask].CanSweep)
                {
                    MopUpGUI.strTrialName = allTask[iSelectedTask].strName;
                    Control.guiManager.OpenGUI(MopUpGUI.Instance());
                    FubenManager.HandleMopUp(true, allTask[iSelectedTask].task_id);
                }
                else
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, allTask[iSelectedTask].strSweepTips, false));

                break;
            case 3:     //开始试炼
                // Start follows the same buy-or-message path as sweep when no free entries are
                // left. Otherwise it starts the selected task.
                if (remain_count <= 0)
                {
                    if (remain_buy > 0)
                    {
                        string strHint = string.Format("是否花费<color=red>{0}</color><color=yellow>{1}</color>购买1次进入次数?\n剩余购买次数<color=yellow>{2}</color>"
                            , buy_cost_value, EnumManager.strEnumEconomicValue[buy_cost_type], remain_buy);
                        BuyEnterTimeQuestion questioninfo = new BuyEnterTimeQuestion(ESceneType.ETrial, 1);
                        //确认购买次数提示框
                        QuestionGUI questionGui = new QuestionGUI(strHint, questioninfo, false, -1, true);
                        Control.guiManager.OpenGUI(questionGui);
                    }
                    else
                        Control.guiManager.OpenGUI(new ShowInfoGUI("已经没有购买次数了"));
                }
                else
                    TrialsManager.StartTrial(true, allTask[iSelectedTask].task_id);
                
                break;
            case 4:     //刷新
                // The refresh is only offered when the player's balance in the cost_type currency
                // covers cost_value. Otherwise a top-up tip is shown.
                if (PlayerManager.player.GetEconomicValue((EnumManager.EnumEconomicValue)cost_type) >= cost_value)
                {
                    string strHint = string.Format("刷新将会令你的所有试炼怪物均发生改变（包括<color=red>品质、内容</color>与<color=red>奖励</color>）,您确定花费<color=yellow>{0}</color><color=red>{1}</color>,进行刷新吗？"
                            , cost_value, EnumManager.strEnumEconomicValue[cost_type]);
                    TrialsBuyInfo questioninfo = new TrialsBuyInfo();
                    QuestionGUI questionGui = new QuestionGUI(strHint, questioninfo, false, -1, true);
                    Control.guiManager.OpenGUI(questionGui);
                }
                else
                {
                    TipsInfoGUI tipsinfo = new TipsInfoGUI(2.0f, string.Format("你的{0}不够，请充值", EnumManager.strEnumEconomicValue[cost_type]), false);
                    Control.guiManager.OpenGUI(tipsinfo);
                }
                break;
            case 8:    //选中
                // Choosing a different task moves every task's reward slide back with MoveToTop.
                if (iClickTask != iSelectedTask)
                {
                    iSelectedTask = iClickTask;
                    for (int i = 0; i < allTask.Count; i++)
                    {
                        allTask[i].awardSlide.MoveToTop();
                    }
                }
                break;
            case 9:     //奖励详情
                if (clickAward != null)
                    Control.packageManager.ViewReward(clickAward);
                break;
            default:
                break;
        }
    }

    /**
     * 判断剩余时间是否为0，为0发送一次刷新挑战界面“带请求，30秒跨点判断”
     * 
     **/
    public void CheckTimeIsEnd(float nowTime)
    {
        // A request is sent only when the timer is at zero and at least one task is loaded. Both
        // flags are cleared so Action does not send it again every frame.
        if (nowTime <= 0 && allTask.Count > 0)
        {
            Control.trialsManager.GetAllTowerInfoDate();
            isSendReq = false;
            isSend = false;
        }
    }

    /**
	 * 
	 **/
    public void InData()
    {
        Control.trialsManager.GetAllTowerInfoDate();  
    }

    /**
	 * 
	 **/
    public void SetFoucs(bool ok)
    {
        gData.isFocus = ok;
        taskSlide.Enable = ok;
    }

    public static void ModifyEnterTime(int surTime, int surBuyTime)
    {
        remain_count = surTime;
        remain_buy = surBuyTime;
    }

    /// <summary>
    /// The count drops only while it is positive and is clamped at zero. For example, 1 minus 3
    /// gives 0. The notify badge is updated every time, even when nothing is subtracted.
    /// </summary>
    public static void ReduceEnterTime(int time = 1)
    {
        if (remain_count > 0)
        {
            remain_count -= (short)time;
            if (remain_count < 0)
                remain_count = 0;
        }

        Control.fightGUI.SetNotifyNum(BtnFunc.yongzheshilian, 0, remain_count);
    }

    public void InitTrialsTaskData(Message reMsg, int result)
    { 
        // Clearing isSend and resetting timeNow starts the countdown again. The next Action sets
        // isSend back because timeNow is above zero.
        isSend = false;
        // Fields must be read in the message's order: refresh time, free entries, purchases left,
        // purchase price type and value, refresh price type and value, then the task count and the
        // tasks.
        refresh_time = reMsg.GetInt();
        timeNow = refresh_time;
        remain_count = reMsg.GetShort();
        Control.fightGUI.SetNotifyNum(BtnFunc.yongzheshilian, 0, remain_count);
        remain_buy = reMsg.GetShort();
        buy_cost_type = reMsg.GetByte();
        buy_cost_value = reMsg.GetInt();
        cost_type = reMsg.GetByte();
        cost_value = reMsg.GetInt();
        
        // Both currency types are clamped to valid EconomicIcon indexes. The same values also
        // index EnumManager.strEnumEconomicValue in GUIEvent.
        buy_cost_type = (byte)Mathf.Clamp(buy_cost_type, 0, CommonTexture2.EconomicIcon.Length - 1);
        cost_type = (byte)Mathf.Clamp(cost_type, 0, CommonTexture2.EconomicIcon.Length - 1);

        int allTaskCount;
        allTaskCount = reMsg.GetShort();
        allTask = new List<TaskData>();
        // oriRect follows each task's row, moving down one row height per task, so each award
        // slide's touch area lines up with its row.
        Rect oriRect = guiRes.rects[72];
        for (int i = 0; i < allTaskCount; i++)
        {
            TaskData task = new TaskData();
            task.task_id = reMsg.GetInt();  
            task.strName = reMsg.GetString();
            task.task_icon = reMsg.GetString();
            task.iconTexture = Resource.GetIcon(task.task_icon, 1, 1, false, false);
            task.task_pingzhi = reMsg.GetByte();
            task.task_pingzhi = (byte)Mathf.Clamp(task.task_pingzhi, 0, CommonTexture2.PropsColorBGCircle.Length - 1);
            task.task_Des = reMsg.GetString();
            task.banding_guangqia = reMsg.GetInt();
            task.guangqia_score = reMsg.GetInt();
            // This is passed by ref after the id and score fields are read, so that CanSweep and
            // strSweepTips can be set from the parsed task.
            FubenManager.CheckCanTrialCanSweep(ref task);
            wupingCount = reMsg.GetShort();
            task.ashow = new Reward[wupingCount];
            for (int j = 0; j < wupingCount; j++)
            {
                task.ashow[j] = new Reward();
                task.ashow[j].iType = reMsg.GetByte();
                task.ashow[j].id = reMsg.GetInt();
                task.ashow[j].iNum = reMsg.GetInt();
                task.ashow[j].strName = reMsg.GetString();
                task.ashow[j].strIcon = reMsg.GetString();
                task.ashow[j].texIcon = Resource.GetIcon(task.ashow[j].strIcon, 1, 1, false, false);
                task.ashow[j].iQuality = reMsg.GetByte();
                task.ashow[j].iPlayerLevel = reMsg.GetShort();
                task.ashow[j].strDes = reMsg.GetString();
            }
            task.awardSlide = new Slide(oriRect, Control.inputManager, -1, SlideType.LeftRight, 1000);
            // The strip length is the reward count times the slot width. For example, 4 rewards at
            // 90 each gives 360.
            task.awardSlide.MaxLength = task.ashow.Length * guiRes.rects[73].width;
            oriRect.y += guiRes.rects[70].height;
            allTask.Add(task);
        }

        // The scroll length is the row height times the task count. The old selection is kept if
        // it is still in range. Otherwise it becomes 0, or -1 when the list is empty.
        taskSlide.MaxLength = guiRes.rects[70].height * allTask.Count;
        if (iSelectedTask < 0 || iSelectedTask >= allTask.Count)
            iSelectedTask = allTask.Count > 0 ? 0 : -1;
    }

    /// <summary>
    /// Returns the static list itself, not a copy. It is null after Close.
    /// </summary>
    public static List<TaskData> GetAward()
    { 
        return allTask;
    }
}

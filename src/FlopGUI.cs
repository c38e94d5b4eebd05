/*
 * Runs a card-flip reward window with three face-down cards. Instance stores the free and paid
 * flip counts and the paid cost in static fields. Init lays out the rectangles for each card and
 * creates empty Award slots, and Draw turns clicks into GUIEvent codes. A free flip marks the card
 * as waiting and calls FubenManager.HandleFlop, while a paid flip first goes through a
 * confirmation dialog. When the answer arrives, Flop fills the card's reward, starts its flip
 * animation and spends one flip. Action advances the animations each frame and runs two timers in
 * turn: a 30-second flip window, then a 5-second countdown to closing.
 */
using System;
using System.Text;
using UnityEngine;

//翻牌界面
public class FlopGUI : IGUI
{
    //最大奖品个数
    public const int MAX_AWARD_COUNT = 3;
    /// <summary>
    /// Window state shared with the GUI manager. Close sets it to null, after which Action, Draw
    /// and GetGUIData all treat the window as gone.
    /// </summary>
    GuiData guiData;
    //资源
    GUIResource guiRes;
    //界面
    private static FlopGUI flopGUI;
    //翻牌次数
    static byte iFreeFlopTime = 0;
    /// <summary>
    /// These counters and the cost are static, so every Instance call overwrites them, even when it
    /// returns a window that already exists. Flop spends free flips before paid ones.
    /// </summary>
    static byte iPayFlopTime = 0;
    //翻牌消耗货币类型
    static byte iPayFlopType = 0;
    //翻牌消耗货币数量
    static int iPayFlopValue = 0;
    //点击第几张牌
    byte iClickCard;
    //翻牌动画时间
    float fFlopTime = 30f;
    //延时自动关闭
    float fAutoClose = 5f;
    //翻牌界面
    private FlopGUI()
    {
    }

    /// <summary>
    /// Registers guiRes with the manager, so it has to be called after Init has created it.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    //翻牌界面
    public static FlopGUI Instance(byte freeTime, byte payTime, byte payType, int payValue)
    {
        // Close clears this singleton, so the next call builds a new window that needs Init again.
        if (flopGUI == null)
        {
            flopGUI = new FlopGUI();
        }

        // These are assigned on every call, so calling again replaces the counts of a window that
        // is already open.
        iFreeFlopTime = freeTime;
        iPayFlopTime = payTime;
        iPayFlopType = payType;
        iPayFlopValue = payValue;
        return flopGUI;
    }

    /// <summary>
    /// Builds the layout from the FlopGUI resource. Each card's rectangles are copies of one
    /// template rectangle, shifted right by the card index times a fixed gap.
    /// </summary>
    public void Init()
    {
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_FlopGUI;
        guiData.isSingleUI = true;
        //初始值
        guiRes = new GUIResource("FlopGUI", true, -1, -1);
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

        //奖励背景
        awardBgRect = new Rect[MAX_AWARD_COUNT];
        //奖励图标
        awardIconsRect = new Rect[MAX_AWARD_COUNT];
        //奖品名称
        awardNameRect = new Rect[MAX_AWARD_COUNT];
        //奖品数量
        awardCountRect = new Rect[MAX_AWARD_COUNT];
        awardPivot = new Vector2[MAX_AWARD_COUNT];
        //翻牌货币类型
        flopPayTypeRect = new Rect[MAX_AWARD_COUNT];
        //翻牌货币数量
        flopPayValueRect = new Rect[MAX_AWARD_COUNT];
        //免费翻牌提示
        freeFlopTipsRect = new Rect[MAX_AWARD_COUNT];

        // The gap is the x distance between template rects 5 and 9. If rect 5 is at x 100 and rect
        // 9 is at x 300, the gap is 200, so card 2's rects move right by 400.
        float fInterval = guiRes.rects[9].x - guiRes.rects[5].x;

        for (int i = 0; i < MAX_AWARD_COUNT; ++i)
        {
            //奖励背景
            awardBgRect[i] = guiRes.rects[5];
            //奖励图标
            awardIconsRect[i] = guiRes.rects[19];
            //奖品名称
            awardNameRect[i] = guiRes.rects[3];
            //奖品数量
            awardCountRect[i] = guiRes.rects[14];
            //翻牌货币类型
            flopPayTypeRect[i] = guiRes.rects[13];
            //翻牌货币数量
            flopPayValueRect[i] = guiRes.rects[12];
            //免费翻牌提示
            freeFlopTipsRect[i] = guiRes.rects[12];

            awardBgRect[i].x += i * fInterval;
            awardIconsRect[i].x += i * fInterval;
            awardNameRect[i].x += i * fInterval;
            awardCountRect[i].x += i * fInterval;
            flopPayTypeRect[i].x += i * fInterval;
            flopPayValueRect[i].x += i * fInterval;
            freeFlopTipsRect[i].x += i * fInterval;
            // The pivot is the centre of the card background, so the X scaling in DrawAward
            // squeezes each card around its own middle. A background at x 100 with width 80 gives
            // a pivot x of 140.
            awardPivot[i] = new Vector2(awardBgRect[i].x + awardBgRect[i].width * 0.5f, awardBgRect[i].y + awardBgRect[i].height * 0.5f);
        }

        isFirstClick = true;

        // While this stays true, the timer, the confirm button and CloseSelf will spend any free
        // flips that are left. AutoFlop clears it.
        needAutoFlop = true;

        // Every slot starts closed, at X scale 1, with no reward. Flop fills a slot by the index
        // the server sends.
        awardData = new Award[MAX_AWARD_COUNT];

        for (int i = 0; i < MAX_AWARD_COUNT; ++i)
        {
            awardData[i] = new Award();
            // Tip text drawn on closed cards while free flips remain.
            awardData[i].strOpenTips = "免费";
        }
    }

    public void Open()
    {
        guiData.isShow = true;
    }

    /// <summary>
    /// Releases resources and icons and clears the static singleton, so a later Instance call
    /// starts from scratch. It also sets the fight GUI countdown to 10 seconds.
    /// </summary>
    public void Close()
    {
        guiData.isShow = false;
        guiData = null;
        flopGUI = null;
        guiRes.Free();
        FreeIcons();

        Control.fightGUI.fFubenCountDownTime = 10f;
    }

    /// <summary>
    /// Requests free flips, in index order, for up to iFreeFlopTime cards that are closed, not
    /// waiting and not rewarded. With 2 free flips and card 0 already rewarded, it asks for cards 1
    /// and 2. The counter itself goes down only in Flop, as each answer arrives.
    /// </summary>
    void AutoFlop()
    {
        if (iFreeFlopTime > 0 && awardData != null && awardData.Length > 0)
        {
            int iAutoTime = iFreeFlopTime;
            for (int i = 0; i < awardData.Length; ++i)
            {
                if (awardData[i].isOpenState == false && awardData[i].waitForFlopResult == false && awardData[i].hadGetAward == false)
                {
                    // Set before the request, so Draw stops offering the card's button and a later
                    // pass skips this card.
                    awardData[i].waitForFlopResult = true;
                    FubenManager.HandleFlop(true, 0, (byte)i, null);
                    iAutoTime--;
                    if (iAutoTime <= 0)
                    {
                        break;
                    }
                }
            }
            // Cleared even when no card qualified, so the automatic pass runs once per window.
            needAutoFlop = false;
        }
    }

    /// <summary>
    /// Spends leftover free flips before asking the manager to close.
    /// </summary>
    void CloseSelf()
    {
        if (needAutoFlop == true)
        {
            AutoFlop();
        }
        GUIEvent(3);
    }
    
    public void Action()
    {
        if (guiData != null && guiData.isShow == true)
        {
            if (awardData != null)
            {
                foreach (Award ad in awardData)
                {
                    if (ad == null)
                    {
                        continue;
                    }
                    AwardState eState = ad.state;
                    switch (eState)
                    {
                        // Flip animation for cards that Flop put into ECloseToOpen. The X scale
                        // falls from 1 to 0 at 4 per second, which takes about 0.25 s. The card
                        // then switches to its open face, grows back to 1 in another 0.25 s and
                        // moves to EWaitForClick.
                        case AwardState.ECloseToOpen:
                            {
                                if (ad.isOpenState == false)
                                {
                                    ad.fCurrScaleX -= Time.deltaTime * 4;
                                    if (ad.fCurrScaleX <= 0)
                                    {
                                        ad.fCurrScaleX = 0.01f;
                                        ad.isOpenState = true;
                                    }
                                }
                                else
                                {
                                    ad.fCurrScaleX += Time.deltaTime * 4;
                                    if (ad.fCurrScaleX >= 1)
                                    {
                                        ad.fCurrScaleX = 1;
                                        ad.state = AwardState.EWaitForClick;
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            // The timers count down Time.deltaTime, so they run in seconds. First the 30-second
            // flip window runs, and once it reaches 0 the 5-second close countdown starts.
            if (fFlopTime > 0)
            {
                fFlopTime -= Time.deltaTime;
                if (fFlopTime <= 0)
                {
                    fFlopTime = 0;
                    // If the automatic pass is still armed, expiry spends the remaining free flips
                    // and leaves the window open for the close countdown, so the results stay
                    // visible. Otherwise the window closes at once.
                    if (needAutoFlop == true)
                    {
                        AutoFlop();
                    }
                    else
                    {
                        CloseSelf();
                    }
                }
            }
            else if (fAutoClose > 0)
            {
                fAutoClose -= Time.deltaTime;
                if (fAutoClose <= 0)
                {
                    fAutoClose = 0;
                    CloseSelf();
                }
            }
        }
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow == true)
        {
            // Everything drawn inside Window is positioned relative to this group.
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            Window(guiData.id);
            GUI.EndGroup();
        }
    }

    void Window(int windowId)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[4], 10);

        // Shows fFlopTime truncated to whole seconds, so 29.7 is shown as 29.
        GUI.Label(guiRes.rects[23], string.Format("翻牌界面将于{0}后关闭", (int)fFlopTime), CommonText.str22middleStyles[0]);

        // While free flips remain, this button spends all of them through event 1 and keeps the
        // window open. Otherwise it closes the window through event 3. The return skips DrawAward
        // for that frame.
        if (iFreeFlopTime > 0)
        {
            if (MyGUI.Button(guiRes.rects[7], "确定", CommonStyle.buttonStyle))
            {
                GUIEvent(1);
                return;
            }
        }
        else
        {
            if (MyGUI.Button(guiRes.rects[7], "退出", CommonStyle.buttonStyle))
            {
                GUIEvent(3);
                return;
            }
        }
        DrawAward();
    }

    void DrawAward()
    {
        for (int i = 0; i < MAX_AWARD_COUNT; ++i)
        {
            // Guards against an award array shorter than MAX_AWARD_COUNT.
            if (awardData.Length <= i)
            {
                break;
            }
            //记录当前坐标系
            Matrix4x4 mtx = GUI.matrix;
            //保存矩阵到单位矩阵状态
            GUI.matrix = Matrix4x4.identity;
            // The scale is built on the identity matrix and then multiplied onto the saved matrix,
            // so the squeeze happens around the card's pivot on top of the existing transform. The
            // matrix is restored at the end of each pass so the next card is unaffected.
            GUIUtility.ScaleAroundPivot(new Vector2(awardData[i].fCurrScaleX, 1f), awardPivot[i]);
            //将上面Scale的矩阵和默认的坐标系矩阵相乘得到的结果作为变换矩阵。
            GUI.matrix = mtx * GUI.matrix;
            if (awardData[i].isOpenState)
            {
                //展开背景
                GUI.DrawTexture(awardBgRect[i], guiRes.images[5]);
                //图标
                GUI.DrawTexture(awardIconsRect[i], guiRes.images[10]);
                // The quality background is drawn under the icon. Quality is clamped in its
                // setter, so this index stays inside the array.
                GUI.DrawTexture(awardIconsRect[i], CommonTexture2.PropsColorBGSquare[awardData[i].Quality]);
                if (awardData[i].texIcon != null)
                {
                    GUI.DrawTexture(awardIconsRect[i], awardData[i].texIcon);
                }
                //阴影
                GUI.DrawTexture(awardIconsRect[i], guiRes.images[15]);
                //数量
                MyGUI.Label(awardCountRect[i], awardData[i].iNum.ToString(), CommonText.str16middleStyles[0]);
                GUI.Label(awardNameRect[i], awardData[i].strName, CommonText.str20middleStyles[awardData[i].Quality]);
                // An open card becomes clickable only after its reward has arrived. Event 4 shows
                // the reward's details.
                if (awardData[i].hadGetAward == true)
                {
                    if (GUI.Button(awardBgRect[i], string.Empty, GUIStyle.none))
                    {
                        iClickCard = (byte)i;
                        GUIEvent(4);
                    }
                }
            }
            else
            {
                //遮住背景图
                GUI.DrawTexture(awardBgRect[i], guiRes.images[9]);
                // A closed card shows its tips and button only at full width (scale 1), so nothing
                // can be clicked while it is mid-flip.
                if (awardData[i].fCurrScaleX == 1)
                {
                    // Free flips take priority over paid ones. In both cases the button appears
                    // only for a card that is neither waiting nor rewarded.
                    if (iFreeFlopTime > 0)
                    {
                        GUI.Label(freeFlopTipsRect[i], awardData[i].strOpenTips, CommonText.str18middleStyles[1]);
                        if (awardData[i].waitForFlopResult == false && awardData[i].hadGetAward == false)
                        {
                            if (GUI.Button(awardBgRect[i], string.Empty, GUIStyle.none))
                            {
                                iClickCard = (byte)i;
                                GUIEvent(2);
                            }
                        }
                    }
                    else if (iPayFlopTime > 0)
                    {
                        // Paid mode shows the currency icon for iPayFlopType together with the
                        // cost.
                        GUI.DrawTexture(flopPayTypeRect[i], CommonTexture2.EconomicIcon[iPayFlopType]);
                        GUI.Label(flopPayValueRect[i], string.Format("消耗：<color=yellow>{0}</color>", iPayFlopValue), CommonText.str18leftStyles[5]);
                        if (awardData[i].waitForFlopResult == false && awardData[i].hadGetAward == false)
                        {
                            if (GUI.Button(awardBgRect[i], string.Empty, GUIStyle.none))
                            {
                                iClickCard = (byte)i;
                                GUIEvent(2);
                            }
                        }
                    }
                    else
                    {
                        // Shown when neither free nor paid flips remain.
                        GUI.Label(freeFlopTipsRect[i], "次数已用完", CommonText.str18middleStyles[7]);
                    }
                }
            }
            //重置坐标系
            GUI.matrix = mtx;
        }
    }

    /// <summary>
    /// 当前点击的按钮
    /// </summary>
    public int CurrentClickButton()
    {
        return -1;
    }
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }
    /// <summary>
    /// 取得当前界面数据
    /// </summary>
    /// <returns></returns>
    public GuiData GetGUIData()
    {
        return guiData;
    }
    /// <summary>
    /// 响应事件
    /// </summary>
    /// <param name="eventType"></param>
    public void GUIEvent(int eventType)
    {
        // When filterEvent is anything other than -1, only that one event type gets through.
        if (guiData.filterEvent != -1 && guiData.filterEvent != eventType)
        {
            return;
        }
        // The event type is recorded even if the focus or input check below rejects the event.
        Control.guiManager.currentGUIEventType = eventType;
        if (guiData.isFocus == false || Control.inputManager.GetState() == false)
        {
            return;
        }
        switch (eventType)
        {
            case 1:
                if (needAutoFlop == true)
                {
                    AutoFlop();
                }
                break;
            // Uses a free flip if one remains. Otherwise it opens a confirmation that carries the
            // currency type, the cost and the clicked card. With no flips left at all, it shows a
            // 2-second tip instead.
            case 2:
                if (iFreeFlopTime <= 0)
                {
                    if (iPayFlopTime <= 0)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "翻牌次数已经用完了!", false));
                    }
                    else
                    {
                        QuestionGUI confirm = new QuestionGUI(string.Format("确定消耗<color=yellow>{0}{1}</color>进行翻牌?", iPayFlopValue, EnumManager.strEnumEconomicValue[iPayFlopType]), new PayForFlopCardQuestion(iPayFlopType, iPayFlopValue, iClickCard));
                        Control.guiManager.OpenGUI(confirm);
                    }
                }
                else
                {
                    // Marked as waiting before the request, so the card cannot be clicked again
                    // while the answer is pending.
                    awardData[iClickCard].waitForFlopResult = true;
                    FubenManager.HandleFlop(true, 0, iClickCard, null);
                }
                break;
            case 3:
                Control.guiManager.CloseGUI(guiData.id);
                break;
            // Copies the clicked card's reward fields into a Reward and passes it to the package
            // manager's viewer.
            case 4:
                if (iClickCard >= 0)
                {
                    Reward re = new Reward();
                    re.iType = awardData[iClickCard].iType;
                    re.id = awardData[iClickCard].id;
                    re.iNum = awardData[iClickCard].iNum;
                    re.strName = awardData[iClickCard].strName;
                    re.texIcon = awardData[iClickCard].texIcon;
                    re.strDes = awardData[iClickCard].strDes;
                    re.iPlayerLevel = awardData[iClickCard].iPlayerLevel;
                    re.iQuality = awardData[iClickCard].Quality;
                    Control.packageManager.ViewReward(re);
                }
                break;
        }
    }

    /// <summary>
    /// State of one card: the reward it shows, whether it is open, and its flip animation scale.
    /// </summary>
    class Award
    {
        public int iType;
        public int id;
        public Texture2D texIcon;
        public string strIcon;
        public string strName;
        public string strDes;
        public int iNum;

        /// <summary>
        /// Only set through Quality, which keeps it within range.
        /// </summary>
        int iQuality;
        //奖品状态
        public bool isOpenState = false;
        public AwardState state;
        public string strOpenTips;
        public int iPlayerLevel;
        public bool hadGetAward = false;//翻牌过 就设置为true

        /// <summary>
        /// Set when a flip is requested. Together with hadGetAward it stops the same card from
        /// being requested twice.
        /// </summary>
        public bool waitForFlopResult;
        /// <summary>
        /// 目前的翻牌X轴缩放比
        /// </summary>
        public float fCurrScaleX = 1.0f;

        public int Quality
        {
            get { return iQuality; }
            set 
            {
                iQuality = value;
                // Clamped to the bounds of PropsColorBGSquare. With 6 colours, a quality byte of 9
                // becomes 5. The value also indexes the name styles in DrawAward.
                iQuality = Mathf.Clamp(iQuality, 0, CommonTexture2.PropsColorBGSquare.Length - 1);
            }
        }
    }
    /// <summary>
    /// 奖励状态
    /// </summary>
    enum AwardState
    {
        //奖励显示
        EShow = 1,
        //洗牌状态
        EShuffle = 2,
        //奖励合上到翻开的状态
        ECloseToOpen = 3,
        //所有牌开完之后,等待用户点击状态
        EWaitForClick = 4,
    }


    //奖品图标框
    Rect[] awardIconsRect;
    //奖品数量框
    Rect[] awardCountRect;
    //奖品名称
    Rect[] awardNameRect;
    //奖品背景
    Rect[] awardBgRect;
    //翻牌消耗类型
    Rect[] flopPayTypeRect;
    //翻牌消耗数量
    Rect[] flopPayValueRect;
    //免费翻牌提示
    Rect[] freeFlopTipsRect;

    //奖品位置
    Vector2[] awardPivot;
    /// <summary>
    /// Indexed by card position, both by Draw and by Flop.
    /// </summary>
    Award[] awardData;

    bool needAutoFlop;//是否需要自动翻牌
    bool isFirstClick;//每轮洗牌 第一次点击翻

    float easeIn(float t, float b, float c, float d)
    {
        var postFix = t / d;
        t = postFix;
        return -c * postFix * (t - 2) + b;
    }

    /// <summary>
    /// Releases each icon that Flop loaded, looked up by its icon name, and clears texIcon so
    /// nothing draws it afterwards.
    /// </summary>
    void FreeIcons()
    {
        if (awardData != null)
        {
            for (int i = 0; i < awardData.Length; ++i)
            {
                if (awardData[i] != null)
                {
                    if (awardData[i].texIcon != null)
                    {
                        Resource.FreeIcon(awardData[i].strIcon);
                        awardData[i].texIcon = null;
                    }
                }
            }
        }
    }

    //服务器反馈翻牌信息
    public void Flop(Message reMsg)
    {
        //扣钱
        if (reMsg.GetByte() == 1)
        {
            // A first byte of 1 means this flop was paid. The stored cost is deducted locally.
            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)iPayFlopType, -iPayFlopValue, 1);
        }
        // The card index comes from the server. The reward fields are read only when the index
        // names an existing slot, in this order: byte type, int id, int count, string name, string
        // icon, byte quality, short level, string description.
        byte index = reMsg.GetByte();
        if (awardData.Length > index)
        {
            awardData[index].iType = reMsg.GetByte();
            awardData[index].id = reMsg.GetInt();
            awardData[index].iNum = reMsg.GetInt();
            awardData[index].strName = reMsg.GetString();
            awardData[index].strIcon = reMsg.GetString();
            awardData[index].Quality = reMsg.GetByte();
            awardData[index].iPlayerLevel = reMsg.GetShort();
            awardData[index].strDes = reMsg.GetString();

            // Setting ECloseToOpen starts the flip animation in Action, and hadGetAward blocks any
            // further flip requests for this card.
            awardData[index].state = AwardState.ECloseToOpen;
            awardData[index].hadGetAward = true;
            // Type 1 rewards are currency. The id selects the currency kind; the amount is
            // credited locally and reported to Statistics.
            if (awardData[index].iType == 1)
            {
                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)awardData[index].id, awardData[index].iNum, 1);
                Statistics.OnReward(awardData[index].iNum, string.Format("翻牌奖励{0}", EnumManager.strEnumEconomicValue[awardData[index].id]));
            }
            // The icon is loaded at 60×60, and FreeIcons releases it when the window closes.
            awardData[index].texIcon = Resource.GetIcon(awardData[index].strIcon, 60, 60);
        }
        // Each answer spends one flip, free before paid, in the same order Draw uses to choose
        // which prompt to show.
        if (iFreeFlopTime > 0)
        {
            iFreeFlopTime--;
        }
        else
        {
            iPayFlopTime--;
        }
    }

    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
    }
}

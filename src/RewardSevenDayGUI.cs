/*
 * Shows a scrollable list of daily login rewards, one row per day, with a claim button on each
 * row. The rewards come from DailyLoginManager.aSevenDayRewards. Init lays out every row from
 * template rectangles, sets up the slider and loads icons. Action reads the scroll offset from the
 * slider, and Draw renders the rows shifted by that offset. A click on a reward or a claim button
 * saves the choice in a field and then goes through GUIEvent, which opens the reward view or sends
 * the claim. Close frees the resources and icons that Init loaded.
 */
using UnityEngine;

public class RewardSevenDayGUI : IGUI
{
    private GuiData                 gdata;
    private GUIResource             guiRes;
    private GuiData mainGUIdata = null;

    /// <summary>
    /// Drives vertical scrolling. Action calls SliderUpDown on it each frame, and its IsClick gates
    /// every button so that the end of a drag does not count as a click.
    /// </summary>
    private SliderControl   sliderControl       = null;
    private Rect            rectSlider          = new Rect();
    /// <summary>
    /// Current scroll offset, applied as the y of the inner GUI group in ShowArea. It is zero or
    /// negative when the list is scrolled down.
    /// </summary>
    private float           fSliderY            = 0.0f;
    /// <summary>
    /// Height of the whole list, iCount rows times the row height rects[17].height; Action passes
    /// it to the slider.
    /// </summary>
    private float           fTotalHeight        = 0.0f;

    private int             iSelectDay          = 0;                    //点击领取的天数
    private Reward          selectReward        = null;                 //点击物品的具体信息
    /// <summary>
    /// Position of the last clicked reward, in list coordinates. The selection frame is drawn here
    /// inside the scrolled group, so it moves with the rows. Until a click it is an empty Rect.
    /// </summary>
    private Rect            rectSelect          = new Rect();
    private Rect[]          rectDayBG           = null;
    private Rect[]          rectDay             = null;
    private Rect[]          rectBG              = null;
    private Rect[]          rectFirstProps      = null;
    private Rect[]          rectFirstNum        = null;
    private Rect[]          rectBtn             = null;
    private Rect[]          rectDes             = null;

    public RewardSevenDayGUI(GuiData main)
    {
        mainGUIdata = main;
    }
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        this.gdata              = new GuiData();
        this.gdata.id           = GUIDef.GUI_RewardSevenDayGUI;
        this.guiRes             = new GUIResource("RewardSevenDayGUI", true, 0, 0);
        this.gdata.x            = (int)this.guiRes.ox;
        this.gdata.y            = (int)this.guiRes.oy;
        this.gdata.width        = this.guiRes.width;
        this.gdata.height       = this.guiRes.height;

        // The number of rows to lay out. With no reward data it falls back to 7, so every per-row
        // array is always allocated.
        int iCount              = 0;

        if (DailyLoginManager.aSevenDayRewards != null)    iCount = DailyLoginManager.aSevenDayRewards.Length;
        if (iCount <= 0)
        {                                                               //如果消息没有下传采用默认值 7 
            iCount              = 7;
        }

        if (iCount > 0)
        {
            rectDayBG           = new Rect[iCount];
            rectDay             = new Rect[iCount];
            rectBG              = new Rect[iCount];
            rectFirstProps      = new Rect[iCount];
            rectFirstNum        = new Rect[iCount];
            rectBtn             = new Rect[iCount];
            rectDes             = new Rect[iCount];

            for (int i = 0; i < iCount; i++)
            {
                // Each template rect is shifted by minus the list area's origin (rects[18]), so
                // the row rects are relative to the clipping group that ShowArea opens there. Row
                // i also moves down i row heights: with a row height of 100, row 2 gets fOffSetY =
                // 200 - rects[18].y.
                float fOffSetX  = -this.guiRes.rects[18].x;
                float fOffSetY  = i * (this.guiRes.rects[17].height) - this.guiRes.rects[18].y;

                rectDayBG  [i]  = new Rect(this.guiRes.rects[3].x + fOffSetX, this.guiRes.rects[3].y + fOffSetY, this.guiRes.rects[3].width, this.guiRes.rects[3].height);
                rectDay    [i]  = new Rect(this.guiRes.rects[51].x + fOffSetX, this.guiRes.rects[51].y + fOffSetY, this.guiRes.rects[51].width, this.guiRes.rects[51].height);
                rectBG     [i]  = new Rect(this.guiRes.rects[14].x + fOffSetX, this.guiRes.rects[14].y + fOffSetY, this.guiRes.rects[14].width, this.guiRes.rects[14].height);
                rectFirstProps[i] = new Rect(this.guiRes.rects[12].x + fOffSetX, this.guiRes.rects[12].y + fOffSetY, this.guiRes.rects[12].width, this.guiRes.rects[12].height);
                rectFirstNum[i] = new Rect(this.guiRes.rects[20].x + fOffSetX, this.guiRes.rects[20].y + fOffSetY, this.guiRes.rects[20].width, this.guiRes.rects[20].height);
                rectBtn    [i]  = new Rect(this.guiRes.rects[11].x + fOffSetX, this.guiRes.rects[11].y + fOffSetY, this.guiRes.rects[11].width, this.guiRes.rects[11].height);
                rectDes    [i]  = new Rect(this.guiRes.rects[8].x + fOffSetX, this.guiRes.rects[8].y + fOffSetY, this.guiRes.rects[8].width, this.guiRes.rects[8].height);
            }
        }

        // For example, 7 rows of height 100 give a content height of 700 for the slider and the
        // inner group.
        fTotalHeight = iCount * guiRes.rects[17].height;

        // The slider needs screen coordinates, so the list area is offset by the parent GUI's
        // origin rather than this window's.
        this.rectSlider = new Rect(this.mainGUIdata.x + this.guiRes.rects[18].x, //加入滑动条
            this.mainGUIdata.y + guiRes.rects[18].y, this.guiRes.rects[18].width, this.guiRes.rects[18].height);

        this.sliderControl = new SliderControl(this.rectSlider, Control.inputManager, mainGUIdata, this.guiRes.rects[1].width, 0);

        // 滑动到可领取的那一天
        if (DailyLoginManager.aSevenDayRewards != null)
        {
            // The loop does not break, so when several days have iFlag 1 the last of them sets the
            // final scroll position. For example, day index 3 with a row height of 100 gives -300,
            // which brings that row to the top.
            for (int i = 0; i < DailyLoginManager.aSevenDayRewards.Length; i++)
            {
                if (DailyLoginManager.aSevenDayRewards[i] != null && DailyLoginManager.aSevenDayRewards[i].iFlag == 1)
                {
                    int iIndex                      = i;
                    this.sliderControl.SetSlideValue= -(iIndex * this.guiRes.rects[17].height);
                }
            }
        }

        // Loads the icon texture onto each reward object; Close releases the same icons through
        // FreeIcons.
        this.InitIcons();
    }

    public void Open()
    {
        gdata.isShow = true;
    }

    /*
     *Methods:    close
     *Description:close the gui*/
    public void Close()
    {
        // Calling Close releases the resource once and clears it. The slider and gdata are dropped
        // as well, so Action and Draw do nothing until Init runs again.
        if (this.guiRes != null)
        {
            this.guiRes.Free();
            this.guiRes = null;
        }
        this.gdata = null;

        this.sliderControl = null;
        this.FreeIcons();
    }

    /*
     *Methods:    Action
     *Description:gui action,control gui.*/
    public void Action()
    {
        // Scrolling is only processed while the window is shown and focused.
        if (this.gdata == null || this.gdata.isShow == false || this.gdata.isFocus == false)
            return;

        if (this.sliderControl != null)
        {
            // The row height is passed as the scroll step.
            this.fSliderY   = this.sliderControl.SliderUpDown(fTotalHeight, guiRes.rects[17].height, true);
        }
    }

    /*
     *Methods:    Draw
     *Description:draw gui*/
    public void Draw()
    {
        if (gdata != null && gdata.isShow == true)
        {
            this.ShowArea();
        }
    }

    //显示奖品列表
    private void ShowArea()
    {                                          
        // The per-row rect arrays come from Init, which sized them from the array length at that
        // time. This loop reads the current length.
        if (DailyLoginManager.aSevenDayRewards == null) return;

        // The outer group clips to the list area. The inner group is moved up by fSliderY and is
        // as tall as the whole list, so rows outside the area are clipped.
        GUI.BeginGroup(this.guiRes.rects[18]);
        UnityEngine.GUI.BeginGroup(new Rect(0.0f, this.fSliderY, this.guiRes.rects[18].width, this.fTotalHeight));

        for (int i = 0; i < DailyLoginManager.aSevenDayRewards.Length; i++)
        {
            Graphics.DrawTextureWithPixBorder(this.rectBG[i], this.guiRes.images[14], 50);
            GUI.DrawTexture(this.rectDayBG[i], this.guiRes.images[3]);
            // Indexes 0 to 6 get fixed day-name labels. Later indexes get a formatted label with
            // the number i + 1, so index 7 shows day 8.
            if (i == 0)MyGUI.Label(this.rectDay[i], "第一天", CommonText.str24middleStyles[0], 1.0f);
            if (i == 1)MyGUI.Label(this.rectDay[i], "第二天", CommonText.str24middleStyles[0], 1.0f);
            if (i == 2)MyGUI.Label(this.rectDay[i], "第三天", CommonText.str24middleStyles[0], 1.0f);
            if (i == 3)MyGUI.Label(this.rectDay[i], "第四天", CommonText.str24middleStyles[0], 1.0f);
            if (i == 4)MyGUI.Label(this.rectDay[i], "第五天", CommonText.str24middleStyles[0], 1.0f);
            if (i == 5)MyGUI.Label(this.rectDay[i], "第六天", CommonText.str24middleStyles[0], 1.0f);
            if (i == 6)MyGUI.Label(this.rectDay[i], "第七天", CommonText.str24middleStyles[0], 1.0f);

            if (i >= 7) //超过7天的时候格式化显示一下，比如第8天
                MyGUI.Label(this.rectDay[i], string.Format("第{0}天", i + 1), CommonText.str24middleStyles[0], 1.0f);

            // Rows with no data still get a background and a day label, but no rewards,
            // description or button.
            if (DailyLoginManager.aSevenDayRewards[i] == null || DailyLoginManager.aSevenDayRewards[i].aRewards == null)
                continue;

            for (int j = 0; j < DailyLoginManager.aSevenDayRewards[i].aRewards.Length; j++)
            {
                if (DailyLoginManager.aSevenDayRewards[i].aRewards[j] == null)
                    continue;

                // Rewards in a row are placed side by side, each one rects[19].width further
                // right; reward j = 2 starts 2 widths right of the first slot.
                float offsetX = j * this.guiRes.rects[19].width;

                Rect vv = new Rect(rectFirstProps[i].x + offsetX, rectFirstProps[i].y, rectFirstProps[i].width, rectFirstProps[i].height);
                Graphics.DrawRewardInfo(vv, DailyLoginManager.aSevenDayRewards[i].aRewards[j], false);

                // sliderControl.IsClick keeps the end of a drag from counting as a click.
                // Returning at once closes both groups first, so the event fires before the rest
                // of the list is drawn.
                if (GUI.Button(vv, string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
                {
                    rectSelect = vv;
                    this.selectReward = DailyLoginManager.aSevenDayRewards[i].aRewards[j];
                    this.GUIEvent(1);
                    GUI.EndGroup();
                    GUI.EndGroup();
                    return;
                }
            }

            MyGUI.Label(this.rectDes[i], DailyLoginManager.aSevenDayRewards[i].strSevenDayDes, CommonText.str18leftStyles[10], 1.0f);

            // iFlag picks the button: 0 draws an already-claimed gray button, 1 draws the only
            // active claim button, and any other value draws a gray claim button that does
            // nothing.
            if (DailyLoginManager.aSevenDayRewards[i].iFlag == 0)
            {
                MyGUI.Button(this.rectBtn[i], "已领取", CommonStyle.buttonGrayStyle);
            }
            else if (DailyLoginManager.aSevenDayRewards[i].iFlag == 1)
            {
                if (MyGUI.Button(this.rectBtn[i], "领取", CommonStyle.buttonStyle) && sliderControl.IsClick)
                {
                    // The claim request sends the row's iCreatRoleDays value, not the row index.
                    this.iSelectDay = DailyLoginManager.aSevenDayRewards[i].iCreatRoleDays;
                    this.GUIEvent(2);
                    GUI.EndGroup();
                    GUI.EndGroup();
                    return;
                }
            }
            else
            {
                MyGUI.Button(this.rectBtn[i], "领取", CommonStyle.buttonGrayStyle);
            }
        }

        // Drawn after all rows so that the frame lies on top of the reward icons.
        GUI.DrawTexture(rectSelect, CommonTexture2.SelectFrameSquare);
        GUI.EndGroup();

        UnityEngine.GUI.EndGroup();
        // Drawn after both groups close, so this image is placed in window coordinates and is not
        // scrolled.
        GUI.DrawTexture(guiRes.rects[2],    guiRes.images[2]);

        if (sliderControl.IsNeedDrawBar == true)
            GUI.Label(sliderControl.SliderBarRect(), "", CommonStyle.sliderBarStyle);
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(UnityEngine.Rect targetposition, bool showme, HintType type)
    {

    }

    public GuiData GetGUIData()
    {
        return this.gdata;
    }

    public void GUIEvent(int eventType)
    {
        // The event type is recorded before the focus and input check, so it is stored even when
        // the event is then ignored.
        Control.guiManager.currentGUIEventType = eventType;

        if (!this.gdata.isFocus || !Control.inputManager.GetState())
            return;
        Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

        // Event 0 closes this window, 1 opens the view of selectReward, and 2 claims iSelectDay.
        // The day is cast to byte, which keeps only the low 8 bits, so 256 would be sent as 0.
        switch (eventType)
        {
            case 0:
                Control.guiManager.CloseGUI(GUIDef.GUI_RewardSevenDayGUI);
                break;

            case 1:
                Control.packageManager.ViewReward(this.selectReward);
                break;

            case 2:
                Control.dailyLoginManager.GetSevenDayReward(true, (byte)(this.iSelectDay), null);
                break;
        }
    }

    /// <summary>
    /// Needs gdata, which exists only after Init and before Close.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        this.gdata.isFocus = ok;
        if (sliderControl != null)
            this.sliderControl.SetFoucs(ok);
    }

    /// <summary>
    /// The icons are released by name from the current reward data. This mirrors InitIcons, so both
    /// need the same data to match.
    /// </summary>
    public void FreeIcons()
    {
        if (DailyLoginManager.aSevenDayRewards == null)
            return;

        for (int i = 0; i < DailyLoginManager.aSevenDayRewards.Length; i++)
        {
            if (DailyLoginManager.aSevenDayRewards[i] == null)
                continue;

            if (DailyLoginManager.aSevenDayRewards[i].aRewards == null)
                continue;

            for (int j = 0; j < DailyLoginManager.aSevenDayRewards[i].aRewards.Length; j++)
            {
                if (DailyLoginManager.aSevenDayRewards[i].aRewards[j] == null)
                    continue;
                Resource.FreeIcon(DailyLoginManager.aSevenDayRewards[i].aRewards[j].strIcon);
            }
        }
    }

    public void InitIcons()
    {
        if (DailyLoginManager.aSevenDayRewards == null)
            return;

        for (int i = 0; i < DailyLoginManager.aSevenDayRewards.Length; i++)
        {
            if (DailyLoginManager.aSevenDayRewards[i] == null)
                continue;

            if (DailyLoginManager.aSevenDayRewards[i].aRewards == null)
                continue;

            for (int j = 0; j < DailyLoginManager.aSevenDayRewards[i].aRewards.Length; j++)
            {
                if (DailyLoginManager.aSevenDayRewards[i].aRewards[j] == null)
                    continue;
                DailyLoginManager.aSevenDayRewards[i].aRewards[j].texIcon = Resource.GetIcon(DailyLoginManager.aSevenDayRewards[i].aRewards[j].strIcon, 1, 1);
            }
        }
    }

    public void FlyGetRewardString(int iDays)
    {
        if (iDays <= 0 || iDays > DailyLoginManager.aSevenDayRewards.Length)
            return;
    }
}

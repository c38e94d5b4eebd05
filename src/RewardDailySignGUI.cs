/*
 * Draws a monthly sign-in calendar with two reward strips below it, one for consecutive logins and
 * one for the month's total sign-ins. Every frame it reads all game state from static
 * DailyLoginManager fields and keeps only layout rectangles and the current selection itself. Init
 * must run before Open and Draw, because it creates gdata, loads the layout and builds every
 * rectangle. Clicks go to GUIEvent. Depending on the event, GUIEvent sends a request through
 * Control.dailyLoginManager or opens a detail, tips or explain dialog. CanCloseThisUI stops
 * closing while rewards are claimable or today is unsigned, and Close releases the layout and
 * clears gdata.
 */
using UnityEngine;
using System;

/// <summary>
/// Panel that implements IGUI; apart from selection, the calendar and reward data it shows all come
/// from DailyLoginManager statics.
/// </summary>
public class RewardDailySignGUI : IGUI
{
	/// <summary>
	/// Created in Init and released in Free; every numeric index into its images and rects arrays
	/// refers to the "RewardDailySignGUI" layout it loads.
	/// </summary>
	private GUIResource guiRes;
    private GuiData gdata;
	/// <summary>
	/// Replaced by an empty GuiData when the constructor receives null, so it is never null after
	/// construction.
	/// </summary>
	private GuiData mainGUIdata;
    /// <summary>
    /// The five textures below are taken by fixed index from guiRes.images in Init.
    /// </summary>
    private Texture2D texCanGet;
    private Texture2D texAlreadyGet;
    private Texture2D texCannotGet;
    private Texture2D texCanSign;
    private Texture2D texSelect;

    /// <summary>
    /// Shown by the explain dialog; Init sets it to one of two texts depending on
    /// FightGUI.isNeedShowVIP.
    /// </summary>
    private string strTips;//说明文本

    /// <summary>
    /// There are 42 cells, six rows of seven columns; a 31-day month whose first day sits in column
    /// 6 needs cells 6 through 36, so it still fits.
    /// </summary>
    private Rect[] rectAllDays;//所有天数Image位置
    private Rect[] rectAllDayRewards;//所有天数Image特殊日期是礼物，普通是一个勾
    private Rect[] rectAllDayNames;//所有天数的Label，特殊日期是特殊名称
    /// <summary>
    /// Only five slots exist; the loops in ShowArea skip any slot beyond the length of the reward
    /// array.
    /// </summary>
    private Rect[] rectMonthReward;//月累计签到奖励领取礼盒
    private Rect[] rectMonthNum;//月累计签到天数
    private Rect[] rectMonthBG;//月累计签到天数的背景色块
    private Rect[] rectDayReward;//每天签到奖励领取礼盒
    private Rect[] rectDayNum;//每天签到奖励连续登录天数
    private Rect[] rectDayBG;//每天签到的背景色块

    /// <summary>
    /// Day of the month, starting at 1, that the sign/make-up button acts on; 0 means not chosen
    /// yet, and the first draw replaces it with today.
    /// </summary>
    private int iSelectSginDay = 0;//点击了选择的签到日期
    private int iSelectDayRewardDay = 0;//选择的连续登陆了几天
    private int iSelectMonthRewardDay = 0;//选择的累计签到的几天
    /// <summary>
    /// Shared by calendar, consecutive-login and monthly clicks, so the most recent click decides
    /// which rewards GUIEvent shows.
    /// </summary>
    private Reward[] aSelectRewards;//选择的奖励
    private string strSelectRewardDes;//选择的奖励的描述

    /// <summary>
    /// Only stores the main data; gdata stays null until Init runs.
    /// </summary>
    public RewardDailySignGUI(GuiData main)
    {
        this.mainGUIdata = main;
        if (this.mainGUIdata == null)
        {
            this.mainGUIdata = new GuiData();
        }
    }

    /// <summary>
    /// Registers guiRes with the manager, so it only adds a real resource after Init has created
    /// it.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(this.guiRes);
    }

	/// <summary>
	/// Builds gdata from the layout's origin and size, picks the textures and tip text, precomputes
	/// every cell and slot rectangle, and loads the make-up sign limit.
	/// </summary>
	public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_RewardDailySignGUI;
        this.guiRes = new GUIResource("RewardDailySignGUI", true);
        gdata.x = (int)this.guiRes.ox;
        gdata.y = (int)this.guiRes.oy;
        gdata.width = this.guiRes.width;
        gdata.height = this.guiRes.height;

        this.texAlreadyGet = guiRes.images[32]; ;
        this.texCanGet = guiRes.images[37];
        this.texCannotGet = guiRes.images[39];
        this.texCanSign = guiRes.images[27];
        this.texSelect = guiRes.images[24];

        // The VIP text says that raising the VIP level adds make-up signs; the other says make-up
        // signs count toward the month's total.
        if (FightGUI.isNeedShowVIP)
        {
            strTips = "1.点击具体日期即可对该日期进行签到或补签；\n2.签到总天数到达一定天数时，可领取丰厚奖励；\n3.在有奖励图标的日期签到，可以获得签到礼包；\n4.每月可免费补签1次，提升VIP等级可增加补签次数；\n5.当月签到只能当月领取，进入下一个月时，签到记录将清空；\n6.连续5天登陆，每天都能领取登陆奖励。";
        }
        else
        {
            strTips = "1.点击具体日期即可对该日期进行签到或补签；\n2.签到总天数到达一定天数时，可领取丰厚奖励；\n3.在有奖励图标的日期签到，可以获得签到礼包；\n4.每月可免费补签1次,补签次数计入当月累计签到次数；\n5.当月签到只能当月领取，进入下一个月时，签到记录将清空；\n6.连续5天登陆，每天都能领取登陆奖励。";
                
        }

        //每天签到
        this.rectAllDays = new Rect[42];
        this.rectAllDayNames = new Rect[42];
        this.rectAllDayRewards = new Rect[42];
        // Cell i goes in column i % 7 and row i / 7; for example, i = 10 gives column 3, row 1,
        // offset by three cell widths and one cell height of rects[33].
        for (int i = 0; i < this.rectAllDays.Length; i++)
        {
            float offsetX = (i % 7) * guiRes.rects[33].width;
            float offsetY = ((i - (i % 7)) / 7) * guiRes.rects[33].height;
            // All three rectangles of a cell share the same offset, so the day number, the
            // special-day name and the reward icon move together.
            this.rectAllDays[i] = new Rect(guiRes.rects[95].x + offsetX, guiRes.rects[95].y + offsetY, guiRes.rects[95].width, guiRes.rects[95].height);
            this.rectAllDayNames[i] = new Rect(guiRes.rects[36].x + offsetX, guiRes.rects[36].y + offsetY, guiRes.rects[36].width, guiRes.rects[36].height);
            this.rectAllDayRewards[i] = new Rect(guiRes.rects[40].x + offsetX, guiRes.rects[40].y + offsetY, guiRes.rects[40].width, guiRes.rects[40].height);
        }

        //月累计签到奖励
        this.rectMonthReward = new Rect[5];
        this.rectMonthNum = new Rect[5];
        this.rectMonthBG = new Rect[5];
        // The monthly strip runs horizontally; slot i is shifted by i widths of rects[162], so
        // slot 2 sits two widths to the right of the base rectangles.
        for (int i = 0; i < this.rectMonthReward.Length; i++)
        {
            float offsetX = i * guiRes.rects[162].width;
            this.rectMonthReward[i] = new Rect(guiRes.rects[38].x + offsetX, guiRes.rects[38].y, guiRes.rects[38].width, guiRes.rects[38].height);
            this.rectMonthNum[i] = new Rect(guiRes.rects[35].x + offsetX, guiRes.rects[35].y, guiRes.rects[35].width, guiRes.rects[35].height);
            this.rectMonthBG[i] = new Rect(guiRes.rects[1].x + offsetX, guiRes.rects[1].y, guiRes.rects[1].width, guiRes.rects[1].height);
        }

        //连续登陆奖励
        this.rectDayReward = new Rect[5];
        this.rectDayNum = new Rect[5];
        this.rectDayBG = new Rect[5];
        // Same layout as the monthly strip, but the step is the width of rects[163].
        for (int i = 0; i < this.rectDayReward.Length; i++)
        {
            float offsetX = i * guiRes.rects[163].width;
            this.rectDayReward[i] = new Rect(guiRes.rects[37].x + offsetX, guiRes.rects[37].y, guiRes.rects[37].width, guiRes.rects[37].height);
            this.rectDayNum[i] = new Rect(guiRes.rects[126].x + offsetX, guiRes.rects[126].y, guiRes.rects[126].width, guiRes.rects[126].height);
            this.rectDayBG[i] = new Rect(guiRes.rects[8].x + offsetX, guiRes.rects[8].y, guiRes.rects[8].width, guiRes.rects[8].height);
        }

        // Copies the VIP make-up limit into the static total; when no permission comes back, the
        // value DailyLoginManager already held is kept.
        VIPPermission vipPer = Control.vipManager.GetPermissonBuyEnum(EnumPermission.BuQianTotalCount);
        if (vipPer != null)
        {
            DailyLoginManager.iTotalBuQian = vipPer.iTotalCount;
        }
    }

    /// <summary>
    /// Releases the layout once and clears gdata; after this Draw does nothing, and Open or
    /// SetFoucs need a new Init because they write to gdata.
    /// </summary>
    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;

    }

	/// <summary>
	/// Requires Init to have run, since it writes to gdata.
	/// </summary>
	public void Open()
    {
        gdata.isShow = true;
    }

	/// <summary>
	/// Frees the panel rather than just hiding it, so showing it again needs Init first.
	/// </summary>
	public void Close()
    {
        Free();
    }

	/// <summary>
	/// Intentionally empty; all per-frame work, input included, happens in Draw.
	/// </summary>
	public void Action()
    {
		
    }

	/// <summary>
	/// The null check keeps drawing from failing once Close has cleared gdata.
	/// </summary>
	public void Draw()
    {
        if (gdata != null && gdata.isShow)
            ShowArea();
    }

    /// <summary>
    /// Draws in a fixed order: background, weekday header, calendar, summary and sign button,
    /// consecutive-login strip, monthly strip, explain button. Anything drawn later in a cell
    /// covers what was drawn earlier.
    /// </summary>
    private void ShowArea()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[14], guiRes.images[14], 80);

        GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);
        // The header starts on Sunday in column 0 and ends on Saturday in column 6, which matches
        // the i % 7 column of the cell layout.
        GUI.Label(guiRes.rects[88], "日", CommonText.str20middleStyles[12]);
        GUI.Label(guiRes.rects[89], "一", CommonText.str20middleStyles[12]);
        GUI.Label(guiRes.rects[90], "二", CommonText.str20middleStyles[12]);
        GUI.Label(guiRes.rects[91], "三", CommonText.str20middleStyles[12]);
        GUI.Label(guiRes.rects[92], "四", CommonText.str20middleStyles[12]);
        GUI.Label(guiRes.rects[93], "五", CommonText.str20middleStyles[12]);
        GUI.Label(guiRes.rects[94], "六", CommonText.str20middleStyles[12]);

        //先显示每天，再显示每月，还有连续登陆
        if (iSelectSginDay == 0)
        {
            iSelectSginDay = DailyLoginManager.iCurDay;//默认前几次调用的时候为当天日期
        }
        if (DailyLoginManager.aLoginDays != null)
        {
            // Element i of aLoginDays is shown as day i + 1 of the month.
            for (int i = 0; i < DailyLoginManager.iMonthDayCount; i++)
            {
                // Shifts each day by the weekday of the 1st. If iFirstDayWeek is 3, day 1 lands in
                // cell 3 and day 5 in cell 7, the first column of the second row.
                int indexWeek = DailyLoginManager.iFirstDayWeek + i;
                if (DailyLoginManager.aLoginDays[i].iDay == DailyLoginManager.iCurDay)
                {
                    GUI.DrawTexture(this.rectAllDays[indexWeek], this.texCanSign);
                }
                string strDay = "" + (i + 1);
                // Columns 0 and 6, Sunday and Saturday, use style 7; the other days use style 10.
                if ((indexWeek % 7 == 0) || (indexWeek % 7 == 6))
                {
                    MyGUI.Label(this.rectAllDays[indexWeek], strDay, CommonText.str20middleStyles[7]);
                }
                else
                {
                    MyGUI.Label(this.rectAllDays[indexWeek], strDay, CommonText.str20middleStyles[10]);
                }

                if (iSelectSginDay == (i + 1))
                {
                    GUI.DrawTexture(this.rectAllDays[indexWeek], this.texSelect);
                }

                // An invisible button covers the whole cell. A click on any day stores its day,
                // rewards and special name, but only special days open the reward dialog right
                // away.
                if (GUI.Button(this.rectAllDays[indexWeek], "", CommonStyle.rectEmptyButtonStyle))
                {
                    iSelectSginDay = DailyLoginManager.aLoginDays[i].iDay;
                    aSelectRewards = DailyLoginManager.aLoginDays[i].aRewards;
                    strSelectRewardDes = DailyLoginManager.aLoginDays[i].strSpecialDay;

                    if (DailyLoginManager.aLoginDays[i].isSpecialDay)//特殊每天可以点击
                    {
                        GUIEvent((int)EnumRewardDailySignEvent.ViewDayRewardDetailEvent);
                    }
                }
                string strName = "";
                // A special day shows the icon of its last reward. If it has no rewards, or the
                // last one is null, it shows texCanGet instead. Signed days are drawn plainly and
                // unsigned days with DrawShockTexture.
                if (DailyLoginManager.aLoginDays[i].isSpecialDay)//特殊日子
                {
                    bool isCanDrawIcon = false;
                    Texture2D icon = null;
                    if (DailyLoginManager.aLoginDays[i].aRewards != null && DailyLoginManager.aLoginDays[i].aRewards.Length > 0)
                    {
                        // Uses the last reward in the array, not the first, as the cell's icon.
                        int iIndexReward = DailyLoginManager.aLoginDays[i].aRewards.Length - 1;
                        if (DailyLoginManager.aLoginDays[i].aRewards[iIndexReward] != null)
                        {
                            if (icon == null && !isCanDrawIcon)
                            {
                                icon = Resource.GetIcon(DailyLoginManager.aLoginDays[i].aRewards[iIndexReward].strIcon);
                                isCanDrawIcon = true;
                            }
                        }
                    }
                    if (!isCanDrawIcon)
                    {
                        if (DailyLoginManager.aLoginDays[i].isSign)
                        {
                            GUI.DrawTexture(this.rectAllDayRewards[indexWeek], this.texCanGet);
                        }
                        else
                        {
                            Graphics.DrawShockTexture(this.rectAllDayRewards[indexWeek], this.texCanGet, 1.5f, 10f);
                        }
                    }
                    else
                    {
                        if (DailyLoginManager.aLoginDays[i].isSign)
                        {
                            GUI.DrawTexture(this.rectAllDayRewards[indexWeek], icon);
                        }
                        else
                        {
                            Graphics.DrawShockTexture(this.rectAllDayRewards[indexWeek], icon, 1.5f, 10f);
                        }
                    }

                    // Drawn after the number and icon, so the mask covers them on signed days.
                    if (DailyLoginManager.aLoginDays[i].isSign)
                    {
                        GUI.DrawTexture(this.rectAllDays[indexWeek], guiRes.images[25]);//遮罩
                    }
                    strName = DailyLoginManager.aLoginDays[i].strSpecialDay;
                    // Names longer than four characters keep their first four and get a "." added;
                    // a six-character name shows as four characters plus the dot, and shorter
                    // names stay as they are.
                    if (strName.Length > 4)
                    {
                        strName = strName.Substring(0, 4);
                        strName += ".";
                    }
                    MyGUI.Label(this.rectAllDayNames[indexWeek], strName, CommonText.str14middleStyles[0]);
                }
                else//非特殊日子
                {
                    if (DailyLoginManager.aLoginDays[i].isSign)
                    {
                        GUI.DrawTexture(this.rectAllDays[indexWeek], guiRes.images[25]);//遮罩
                    }
                }
            }

        }

        //点击进行签到或者补签
        int iLastBuQianCount = DailyLoginManager.iTotalBuQian - DailyLoginManager.iAlreadyBuQian;
        if (iLastBuQianCount < 0)
        {
            iLastBuQianCount = 0;
        }
        // Uses rich-text color tags so the two numbers get their own colors inside the sentence.
        GUI.Label(guiRes.rects[148], string.Format("本月累计签到<color={0}>{1}</color>天，剩余补签<color={2}>{3}</color>次，签到天数越多奖励越丰厚哦！", CommonText.strTextColors[1], DailyLoginManager.iTotalSignDays, CommonText.strTextColors[7], iLastBuQianCount), CommonText.str18leftStyles[10]);

        // When the selection is today, the button signs in or shows as already signed. An earlier
        // unsigned day gets a make-up button. A later day, or missing data, gets an inactive gray
        // button.
        if (DailyLoginManager.aLoginDays != null && iSelectSginDay == DailyLoginManager.iCurDay)
        {
            // Subtracting 1 turns the day of the month into an index into aLoginDays.
            if (DailyLoginManager.aLoginDays[iSelectSginDay - 1].isSign)
            {
                MyGUI.Button(guiRes.rects[12], "已签到", CommonStyle.buttonGrayStyle);
            }
            else
            {
                if (MyGUI.Button(guiRes.rects[12], "签到", CommonStyle.buttonStyle32))
                {
                    GUIEvent((int)EnumRewardDailySignEvent.SignEvent);
                }
            }
        }
        else if (DailyLoginManager.aLoginDays != null && iSelectSginDay < DailyLoginManager.iCurDay)
        {
            if (DailyLoginManager.aLoginDays[iSelectSginDay - 1].isSign)
            {
                MyGUI.Button(guiRes.rects[12], "已签到", CommonStyle.buttonGrayStyle);
            }
            else
            {
                // An earlier day that is unsigned and cannot be made up gets no button drawn at
                // all.
                if (DailyLoginManager.aLoginDays[iSelectSginDay - 1].isCanBuQian)//可以补签
                {
                    // With no make-up signs left, the gray button still reacts to clicks, but only
                    // shows a tip and sends no request.
                    if (iLastBuQianCount == 0)
                    {
                        if (MyGUI.Button(guiRes.rects[12], "补签", CommonStyle.buttonGrayStyle))
                        {
                            if (FightGUI.isNeedShowVIP)
                            {
                                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "本月补签次数已用完，提升VIP可以增加补签次数！", CommonText.textColors[7]));
                            }
                            else
                            {
                                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "本月补签次数已用完！", CommonText.textColors[7]));
                            }
                        }
                    }
                    else
                    {
                        if (MyGUI.Button(guiRes.rects[12], "补签", CommonStyle.buttonStyle32))
                        {
                            GUIEvent((int)EnumRewardDailySignEvent.BuQianEvent);
                        }
                    }
                }
            }
        }
        else
        {
            // The return value is ignored, so clicking this gray button does nothing.
            MyGUI.Button(guiRes.rects[12], "签到", CommonStyle.buttonGrayStyle);
        }


        //先显示连续登陆，再显示每月
        //连续登陆每天的奖励
        Graphics.DrawTextureWithPixBorder(guiRes.rects[15], guiRes.images[14], 50);
        GUI.DrawTexture(guiRes.rects[63], guiRes.images[63]);
        GUI.DrawTexture(guiRes.rects[21], guiRes.images[21]);

        // Becomes true when any slot has flag 1; only then is the claim button active.
        bool isCanGetDay = false;
        if (DailyLoginManager.aDailyLoginRewards != null)
        {
            for (int i = 0; i < this.rectDayReward.Length; i++)
            {
                // Slots beyond the reward array are skipped; if the array has more than five
                // entries, only the first five are shown.
                if (i > DailyLoginManager.aDailyLoginRewards.Length - 1)
                {
                    continue;
                }

                GUI.DrawTexture(this.rectDayBG[i], guiRes.images[8]);//白色背景
                int iDay = DailyLoginManager.aDailyLoginRewards[i].iLoginDays;
                bool isCanDrawIcon = false;
                int iQuality = 1;
                Texture2D icon = null;
                // As in the calendar, each slot's icon and quality come from its last reward;
                // without one, the slot falls back to the state textures.
                if (DailyLoginManager.aDailyLoginRewards[i].aRewards != null && DailyLoginManager.aDailyLoginRewards[i].aRewards.Length > 0)
                {
                    int iIndexReward = DailyLoginManager.aDailyLoginRewards[i].aRewards.Length - 1;
                    if (DailyLoginManager.aDailyLoginRewards[i].aRewards[iIndexReward] != null)
                    {
                        if (icon == null && !isCanDrawIcon)
                        {
                            icon = Resource.GetIcon(DailyLoginManager.aDailyLoginRewards[i].aRewards[iIndexReward].strIcon);
                            isCanDrawIcon = true;
                            iQuality = DailyLoginManager.aDailyLoginRewards[i].aRewards[iIndexReward].iQuality;
                        }
                    }
                }
                // The flag selects the look: 0 claimed (dimmed by images[3]), 1 claimable (drawn
                // with DrawShockTexture), 2 not yet reached (label in style 9). Any other value
                // draws only the white background.
                if (DailyLoginManager.aDailyLoginRewards[i].iFlag == 0)//已领取
                {
                    if (!isCanDrawIcon)
                    {
                        GUI.DrawTexture(this.rectDayReward[i], this.texAlreadyGet);
                    }
                    else
                    {
                        if(icon != null)
                        {
                            // The reward's quality is the index into PropsColorBGSquare, which
                            // picks the colored square drawn behind the icon.
                            GUI.DrawTexture(this.rectDayBG[i], CommonTexture2.PropsColorBGSquare[iQuality]);
                            GUI.DrawTexture(this.rectDayBG[i], icon);
                        }
                    }
                    GUI.DrawTexture(this.rectDayBG[i], guiRes.images[3]);
                    GUI.Label(this.rectDayNum[i], iDay + "天", CommonText.str22middleStyles[12]);
                }
                else if (DailyLoginManager.aDailyLoginRewards[i].iFlag == 1)//可领取
                {
                    isCanGetDay = true;
                    if (!isCanDrawIcon)
                    {
                        Graphics.DrawShockTexture(this.rectDayReward[i], this.texCanGet, 1.5f, 10f);
                    }
                    else
                    {
                        if (icon != null)
                        {
                            GUI.DrawTexture(this.rectDayBG[i], CommonTexture2.PropsColorBGSquare[iQuality]);
                            Graphics.DrawShockTexture(this.rectDayBG[i], icon, 1.5f, 10f);
                        }
                    }
                    GUI.Label(this.rectDayNum[i], iDay + "天", CommonText.str22middleStyles[12]);
                }
                else if (DailyLoginManager.aDailyLoginRewards[i].iFlag == 2)//不可领取
                {
                    if (!isCanDrawIcon)
                    {
                        GUI.DrawTexture(this.rectDayReward[i], this.texCannotGet);
                    }
                    else
                    {
                        if (icon != null)
                        {
                            GUI.DrawTexture(this.rectDayBG[i], CommonTexture2.PropsColorBGSquare[iQuality]);
                            GUI.DrawTexture(this.rectDayBG[i], icon);
                        }
                    }
                    GUI.Label(this.rectDayNum[i], iDay + "天", CommonText.str22middleStyles[9]);
                }
                // An invisible button over the slot opens the detail dialog for that slot's
                // rewards, whatever its flag.
                if (GUI.Button(this.rectDayBG[i], "", CommonStyle.rectEmptyButtonStyle))
                {
                    iSelectDayRewardDay = iDay;
                    aSelectRewards = DailyLoginManager.aDailyLoginRewards[i].aRewards;
                    GUIEvent((int)EnumRewardDailySignEvent.ViewSeriesDayRewardDetailEvent);
                }
            }

        }
        // The claim button is active only when some slot has flag 1; clicking it claims just one
        // reward, as GUIEvent shows.
        if (isCanGetDay)
        {
            if (MyGUI.Button(guiRes.rects[9], "领取", CommonStyle.buttonStyle))
            {
                GUIEvent((int)EnumRewardDailySignEvent.GetSeriesDayRewardEvent);
            }
        }
        else
        {
            MyGUI.Button(guiRes.rects[9], "领取", CommonStyle.buttonGrayStyle);
        }


        //累计本月签到奖励
        Graphics.DrawTextureWithPixBorder(guiRes.rects[17], guiRes.images[14], 50);
        GUI.DrawTexture(guiRes.rects[7], guiRes.images[63]);
        GUI.DrawTexture(guiRes.rects[22], guiRes.images[22]);

        bool isCanGetMonth = false;
        if (DailyLoginManager.aMonthLoginRewards != null)
        {
            for (int i = 0; i < this.rectMonthReward.Length; i++)
            {
                if (i > DailyLoginManager.aMonthLoginRewards.Length - 1)
                {
                    continue;
                }

                GUI.DrawTexture(this.rectMonthBG[i], guiRes.images[8]);//白色背景
                int iDay = DailyLoginManager.aMonthLoginRewards[i].iLoginDays;
                bool isCanDrawIcon = false;
                int iQuality = 1;
                Texture2D icon = null;
                if (DailyLoginManager.aMonthLoginRewards[i].aRewards != null && DailyLoginManager.aMonthLoginRewards[i].aRewards.Length > 0)
                {
                    int iIndexReward = DailyLoginManager.aMonthLoginRewards[i].aRewards.Length - 1;
                    if (DailyLoginManager.aMonthLoginRewards[i].aRewards[iIndexReward] != null)
                    {
                        if (icon == null && !isCanDrawIcon)
                        {
                            icon = Resource.GetIcon(DailyLoginManager.aMonthLoginRewards[i].aRewards[iIndexReward].strIcon);
                            isCanDrawIcon = true;
                            iQuality = DailyLoginManager.aMonthLoginRewards[i].aRewards[iIndexReward].iQuality;
                        }
                    }
                }

                if (DailyLoginManager.aMonthLoginRewards[i].iFlag == 0)//已领取
                {
                    if (!isCanDrawIcon)
                    {
                        GUI.DrawTexture(this.rectMonthReward[i], this.texAlreadyGet);
                    }
                    else
                    {
                        GUI.DrawTexture(this.rectMonthBG[i], CommonTexture2.PropsColorBGSquare[iQuality]);
                        GUI.DrawTexture(this.rectMonthBG[i], icon);
                    }

                    GUI.DrawTexture(this.rectMonthBG[i], guiRes.images[3]);
                    GUI.Label(this.rectMonthNum[i], iDay + "天", CommonText.str22middleStyles[12]);
                }
                else if (DailyLoginManager.aMonthLoginRewards[i].iFlag == 1)//可领取
                {
                    // Turns on the monthly claim button below this strip.
                    isCanGetMonth = true;
                    if (!isCanDrawIcon)
                    {
                        Graphics.DrawShockTexture(this.rectMonthReward[i], this.texCanGet, 1.5f, 10f);
                    }
                    else
                    {
                        GUI.DrawTexture(this.rectMonthBG[i], CommonTexture2.PropsColorBGSquare[iQuality]);
                        Graphics.DrawShockTexture(this.rectMonthBG[i], icon, 1.5f, 10f);
                    }

                    GUI.Label(this.rectMonthNum[i], iDay + "天", CommonText.str22middleStyles[12]);
                }
                else if (DailyLoginManager.aMonthLoginRewards[i].iFlag == 2)//不可领取
                {
                    if (!isCanDrawIcon)
                    {
                        GUI.DrawTexture(this.rectMonthReward[i], this.texCannotGet);
                    }
                    else
                    {
                        GUI.DrawTexture(this.rectMonthBG[i], CommonTexture2.PropsColorBGSquare[iQuality]);
                        GUI.DrawTexture(this.rectMonthBG[i], icon);
                    }

                    GUI.Label(this.rectMonthNum[i], iDay + "天", CommonText.str22middleStyles[9]);

                }
                // Stores the slot's required day count so GUIEvent can put it in the dialog title.
                if (GUI.Button(this.rectMonthBG[i], "", CommonStyle.rectEmptyButtonStyle))
                {
                    iSelectMonthRewardDay = iDay;
                    aSelectRewards = DailyLoginManager.aMonthLoginRewards[i].aRewards;
                    GUIEvent((int)EnumRewardDailySignEvent.ViewMonthSignRewardDetailEvent);
                }
            }


        }

        if (isCanGetMonth)
        {
            if (MyGUI.Button(guiRes.rects[138], "领取", CommonStyle.buttonStyle))
            {
                GUIEvent((int)EnumRewardDailySignEvent.GetMonthSignRewardEvent);
            }
        }
        else
        {
            MyGUI.Button(guiRes.rects[138], "领取", CommonStyle.buttonGrayStyle);
        }


        // Clicking the explain icon opens the tips text stored by Init.
        GUI.DrawTexture(guiRes.rects[29], guiRes.images[29]);
        if (GUI.Button(guiRes.rects[29], "", CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent((int)EnumRewardDailySignEvent.ExplainEvent);
        }
    }


	/// <summary>
	/// Always 0; this panel does not report which button was clicked through this method.
	/// </summary>
	public int CurrentClickButton()
    {
		return 0;
	}

	/// <summary>
	/// Empty; this panel draws no hint boxes.
	/// </summary>
	public void DrawHintBox(Rect targetposition,bool showme,HintType type)
    {
	}

	public GuiData GetGUIData()
    {
        return gdata;
    }

	/// <summary>
	/// Records the event type on the manager before the focus check, so the type is stored even for
	/// clicks that are then ignored. Events run only when the panel has focus and input is enabled;
	/// each handled event plays a click sound first.
	/// </summary>
	public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
		if(!gdata.isFocus || !Control.inputManager.GetState()) return;
        Control.audioManager.PlaySound("yx_ui_dianji");
       
		switch (eventType) {
            case (int)EnumRewardDailySignEvent.BuQianEvent://补签
                // Passes the selected day, numbered from 1, to the make-up check.
                Control.dailyLoginManager.CheckRepairSign(iSelectSginDay);
                break;
            case (int)EnumRewardDailySignEvent.SignEvent://签到
                // Signing always applies to today; the selected day is not passed.
                Control.dailyLoginManager.HandleSign();
                break;
            case (int)EnumRewardDailySignEvent.ViewDayRewardDetailEvent://查看特殊日子的签到礼包
                // The title is the special day's name followed by "奖励" (reward); it relies on
                // strSelectRewardDes having been set by the calendar click in the same frame.
                Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(this.aSelectRewards, string.Format("{0}奖励",strSelectRewardDes)));
                break;

            case (int)EnumRewardDailySignEvent.ExplainEvent://说明
                Control.guiManager.OpenGUI(new ExplainGUI(this.strTips, "说明"));
                break;
            case (int)EnumRewardDailySignEvent.ViewSeriesDayRewardDetailEvent://查看连续登陆对应天数奖励
                // The title is rebuilt here from the stored day count, overwriting any special-day
                // name left over from a calendar click.
                strSelectRewardDes = string.Format("连续登陆{0}天奖励", iSelectDayRewardDay);
                Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(this.aSelectRewards, strSelectRewardDes));
                break;
            case (int)EnumRewardDailySignEvent.GetSeriesDayRewardEvent://领取连续登陆奖励
                if (DailyLoginManager.aDailyLoginRewards != null)
                {
                    // Only the first slot with flag 1, in array order, is requested, so one click
                    // claims one reward. A value of 0 means none was found, and then nothing is
                    // sent.
                    byte bCanGetDay = 0;
                    for (int i = 0; i < DailyLoginManager.aDailyLoginRewards.Length; i++)
                    {
                        if (DailyLoginManager.aDailyLoginRewards[i].iFlag == 1)
                        {
                            // The day count is narrowed to a byte for the request.
                            bCanGetDay = (byte)(DailyLoginManager.aDailyLoginRewards[i].iLoginDays);
                            break;
                        }
                    }
                    if (bCanGetDay != 0)
                    {
                        Control.dailyLoginManager.GetDailyLoginReward(true, bCanGetDay);
                    }
                }
                break;
            case (int)EnumRewardDailySignEvent.ViewMonthSignRewardDetailEvent://查看本月累计签到对应天数奖励
                strSelectRewardDes = string.Format("累计签到{0}天奖励", iSelectMonthRewardDay);
                Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(this.aSelectRewards, strSelectRewardDes));

                break;
            case (int)EnumRewardDailySignEvent.GetMonthSignRewardEvent://领取本月累计签到奖励
                if (DailyLoginManager.aMonthLoginRewards != null)
                {
                    // Same search as for consecutive-login rewards: the first claimable monthly
                    // slot is requested, and nothing is sent when none is found.
                    byte bCanGetDay = 0;
                    for (int i = 0; i < DailyLoginManager.aMonthLoginRewards.Length; i++)
                    {
                        if (DailyLoginManager.aMonthLoginRewards[i].iFlag == 1)
                        {
                            bCanGetDay = (byte)(DailyLoginManager.aMonthLoginRewards[i].iLoginDays);
                            break;
                        }
                    }

                    if (bCanGetDay != 0)
                    {
                        Control.dailyLoginManager.GetMonthLoginReward(true, bCanGetDay);
                    }
                }
                break;
            default:
			break;
		}
	}

	/// <summary>
	/// Sets the focus flag that GUIEvent checks before handling any click; needs gdata, so Init
	/// must have run.
	/// </summary>
	public void SetFoucs(bool ok)
    {
		this.gdata.isFocus = ok;
	}
   
	/// <summary>
	/// Checks in order: unclaimed monthly rewards, then unclaimed consecutive-login rewards, then
	/// whether today is unsigned. The first match opens a single question dialog and returns false.
	/// Returns true when nothing is pending or the arrays are null.
	/// </summary>
	public bool CanCloseThisUI()
    {
        if (DailyLoginManager.aMonthLoginRewards != null)
        {
            for (int i = 0; i < DailyLoginManager.aMonthLoginRewards.Length; i++)
            {
                if (DailyLoginManager.aMonthLoginRewards[i].iFlag == 1)
                {
                    CloseRewardGUIQuestion ySender = new CloseRewardGUIQuestion();
                    QuestionGUI gui = new QuestionGUI("您还有月签到奖励尚未领取，稍后再来领取吗？", ySender, false, -1, true);
                    Control.guiManager.OpenGUI(gui);
                    return false;
                }
            }
        }
        if (DailyLoginManager.aDailyLoginRewards != null)
        {
            for (int i = 0; i < DailyLoginManager.aDailyLoginRewards.Length; i++)
            {
                if (DailyLoginManager.aDailyLoginRewards[i].iFlag == 1)
                {
                    CloseRewardGUIQuestion ySender = new CloseRewardGUIQuestion();
                    QuestionGUI gui = new QuestionGUI("您还有连续登录奖励尚未领取，稍后再来领取吗？", ySender, false, -1, true);
                    Control.guiManager.OpenGUI(gui);
                    return false;
                }
            }
        }

        if (DailyLoginManager.aLoginDays != null)
        {
            // The index iCurDay - 1 is today's entry in aLoginDays.
            if (!DailyLoginManager.aLoginDays[DailyLoginManager.iCurDay - 1].isSign)
            {
                CloseRewardGUIQuestion ySender = new CloseRewardGUIQuestion();
                QuestionGUI gui = new QuestionGUI("您今日还未进行签到，稍后再来签到吗？", ySender, false, -1, true);
                Control.guiManager.OpenGUI(gui);
                return false;
            }
        }

        return true;
    }
}

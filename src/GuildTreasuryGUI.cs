/*
 * Shows the guild treasury window: the guild's coin stocks, a scrolling list of treasury items, a
 * scrolling log and a lottery button that works only while draws remain and the player has enough
 * contribution. Open asks GuildManager for treasury data, and Draw reads GuildManager's static
 * lists again every frame, so the window fills in once that data arrives. Action updates both
 * sliders and closes the window on a click outside it. Close frees the window resources and each
 * item's icon. Init must run before SetGUIResourceList, Action or SetFoucs, because guiRes and
 * both sliders are null until it does.
 */
using System;
using UnityEngine;

public class GuildTreasuryGUI : IGUI
{
    /// <summary>
    /// Confirmation handler given to the QuestionGUI that the lottery button opens. OK sends the
    /// draw request and then closes the question window, and Cancel only closes it, so no draw
    /// happens without a confirmation.
    /// </summary>
    private class LotteryEvent : IGUIEvent
    {
        public LotteryEvent()
        {
        }

        public void ProcessOK()
        {
            GuildManager.DrawLottery(true, null);
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
        }
    }

    private GuiData guiData;

    private GUIResource guiRes;

    /// <summary>
    /// Scrolls the item list shown in rects[27].
    /// </summary>
    private Slide slide;

    /// <summary>
    /// Scrolls the log panel shown in rects[31].
    /// </summary>
    private Slide slide_log;

    public GuildTreasuryGUI()
    {
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(this.guiRes);
    }

    public void Init()
    {
        this.guiRes = new GUIResource("GuildTreasuryGUI", true, -1, -1);
        this.guiData = new GuiData();
        this.guiData.isShow = false;
        this.guiData.id = GUIDef.GUI_GuildTreasuryGUI;
        this.guiData.x = this.guiRes.ox;
        this.guiData.y = this.guiRes.oy;
        this.guiData.width = this.guiRes.width;
        this.guiData.height = this.guiRes.height;
        // Each slider gets its panel rect shifted by the window origin into screen coordinates,
        // while drawing uses the unshifted rect inside the window group.
        this.slide = new Slide(this.OffsetRect(this.guiRes.rects[27], this.guiData.x, this.guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000f);
        this.slide_log = new Slide(this.OffsetRect(this.guiRes.rects[31], this.guiData.x, this.guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000f);
    }

    /// <summary>
    /// Rect is a struct, so src is a copy and the caller's rect is unchanged. For example, (10, 20,
    /// w, h) shifted by (100, 50) gives (110, 70, w, h).
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    public void Open()
    {
        // Requests the treasury contents; until they arrive, Draw shows whatever GuildManager
        // already holds, or the empty-list text.
        GuildManager.GetGuildTreasuryData(true, null);
        this.guiData.isShow = true;
    }

    public void Close()
    {
        this.guiData.isShow = false;
        this.guiRes.Free();
        // Only the icons are released; the items stay in GuildManager.GuildTreasuryItems.
        for (int i = 0; i < GuildManager.GuildTreasuryItems.Count; i++)
        {
            GuildManager.GuildTreasuryItems[i].FreeIcon();
        }
    }

    public void Action()
    {
        // An unfocused or hidden window neither scrolls nor reacts to clicks.
        if (!this.guiData.isFocus || !this.guiData.isShow)
        {
            return;
        }
        this.slide.Update();
        this.slide_log.Update();
        // The mouse position is tested against the window rect in screen coordinates, so any press
        // outside the window closes it.
        if (Control.inputManager.GetMouseButtonDown(0) && this.guiData.isFocus && !new Rect(this.guiData.x, this.guiData.y, this.guiData.width, this.guiData.height).Contains(Control.inputManager.ScaledScreenMousePosition))
        {
            Control.guiManager.CloseGUI(this);
        }
    }

    public void Draw()
    {
        if (this.guiData != null && this.guiData.isShow)
        {
            GUI.BeginGroup(new Rect(this.guiData.x, this.guiData.y, this.guiData.width, this.guiData.height));
            this.WindowFunc(this.guiData.id);
            GUI.EndGroup();
        }
    }

    private void WindowFunc(int id)
    {
        Graphics.DrawTextureWithPixBorder(this.guiRes.rects[44], this.guiRes.images[44], 10);
        GUI.DrawTexture(this.guiRes.rects[45], this.guiRes.images[45]);
        MyGUI.Label(this.guiRes.rects[103], "公会宝库", CommonText.str30middleStyles[0], 1f);
        GUI.DrawTexture(this.guiRes.rects[11], this.guiRes.images[11]);
        GUI.Label(this.guiRes.rects[3], "公会银币库存：", CommonText.str22rightStyles[10]);
        GUI.Label(this.guiRes.rects[4], "公会金币库存：", CommonText.str22rightStyles[10]);
        GUI.DrawTexture(this.guiRes.rects[7], this.guiRes.images[7]);
        // The second coin slot reuses the frame image from rects[7].
        GUI.DrawTexture(this.guiRes.rects[16], this.guiRes.images[7]);
        GUI.DrawTexture(this.guiRes.rects[15], this.guiRes.images[15]);
        GUI.DrawTexture(this.guiRes.rects[2], this.guiRes.images[2]);
        // The coin counts are left out until the player's guild data exists.
        if (GuildManager.PlayerGuild != null)
        {
            GUI.Label(this.guiRes.rects[17], GuildManager.PlayerGuild.gold_coin_num.ToString(), CommonText.str20middleStyles[5]);
            GUI.Label(this.guiRes.rects[5], GuildManager.PlayerGuild.silver_coin_num.ToString(), CommonText.str20middleStyles[5]);
        }
        Graphics.DrawTextureWithPixBorder(this.guiRes.rects[54], this.guiRes.images[54], 10);
        Graphics.DrawTextureWithPixBorder(this.guiRes.rects[6], this.guiRes.images[54], 10);
        GUI.DrawTexture(this.guiRes.rects[8], this.guiRes.images[8]);
        Graphics.DrawTextureWithPixBorder(this.guiRes.rects[10], this.guiRes.images[54], 10);
        if (GuildManager.GuildTreasuryItems.Count > 0)
        {
            // Inside this group, drawing is relative to the corner of rects[27]. offsetX cancels
            // the panel's x, and offsetY cancels its y while adding the scroll. For example, with
            // rects[27].y = 100 and CurrSlidePos = -40, offsetY is -140, so each row template is
            // drawn 140 px higher than its layout position.
            GUI.BeginGroup(this.guiRes.rects[27]);
            float offsetX = -this.guiRes.rects[27].x;
            float offsetY = this.slide.CurrSlidePos - this.guiRes.rects[27].y;
            for (int i = 0; i < GuildManager.GuildTreasuryItems.Count; i++)
            {
                Graphics.DrawTextureWithPixBorder(this.OffsetRect(this.guiRes.rects[9], offsetX, offsetY), this.guiRes.images[9], 10);
                GUI.DrawTexture(this.OffsetRect(this.guiRes.rects[13], offsetX, offsetY), this.guiRes.images[13]);
                // The item quality, cast to int, indexes both the text style array and the colour
                // background array, so it must fall within both.
                MyGUI.Label(this.OffsetRect(this.guiRes.rects[23], offsetX, offsetY), GuildManager.GuildTreasuryItems[i].name, CommonText.str20middleStyles[(int)GuildManager.GuildTreasuryItems[i].quality], 1f);
                GUI.DrawTexture(this.OffsetRect(this.guiRes.rects[22], offsetX, offsetY), CommonTexture2.PropsColorBGSquare[(int)GuildManager.GuildTreasuryItems[i].quality]);
                // Unity's object-to-bool test is false for a missing or destroyed texture, so only
                // the quality background shows until the icon is loaded.
                if (GuildManager.GuildTreasuryItems[i].Icon)
                {
                    GUI.DrawTexture(this.OffsetRect(this.guiRes.rects[22], offsetX, offsetY), GuildManager.GuildTreasuryItems[i].Icon);
                }
                MyGUI.Label(this.OffsetRect(this.guiRes.rects[24], offsetX, offsetY), GuildManager.GuildTreasuryItems[i].num.ToString(), CommonText.str18rightStyles[0], 1f);
                // Only rare_flag 2 gets the rare rating in colour 7. Every other value gets the
                // ordinary rating in colour 1.
                if (GuildManager.GuildTreasuryItems[i].rare_flag == 2)
                {
                    GUI.Label(this.OffsetRect(this.guiRes.rects[25], offsetX, offsetY), string.Format("评级：<color={0}>稀有</color>", CommonText.strTextColors[7]), CommonText.str18middleStyles[16]);
                }
                else
                {
                    GUI.Label(this.OffsetRect(this.guiRes.rects[25], offsetX, offsetY), string.Format("评级：<color={0}>普通</color>", CommonText.strTextColors[1]), CommonText.str18middleStyles[16]);
                }
                // Because IsClick is checked first, the invisible row button is not evaluated at
                // all unless the slider reports a click. A click on a row opens the item viewer
                // for that item's id.
                if (this.slide.IsClick && GUI.Button(this.OffsetRect(this.guiRes.rects[9], offsetX, offsetY), string.Empty, CommonStyle.rectEmptyButtonStyle))
                {
                    Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1L, GuildManager.GuildTreasuryItems[i].id, -1, null, new EnumMenu[0]);
                }
                // Each row is one rects[26] height below the previous one.
                offsetY += this.guiRes.rects[26].height;
            }
            // The scroll range is the row height times the item count. For example, 5 items with
            // 80 px rows give 400.
            this.slide.MaxLength = this.guiRes.rects[26].height * GuildManager.GuildTreasuryItems.Count;
            this.slide.DrawSlideBar(this.guiRes.rects[27], 10f, null);
            GUI.EndGroup();
        }
        else
        {
            GUI.Label(this.guiRes.rects[27], "当前宝库中没有宝物!", CommonText.str22middleStyles[10]);
        }
        //绘制宝库日志部分
        GUI.Label(this.guiRes.rects[30], "宝库24小时日志", CommonText.str22middleStyles[4]);
        if (GuildManager.GuildTreasuryLogs.Count > 0)
        {
            GUI.BeginGroup(this.guiRes.rects[31]);
            // entryTop is the top and entryBottom the bottom of each log entry, both in group space with the
            // scroll offset included. An entry is drawn only when its bottom is at or below 0 and
            // its top is within the panel height.
            float entryTop = this.slide_log.CurrSlidePos;
            float entryBottom = this.slide_log.CurrSlidePos;
            for (int j = 0; j < GuildManager.GuildTreasuryLogs.Count; j++)
            {
                // Each log entry is laid out for the panel width, and maxHeight is the height it
                // takes.
                MessageView messageView = GuildManager.GuildTreasuryLogs[j].View(this.guiRes.rects[31].width);
                entryBottom += messageView.maxHeight;
                // Example: CurrSlidePos = -100 and two entries of 60 px. The first entry has top
                // -100 and bottom -40 and is skipped. The second has top -40 and bottom 20 and is
                // drawn.
                if (entryBottom >= 0f)
                {
                    if (entryTop <= this.guiRes.rects[31].height)
                    {
                        messageView.Draw(entryTop, entryBottom, this.slide.IsClick);
                    }
                }
                entryTop += messageView.maxHeight;
            }
            // While the log range is still 0, the slider is moved to the bottom of the full log
            // height. After that, only the range is updated, so the user's scroll position is kept
            // as the log grows.
            if (this.slide_log.MaxLength == 0f)
            {
                // entryTop minus CurrSlidePos is the total height of all log entries.
                this.slide_log.MoveToBottom(entryTop - this.slide_log.CurrSlidePos);
            }
            else
            {
                this.slide_log.MaxLength = entryTop - this.slide_log.CurrSlidePos;
            }
            this.slide_log.DrawSlideBar(this.guiRes.rects[31], 10f, null);
            GUI.EndGroup();
        }
        else
        {
            GUI.Label(this.guiRes.rects[31], "没有日志信息!", CommonText.str22middleStyles[10]);
        }
        //绘制抽奖部分
        GUI.Label(this.guiRes.rects[12], string.Format("抽到<color={0}>稀有物品</color>概率：", CommonText.strTextColors[7]), CommonText.str18leftStyles[10]);
        // The 0% format multiplies the rate by 100 and shows no decimals, so 0.25 shows as "25%".
        GUI.Label(this.guiRes.rects[14], string.Format("{0:0%}", GuildManager.RateToDrawRareItem), CommonText.str18middleStyles[5]);
        // canDraw stays true only while draws remain and the player has enough contribution.
        // Otherwise the button is drawn grey and, when clicked, gives the reason instead.
        bool canDraw = true;
        GUI.Label(this.guiRes.rects[18], "剩余次数：", CommonText.str18leftStyles[10]);
        // A count of zero or below is shown in the warning style and turns off drawing.
        if (GuildManager.TreasuryDrawLotteryTimes > 0)
        {
            GUI.Label(this.guiRes.rects[19], GuildManager.TreasuryDrawLotteryTimes.ToString(), CommonText.str18middleStyles[5]);
        }
        else
        {
            GUI.Label(this.guiRes.rects[19], GuildManager.TreasuryDrawLotteryTimes.ToString(), CommonText.str18middleStyles[7]);
            canDraw = false;
        }
        GUI.DrawTexture(this.guiRes.rects[1], this.guiRes.images[7]);
        GUI.DrawTexture(this.guiRes.rects[49], this.guiRes.images[49]);
        // The text shows cost/owned, for example "100/80", in the warning style when the
        // contribution is short.
        if (GuildManager.DrawLotteryCostContributionValue > PlayerManager.player.iGongHuiGX)
        {
            GUI.Label(this.guiRes.rects[51], string.Format("{0}/{1}", GuildManager.DrawLotteryCostContributionValue, PlayerManager.player.iGongHuiGX), CommonText.str18middleStyles[7]);
            canDraw = false;
        }
        else
        {
            GUI.Label(this.guiRes.rects[51], string.Format("{0}/{1}", GuildManager.DrawLotteryCostContributionValue, PlayerManager.player.iGongHuiGX), CommonText.str18middleStyles[5]);
        }
        if (canDraw)
        {
            if (MyGUI.Button(this.guiRes.rects[20], "抽奖", CommonStyle.buttonStyle))
            {
                // The draw is not sent here; LotteryEvent.ProcessOK sends it only after the player
                // confirms.
                Control.guiManager.OpenGUI(new QuestionGUI(string.Format("您确定花费<color=yellow>{0}公会贡献</color>\n进行宝库抽奖?", GuildManager.DrawLotteryCostContributionValue), new GuildTreasuryGUI.LotteryEvent(), true, -1f, true));
            }
        }
        else if (MyGUI.Button(this.guiRes.rects[20], "抽奖", CommonStyle.buttonGrayStyle))
        {
            // The remaining draws are checked first, so when both checks fail, only the
            // no-draws-left tip appears.
            if (GuildManager.TreasuryDrawLotteryTimes < 1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "您的抽取次数已用完，请明日再来！", Color.red, false));
            }
            else if (GuildManager.DrawLotteryCostContributionValue > PlayerManager.player.iGongHuiGX)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "您的公会贡献不足", Color.red, false));
            }
        }
    }

    public int CurrentClickButton()
    {
        return -1;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return this.guiData;
    }

    public void GUIEvent(int eventType)
    {
    }

    public void SetFoucs(bool ok)
    {
        // The chained assignment gives the focus flag and both sliders' Enable the same value.
        this.slide.Enable = (this.slide_log.Enable = (this.guiData.isFocus = ok));
    }
}

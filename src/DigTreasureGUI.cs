/*
 * Runs the dig-treasure screen shown inside a parent pay-activity window. It draws remaining and
 * free dig counts, diamond costs, a round countdown, two scrolling notice lists and a prize grid,
 * and turns button presses into numbered events handled by GUIEvent. Server messages fill the
 * state: InitDiggerData replaces counts, notices and prizes, and RefreshDiggerInfo appends one
 * notice and updates the local counts. A dig press only starts a short animation timer; Action
 * sends the dig request when that timer runs out. Init must run before Open, and Close frees the
 * resources and icons.
 */
using System.Collections.Generic;
using UnityEngine;

public class DigTreasureGUI : IGUI
{
    private GUIResource guiRes;

    private GuiData gdata;

    private int iLeftDigTime;           // 剩余挖宝次数
    private int iLeftFreeDigTime;       // 剩余免费挖宝次数

    private int iOneDigIngot;           // 单次挖宝钻石
    private int iTenDigIngot;           // 10次挖宝钻石

    private int iCurrRound;             // 当前活动场次
    private float fLeftCurrRoundTime;   // 当前场剩余时间

    /// <summary>
    /// Filled only by InitDiggerData, which clears it first; LoadPropIcon sets or releases each
    /// entry's icon texture from its strIcon.
    /// </summary>
    private List<DigWuPin> digProps;                // 挖宝物品列表

    /// <summary>
    /// Each entry's textView is built with fDigNoticeWidth before it is added, and its RealRect
    /// heights add up to the scroll length of the notice list.
    /// </summary>
    private List<DigNotice> otherDigNotice;         // 其他人的挖宝公告列表
    private List<DigNotice> selfDigNotice;          // 自己的挖宝公告列表

    private float fDigNoticeWidth;                  // 挖宝公告宽度
    private Slide otherDigNoticeSlide;              // 其他玩家公告滑动条
    private Slide selfDigNoticeSlide;               // 自己的公告滑动条

    private SliderControl propSlide;                // 物品列表滑动条
    /// <summary>
    /// Set every focused frame from propSlide and used as the y offset of the inner group in
    /// ShowDigWuPin, which scrolls the prize grid.
    /// </summary>
    private float propY;                            // 物品列表当前Y坐标
    /// <summary>
    /// Row count times the height of rects[47]; InitDiggerData sets it, and propSlide uses it as
    /// the scroll range.
    /// </summary>
    private float propTotalHeight;                  // 物品列表总高度

    /// <summary>
    /// Flipped by event 107; while true, the prize grid replaces the dig animation, and GUIEvent
    /// ignores events below 100.
    /// </summary>
    private bool isShowAllWuPin;                    // 是否显示所有物品
    private int iClickPropId;                       // 点击的物品ID
    /// <summary>
    /// Holds the return value of the most recent textView.Draw call; event 106 reads it as the
    /// clicked player's id.
    /// </summary>
    private int iClickDigMsgEvent;                  // 点击了挖宝公告中的物品或玩家
    private int iClickX, iClickY;                   // 公告菜单的位置
    private string strSelectedPlayer;               // 被选中的玩家名

    private string strTips;                         // 说明

    private GUIStyle digStyle;                      // 挖宝按钮样式

    private Rect[] digRects;                        // 挖宝动画区域
    /// <summary>
    /// Seconds left in the dig animation; while it is above zero, new dig presses are refused, and
    /// when it reaches zero Action sends the dig request.
    /// </summary>
    private float fDigTime;                         // 挖宝等待时间        
    private Rect digRect;                           // 挖宝动画区域
    private Texture2D digTex;                       // 挖宝纹理

    /// <summary>
    /// Set as eventType minus one in GUIEvent and sent with the dig request once the animation
    /// ends.
    /// </summary>
    private byte bDigType;                          // 挖宝类型

    private PayActivityMainGUI pam;

    public DigTreasureGUI(PayActivityMainGUI pam)
    {
        this.pam = pam;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// Screen offset of this screen: the parent's GUI position plus SonGUIRect. It is added to
    /// resource rects so the slide controls line up with content drawn inside
    /// BeginGroup(pam.SonGUIRect).
    /// </summary>
    private int TEMP_X = 0;
    private int TEMP_Y = 0;

    /// <summary>
    /// Builds GUI data from the resource layout, creates the three scroll controls and the dig
    /// button style, allocates empty lists, and calls the dig treasure manager's HandleInitDig. It
    /// also picks a random dig animation area from rects 56 to 59.
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_DigTreasureGUI;

        guiRes = new GUIResource("DigTreasureGUI", true);

        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;

        // The slide controls get rects in outer coordinates, while drawing uses group-local rects,
        // so the parent offset is computed once here.
        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;

        propSlide = new SliderControl(new Rect(guiRes.rects[46].x + TEMP_X,
            guiRes.rects[46].y + TEMP_Y, guiRes.rects[46].width,
            guiRes.rects[46].height), Control.inputManager, pam.GetGUIData());

        otherDigNoticeSlide = new Slide(new Rect(guiRes.rects[2].x + TEMP_X,
            guiRes.rects[2].y + TEMP_Y, guiRes.rects[2].width,
            guiRes.rects[2].height), Control.inputManager,
            -1.0f, SlideType.UpDown);

        selfDigNoticeSlide = new Slide(new Rect(guiRes.rects[11].x + TEMP_X,
            guiRes.rects[11].y + TEMP_Y, guiRes.rects[11].width,
            guiRes.rects[11].height), Control.inputManager,
            -1.0f, SlideType.UpDown);

        digStyle = new GUIStyle();

        digStyle.normal.background = guiRes.images[8];
        digStyle.active.background = guiRes.images[7];

        // Both notice lists are laid out at this width, 16 less than the width of the
        // other-players notice area.
        fDigNoticeWidth = guiRes.rects[2].width - 16f;

        digProps = new List<DigWuPin>();

        otherDigNotice = new List<DigNotice>();
        selfDigNotice = new List<DigNotice>();

        Control.digTreasureManager.HandleInitDig(true, false);

        digRects = new Rect[4];

        digRects[0] = guiRes.rects[56];
        digRects[1] = guiRes.rects[57];
        digRects[2] = guiRes.rects[58];
        digRects[3] = guiRes.rects[59];

        // Random.Range with int arguments excludes the upper bound, so rand is 0 to 3, a valid
        // index into the four rects.
        int rand = UnityEngine.Random.Range(0, digRects.Length);
        digRect = digRects[rand];

        strTips =
                          "（1）挖宝活动中根据VIP等级每位玩家每天有一定免费挖宝次数；\n" +
                          "（2）每次挖宝可以获得一个物品奖励，十次挖宝获得十个物品；\n" +
                          "（3）每次挖宝将消耗一定数量的钻石；\n" +
                          "（4）挖宝前请先确认背包有足够的格子。";

        Debuger.Log("propTotalHeight: " + propTotalHeight);

        Debuger.Log("打开挖宝界面");
    }

    /// <summary>
    /// Releases the GUI resource and the prize icons and clears gdata. After this, Action and Draw
    /// return at once, and Init must run again before Open.
    /// </summary>
    void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();

            guiRes = null;
        }

        gdata = null;

        LoadPropIcon(true);
    }

    public void Open()
    {
        // gdata comes from Init; Open dereferences it directly.
        Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0, 0);

        gdata.isShow = true;
    }

    public void Close()
    {
        gdata.isShow = false;

        Free();
    }

    /// <summary>
    /// Per-frame update. It scrolls the three lists, counts the round timer down to zero, and runs
    /// the dig animation timer. Everything stops while the screen is hidden or unfocused, so
    /// neither timer advances without focus.
    /// </summary>
    public void Action()
    {
        if (gdata == null || !gdata.isShow || !gdata.isFocus) return;

        if (gdata.isFocus)
        {
            if (propSlide != null)
            {
                // Returns the current scroll offset; 0f is passed with the total height, and the
                // result feeds the prize grid's group position.
                propY = propSlide.SliderUpDown(propTotalHeight, 0f);
            }

            otherDigNoticeSlide.Update();

            selfDigNoticeSlide.Update();

            if (fLeftCurrRoundTime > 0f)
            {
                fLeftCurrRoundTime -= Time.deltaTime;
                if (fLeftCurrRoundTime <= 0f)
                {
                    fLeftCurrRoundTime = 0f;
                }
            }
        }

        if (fDigTime > 0)
        {
            fDigTime -= Time.deltaTime;

            // Switches frames by wall-clock time: for the first 300 ms of each second images[56]
            // is shown, and images[59] for the rest. At Time.time 2.25, for example, the value is
            // 250, so images[56] is shown.
            digTex = (int)(Time.time * 1000f) % 1000 < 300 ? guiRes.images[56] : guiRes.images[59];

            // Clamping to zero makes the request go out exactly once, because the outer check
            // fails on every later frame.
            if (fDigTime <= 0)
            {
                fDigTime = 0;

                Control.digTreasureManager.HandleDig(true, iCurrRound, bDigType);
            }
        }
    }

    /// <summary>
    /// Draws the panel inside the parent's child rect. The flashing scroll arrow is drawn after
    /// EndGroup, in outer coordinates, and only while the prize grid is shown.
    /// </summary>
    public void Draw()
    {
        if (gdata == null || !gdata.isShow || pam == null) return;

        GUI.BeginGroup(pam.SonGUIRect);

        ShowArea();

        GUI.EndGroup();

        if (propSlide != null && isShowAllWuPin)
        {
            propSlide.DrawFlashingArrow(false);
        }
    }

    /// <summary>
    /// Draws the whole panel and chooses which event each dig button raises: 1 free dig, 2 paid
    /// single dig, 3 ten digs, 11 not enough digs, 12 not enough diamonds. It changes shared button
    /// styles and GUI.enabled, and restores both at the end so other screens keep their settings.
    /// </summary>
    void ShowArea()
    {
        bool enabled = GUI.enabled;

        int buttonStyle32_defaultSize = CommonStyle.buttonStyle32.fontSize;
        int buttonStyle35_defaultSize = CommonStyle.buttonStyle35.fontSize;
        int buttonGray_defaultSize = CommonStyle.buttonGrayStyle.fontSize;

        CommonStyle.buttonStyle32.fontSize = CommonFont.Size18;
        CommonStyle.buttonStyle35.fontSize = CommonFont.Size18;
        CommonStyle.buttonGrayStyle.fontSize = CommonFont.Size18;

        GUI.DrawTexture(guiRes.rects[54], guiRes.images[54]);
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);

        GUI.DrawTexture(guiRes.rects[17], guiRes.images[17]);
        GUI.DrawTexture(guiRes.rects[3], guiRes.images[17]);
        GUI.DrawTexture(guiRes.rects[23], guiRes.images[23]);
        GUI.DrawTexture(guiRes.rects[24], guiRes.images[24]);

        GUI.Label(guiRes.rects[35], "倒计时：", CommonText.str20leftStyles[7]);

        GUI.Label(guiRes.rects[37], "免费次数：", CommonText.str20leftStyles[4]);
        GUI.Label(guiRes.rects[38], iLeftFreeDigTime + "", CommonText.str20leftStyles[4]);

        GUI.Label(guiRes.rects[39], "剩余次数：", CommonText.str20leftStyles[4]);
        GUI.Label(guiRes.rects[40], iLeftDigTime + "", CommonText.str20leftStyles[4]);

        GUI.DrawTexture(guiRes.rects[21], guiRes.images[21]);
        GUI.DrawTexture(guiRes.rects[22], guiRes.images[21]);

        GUI.DrawTexture(guiRes.rects[12], guiRes.images[12]);
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[12]);

        GUI.Label(guiRes.rects[13], "公告", CommonText.str26middleStyles[4]);
        GUI.Label(guiRes.rects[20], "挖宝记录", CommonText.str26middleStyles[4]);

        GUI.DrawTexture(guiRes.rects[31], guiRes.images[31]);
        GUI.DrawTexture(guiRes.rects[32], guiRes.images[31]);

        ShowSelfDigNotice();
        ShowOtherDigNotice();

        // A round number of zero or less is treated as closed: both dig buttons are drawn disabled
        // and raise no event.
        if (iCurrRound <= 0) //如果不是挖宝开放时间
        {
            GUI.Label(guiRes.rects[36], "未开放", CommonText.str20leftStyles[7]);
            GUI.Label(guiRes.rects[14], "挖宝一次", CommonText.str16middleStyles[7]);
            GUI.Label(guiRes.rects[16], "挖宝十次", CommonText.str16middleStyles[7]);

            GUI.enabled = false;
            GUI.Button(guiRes.rects[7], string.Empty, digStyle);
            GUI.Label(guiRes.rects[41], string.Empty + iOneDigIngot, CommonText.str24leftStyles[5]);

            GUI.Button(guiRes.rects[8], string.Empty, digStyle);
            GUI.Label(guiRes.rects[42], iTenDigIngot + "", CommonText.str24leftStyles[5]);
            GUI.enabled = true;
        }
        else //如果是挖宝开放时间
        {
            // The countdown is shown in whole seconds; the cast truncates, so 59.8 seconds left
            // shows as 59.
            GUI.Label(guiRes.rects[36], Utils.TimeFormate((int)fLeftCurrRoundTime, true), CommonText.str20leftStyles[7]);

            if (iLeftDigTime > 0)
            {
                GUI.Label(guiRes.rects[14], "挖宝一次", CommonText.str16middleStyles[10]);

                // Free digs are used before diamonds, so the single-dig button raises event 1
                // whenever a free dig is left, even when diamonds are short.
                if (iLeftFreeDigTime > 0)    //剩余免费挖宝次数 > 0的话
                {
                    GUI.Label(guiRes.rects[41], "免费", CommonText.str24leftStyles[5]);

                    if (GUI.Button(guiRes.rects[7], string.Empty, digStyle))
                    {
                        GUIEvent(1);
                    }
                }
                else                       //剩余免费挖宝次数 == 0的话
                {
                    if (iOneDigIngot <= PlayerManager.player.iDiamond)   //如果钻石足够
                    {
                        GUI.Label(guiRes.rects[41], string.Empty + iOneDigIngot, CommonText.str24leftStyles[5]);

                        if (GUI.Button(guiRes.rects[7], string.Empty, digStyle))
                        {
                            GUIEvent(2);
                        }
                    }
                    else      // 钻石不足
                    {
                        // The button stays clickable when diamonds are short, so the press can
                        // raise event 12 and show a tip; the cost label uses a different style to
                        // mark the shortage.
                        if (GUI.Button(guiRes.rects[7], string.Empty, digStyle))
                        {
                            GUIEvent(12);
                        }

                        GUI.Label(guiRes.rects[41], string.Empty + iOneDigIngot, CommonText.str24leftStyles[7]);
                    }
                }

                // The ten-dig button needs at least ten remaining digs. With 9 left it raises
                // event 11 instead, whatever the diamond count.
                if (iLeftDigTime >= 10)  //剩余挖宝次数10次以上，表示可以挖10次
                {
                    GUI.Label(guiRes.rects[16], "挖宝十次", CommonText.str16middleStyles[10]);

                    if (iTenDigIngot <= PlayerManager.player.iDiamond)  //钻石足够
                    {
                        GUI.Label(guiRes.rects[42], string.Empty + iTenDigIngot, CommonText.str24leftStyles[5]);

                        if (GUI.Button(guiRes.rects[8], string.Empty, digStyle))
                        {
                            GUIEvent(3);
                        }
                    }
                    else  //钻石不足
                    {
                        GUI.Label(guiRes.rects[42], string.Empty + iTenDigIngot, CommonText.str24leftStyles[7]);

                        if (GUI.Button(guiRes.rects[8], string.Empty, digStyle))
                        {
                            GUIEvent(12);
                        }
                    }
                }
                else    //剩余挖宝次数不足10次
                {
                    GUI.Label(guiRes.rects[16], "挖宝十次", CommonText.str16middleStyles[7]);
                    GUI.Label(guiRes.rects[42], string.Empty + iTenDigIngot, CommonText.str24leftStyles[5]);

                    if (GUI.Button(guiRes.rects[8], string.Empty, digStyle))
                    {
                        GUIEvent(11);
                    }
                }
            }
            else    // 剩余挖宝次数为0
            {
                GUI.Label(guiRes.rects[14], "挖宝一次", CommonText.str16middleStyles[7]);
                GUI.Label(guiRes.rects[41], string.Empty + iOneDigIngot, CommonText.str24leftStyles[5]);
                GUI.Label(guiRes.rects[16], "挖宝十次", CommonText.str16middleStyles[7]);
                GUI.Label(guiRes.rects[42], string.Empty + iTenDigIngot, CommonText.str24leftStyles[5]);

                if (GUI.Button(guiRes.rects[7], string.Empty, digStyle))
                {
                    GUIEvent(11);
                }

                if (GUI.Button(guiRes.rects[8], string.Empty, digStyle))
                {
                    GUIEvent(11);
                }
            }
        }

        if (MyGUI.Button(guiRes.rects[9], " 　背包", CommonStyle.buttonStyle23))
        {
            GUIEvent(18);
        }

        GUI.DrawTexture(guiRes.rects[10], guiRes.images[10]);

        if (GUI.Button(guiRes.rects[10], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            GUIEvent(14);
        }

        // While the animation timer runs, the toggle button is drawn in the gray style and its
        // result is ignored, so the view cannot switch during a dig.
        if (!isShowAllWuPin)
        {
            if (fDigTime> 0) 
            {

                MyGUI.Button(guiRes.rects[51], "查看奖励", CommonStyle.buttonGrayStyle);

                GUI.DrawTexture(digRect, digTex);
            }
            else 
            {
                GUI.DrawTexture(digRect, guiRes.images[56]);

                if (MyGUI.Button(guiRes.rects[51], "查看奖励", CommonStyle.buttonStyle32))
                {
                    GUIEvent(107);
                }
            }
        }
        else
        {
            ShowDigWuPin();

            if (MyGUI.Button(guiRes.rects[51], "退出查看", CommonStyle.buttonStyle35))
            {
                GUIEvent(107);
            }
        }

        // Draws the prize icons queued by RefreshDiggerInfo that fly from the dig area.
        Graphics.DrawFlyIcon();

        CommonStyle.buttonStyle32.fontSize = buttonStyle32_defaultSize;
        CommonStyle.buttonStyle35.fontSize = buttonStyle35_defaultSize;
        CommonStyle.buttonGrayStyle.fontSize = buttonGray_defaultSize;

        GUI.enabled = enabled;
    }

    /// <summary>
    /// Draws the player's own notices stacked vertically inside the rects[11] group, scrolled by
    /// selfDigNoticeSlide. A click on an item link raises event 105 with that id.
    /// </summary>
    void ShowSelfDigNotice()
    {
        if (selfDigNotice == null || selfDigNotice.Count <= 0) return;

        // Subtracting the area's origin cancels it in the first rect, so the first notice starts
        // at x 0 and y CurrSlidePos in group-local coordinates.
        Vector2 selfNoticeOffset = new Vector2(-guiRes.rects[11].x, selfDigNoticeSlide.CurrSlidePos - guiRes.rects[11].y);

        GUI.BeginGroup(guiRes.rects[11]);

        for (int i = 0; i < selfDigNotice.Count; i++)
        {
            if (selfDigNotice[i] == null) continue;

            if (selfDigNotice[i].textView == null) continue;

            Rect rect = new Rect();

            if (i == 0)
            {
                rect = new Rect(guiRes.rects[11].x + selfNoticeOffset.x,
                           guiRes.rects[11].y + selfNoticeOffset.y,
                           guiRes.rects[11].width,
                           guiRes.rects[11].height);
            }

            // Each later notice starts where the previous one's laid-out rect ends; a notice with
            // a null textView stops this chain, because the next one reads that null view.
            if (i > 0)
            {
                rect = selfDigNotice[i - 1].textView.RealRect;

                rect.y = rect.y + rect.height;
            }

            selfDigNotice[i].textView.SetStartPos(rect.x, rect.y);

            iClickDigMsgEvent = selfDigNotice[i].textView.Draw();

            // A click counts only when the slide also reports IsClick, and only when the returned
            // value differs from the notice's own role id, so the player's own name link does not
            // open an item view.
            if (iClickDigMsgEvent > 0 && selfDigNoticeSlide.IsClick && iClickDigMsgEvent != selfDigNotice[i].roleID)
            {
                iClickPropId = iClickDigMsgEvent;

                GUIEvent(105);
            }
        }

        GUI.EndGroup();
    }

    /// <summary>
    /// Draws the other players' notices the same way inside the rects[2] group. A returned value
    /// equal to the notice's role id opens the player menu (event 106); any other value opens the
    /// item view (event 105).
    /// </summary>
    void ShowOtherDigNotice()
    {
        if (otherDigNotice == null || otherDigNotice.Count <= 0) return;

        Vector2 otherNoticeOffset = new Vector2(-guiRes.rects[2].x,
                                            otherDigNoticeSlide.CurrSlidePos -
                                            guiRes.rects[2].y);

        GUI.BeginGroup(guiRes.rects[2]);

        for (int i = 0; i < otherDigNotice.Count; i++)
        {
            if (otherDigNotice[i] == null) continue;

            if (otherDigNotice[i].textView == null) continue;

            Rect rect = new Rect();

            if (i == 0)
            {
                rect = new Rect(guiRes.rects[2].x + otherNoticeOffset.x,
                           guiRes.rects[2].y + otherNoticeOffset.y,
                           guiRes.rects[2].width,
                           guiRes.rects[2].height);
            }

            if (i > 0 && otherDigNotice[i - 1].textView != null)
            {
                rect = otherDigNotice[i - 1].textView.RealRect;

                rect.y = rect.y + rect.height;
            }

            otherDigNotice[i].textView.SetStartPos(rect.x, rect.y);

            iClickDigMsgEvent = otherDigNotice[i].textView.Draw();

            if (iClickDigMsgEvent >= 0 && otherDigNoticeSlide.IsClick)
            {
                if (iClickDigMsgEvent == otherDigNotice[i].roleID) //点击了用户
                {
                    strSelectedPlayer = otherDigNotice[i].roleName;

                    // The menu is placed at the notice area's resource position, not at the
                    // pointer.
                    iClickX = (int)guiRes.rects[2].x;
                    iClickY = (int)guiRes.rects[2].y;

                    GUIEvent(106);
                }
                else //点击了奖励物品
                {
                    iClickPropId = iClickDigMsgEvent;

                    GUIEvent(105);
                }
            }
        }

        GUI.EndGroup();
    }

    /// <summary>
    /// Draws the prize grid, eight cells per row, inside a clipped rects[46] area that scrolls by
    /// propY. It draws a quality background, the icon, a click button, a name plate and, for
    /// isNonsuch entries, an extra marker image.
    /// </summary>
    void ShowDigWuPin()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[6],
            guiRes.images[23], 10);

        if (digProps == null || digProps.Count <= 0)
        {
            GUI.Label(guiRes.rects[46], "暂无相关记录", CommonText.str30middleStyles[4]);

            return;
        }

        GUI.BeginGroup(guiRes.rects[46]);
        GUI.BeginGroup(new Rect(0f, propY, guiRes.rects[46].width, propTotalHeight));

        for (int i = 0; i < digProps.Count; i++)
        {
            if (digProps[i] == null) continue;

            // Cell rects come from panel coordinates, so the grid area's origin is subtracted to
            // make them group-local. For i = 9: column 9 % 8 = 1 and row (9 - 1) / 8 = 1, so the
            // cell is one cell width right and one cell height down.
            float x = (i % 8) * guiRes.rects[47].width -
                guiRes.rects[46].x;

            float y = ((i - (i % 8)) / 8) * guiRes.rects[47].height -
                guiRes.rects[46].y;

            GUI.DrawTexture(new Rect(guiRes.rects[1].x + x,
                guiRes.rects[1].y + y,
                guiRes.rects[1].width,
                guiRes.rects[1].height),
                CommonTexture2.PropsColorBGSquare[digProps[i].iPropQuality]);

            if (digProps[i].icon != null)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[1].x + x,
                    guiRes.rects[1].y + y,
                    guiRes.rects[1].width,
                    guiRes.rects[1].height),
                       digProps[i].icon);
            }

            // A press opens the item view only when propSlide also reports IsClick.
            if (GUI.Button(new Rect(guiRes.rects[1].x
                + x, guiRes.rects[1].y + y,
                guiRes.rects[1].width,
                guiRes.rects[1].height), string.Empty,
                GUIStyle.none) && propSlide.IsClick)
            {
                iClickPropId = digProps[i].iPropId;

                GUIEvent(105);
            }

            GUI.DrawTexture(new Rect(guiRes.rects[55].x + x,
                    guiRes.rects[55].y + y,
                    guiRes.rects[55].width,
                    guiRes.rects[55].height),
                guiRes.images[55]);

            GUI.Label(new Rect(guiRes.rects[50].x + x,
                guiRes.rects[50].y + y,
                guiRes.rects[50].width,
                guiRes.rects[50].height),
                digProps[i].strPropName, CommonText.str16middleStyles[digProps[i].iPropQuality]);

            if (digProps[i].isNonsuch)
            {
                GUI.DrawTexture(new Rect(guiRes.rects[53].x + x,
                                         guiRes.rects[53].y + y,
                                         guiRes.rects[53].width,
                                         guiRes.rects[53].height),
                               guiRes.images[53]);
            }
        }

        GUI.EndGroup();
        GUI.EndGroup();
    }

    /// <summary>
    /// Handles the player menu opened by event 106. obj is the SocialBody built there, and the
    /// choice is matched on the menu label text: view player, private chat, add as friend (type 1),
    /// add to blacklist (type 2), write mail, or append the name to the chat input and open chat.
    /// </summary>
    void OnMenuCallBack(string item, int item_index, System.Object obj)
    {
        SocialBody selected_player_baseinfo = (SocialBody)obj;

        switch (item)
        {
            case "查看玩家":
                Control.playerManager.RequestOtherPlayerData(true, selected_player_baseinfo.id);
                break;
            case "聊天":
                ChatSystemGUI.SetToPrivateChat(selected_player_baseinfo.id, selected_player_baseinfo.name, selected_player_baseinfo.profession);
                break;
            case "添加好友":
                SocialManager.Add(true, selected_player_baseinfo.name, selected_player_baseinfo.id, 1);
                break;
            case "加黑名单":
                SocialManager.Add(true, selected_player_baseinfo.name, selected_player_baseinfo.id, 2);
                break;
            case "发送邮件":
                SocialGUI.WriteMailToPlayer(selected_player_baseinfo.id, selected_player_baseinfo.name);
                break;
            case "复制名称":
                ChatMainGUI.Instance.InputContent += selected_player_baseinfo.name;
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;
        }
    }

    /// <summary>
    /// Central handler for all button events. It records the event type on the GUI manager first,
    /// then acts only when the screen has focus and the input manager's GetState returns true.
    /// Events below 100 are blocked while the prize grid is shown, so dig, bag and help buttons do
    /// nothing in that view.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus || !Control.inputManager.GetState()) return;

        Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);

        if (eventType < 100 && isShowAllWuPin)
        {
            return;
        }

        if (eventType == 0)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_DigTreasureGUI);
        }
        else if (eventType < 10)
        {
            // A new dig is refused while the previous animation runs, so only one dig request can
            // be pending.
            if (fDigTime > 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f,"地鼠正在拼命为你挖宝，请稍后...",false));

                return;
            }
            // Events 1 to 3 pick a new animation area and set the dig type: event 1 gives 0, event
            // 2 gives 1, event 3 gives 2. The ten-dig animation lasts 4 seconds and the others 2.
            // The request itself is sent by Action when the timer expires.
            int rand = UnityEngine.Random.Range(0, digRects.Length);
            digRect = digRects[rand];
            bDigType = (byte)(eventType - 1);
            fDigTime = eventType == 3 ? 4 : 2;

        }
        else if (eventType == 11)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "次数不足，请改天再试...", false));
        }
        else if (eventType == 12)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "挖宝所需钻石不足...", false));
        }
        else if (eventType == 14)
        {
            Control.guiManager.OpenGUI(new ExplainGUI(strTips, "说明", 1.0f));
        }
        else if (eventType == 105)
        {
            // Only positive ids open the item view, so an unset or zero id does nothing.
            if (iClickPropId > 0)
            {
                Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps,
                    true, -1, iClickPropId);
            }
        }
        else if (eventType == 106)
        {
            // Uses the value left in iClickDigMsgEvent by the notice draw loop, together with the
            // name saved when the player link was clicked.
            if (iClickDigMsgEvent > 0)
            {
                SocialBody playerInfo = new SocialBody();

                playerInfo.id = iClickDigMsgEvent;

                playerInfo.name = strSelectedPlayer;

                Control.guiManager.OpenGUI(new GameMenuGUI(new Vector2(iClickX, iClickY),
                    playerInfo, this.OnMenuCallBack, SocialManager.GenMenuItem(iClickDigMsgEvent)));
            }
        }
        else if (eventType == 107)
        {
            isShowAllWuPin = !isShowAllWuPin;
        }
        else if (eventType == 18)
        {
            PackageGUI pkg_gui = new PackageGUI(true, 2);
            PlayerEquipGUI equip_gui = new PlayerEquipGUI(0, 0);
            Control.guiManager.OpenGUI(new FullScreenGUI(equip_gui, pkg_gui));
        }
    }

    /// <summary>
    /// Parses the full dig state. The reads must match the message layout exactly: one append flag
    /// byte, four shorts of counts and costs, two ints for round and seconds left, then other
    /// notices, own notices and the prize list, each preceded by a short count. When the flag is
    /// not 1, both notice lists are cleared first; the prize list is always replaced. It ends by
    /// recomputing scroll lengths, scrolling both notice lists to the bottom, sizing the grid and
    /// loading icons.
    /// </summary>
    public void InitDiggerData(Message reMsg)
    {
        if (reMsg == null) return;

        bool addToOlder = reMsg.GetByte() == 1;

        iLeftFreeDigTime = reMsg.GetShort();    // 免费挖宝次数
        iLeftDigTime = reMsg.GetShort();        // 剩余挖宝次数
        iOneDigIngot = reMsg.GetShort();        // 单次挖宝钻石
        iTenDigIngot = reMsg.GetShort();        // 一次挖10宝钻石
        iCurrRound = reMsg.GetInt();            // 当前活动场次
        fLeftCurrRoundTime = reMsg.GetInt();    // 当前场剩余时间

        int otherNoticeLen = reMsg.GetShort();

        if (!addToOlder)
        {
            otherDigNotice.Clear();
        }

        Debuger.LogError("挖宝公告数组长度: " + otherNoticeLen);

        for (int i = 0; i < otherNoticeLen; i++)           // 其他玩家的挖宝记录
        {
            DigNotice digData = new DigNotice();

            digData.roleID = reMsg.GetInt();
            digData.roleName = reMsg.GetString();
            digData.digFlag = reMsg.GetByte();              // 挖宝标志 

            int wupLen = reMsg.GetShort();                  // 奖励数组长度

            Debuger.Log("物品数组长度: " + wupLen);

            digData.wupinId = new int[wupLen];
            digData.wupinName = new string[wupLen];
            digData.wupinPinZhi = new byte[wupLen];

            for (int j = 0; j < wupLen; j++)                // 奖励信息数组
            {
                digData.wupinId[j] = reMsg.GetInt();              // 奖励物品ID列表
                digData.wupinName[j] = reMsg.GetString();         // 奖励物品名称列表
                digData.wupinPinZhi[j] = reMsg.GetByte();         // 奖励物品品质列表

                // Clamping keeps a quality of 0 or above 7 within 1..7, for example 9 becomes 7.
                digData.wupinPinZhi[j] = (byte)Mathf.Clamp(digData.wupinPinZhi[j], 1, 7);
            }

            // Own entries are skipped only after all their fields are read, so the message stays
            // aligned for the next entry. The player's own notices come from the separate list
            // that follows.
            if (digData.roleID == PlayerManager.player.id) //如果是自己的公告
            {
                continue;
            }

            digData.BuildTextView(fDigNoticeWidth);

            otherDigNotice.Add(digData);
        }

        int selfNoticeLen = reMsg.GetShort(); //我自己挖宝记录

        if (!addToOlder)
        {
            selfDigNotice.Clear();
        }

        for (int i = 0; i < selfNoticeLen; i++)
        {
            DigNotice digData1 = new DigNotice();

            // Own notices carry no role id or name in the message, so the local player's id and
            // the fixed label are filled in here.
            digData1.roleID = (int)PlayerManager.player.id;
            digData1.roleName = "我";

            digData1.digFlag = reMsg.GetByte();              // 挖宝标志  1：挖一次 2：挖10次 3：免费

            int wupLen1 = reMsg.GetShort();                  // 奖励数组长度
            digData1.wupinId = new int[wupLen1];
            digData1.wupinName = new string[wupLen1];
            digData1.wupinPinZhi = new byte[wupLen1];

            for (int j = 0; j < wupLen1; j++)                // 奖励信息数组
            {
                digData1.wupinId[j] = reMsg.GetInt();              // 奖励物品ID列表
                digData1.wupinName[j] = reMsg.GetString();         // 奖励物品名称列表
                digData1.wupinPinZhi[j] = reMsg.GetByte();         // 奖励物品品质列表

                digData1.wupinPinZhi[j] = (byte)Mathf.Clamp(digData1.wupinPinZhi[j], 1, 7);
            }

            digData1.BuildTextView(fDigNoticeWidth);

            selfDigNotice.Add(digData1);
        }

        int propLen = reMsg.GetShort();

        digProps.Clear();

        for (int i = 0; i < propLen; i++)   // 显示挖宝物品列表
        {
            DigWuPin wupData = new DigWuPin();

            wupData.iPropId = reMsg.GetInt();
            wupData.strPropName = reMsg.GetString();
            wupData.strIcon = reMsg.GetString();
            wupData.iPropQuality = reMsg.GetByte();

            wupData.iPropQuality = (byte)Mathf.Clamp(wupData.iPropQuality, 1, 7);

            wupData.isNonsuch = reMsg.GetByte() == 1;

            // Names longer than four characters are cut to three plus "..", so a five-character
            // name becomes its first three characters followed by two dots, while a four-character
            // name stays whole.
            if (wupData.strPropName.Length > 4)
            {
                wupData.strPropName = wupData.strPropName.Substring(0, 3);

                wupData.strPropName += "..";
            }

            digProps.Add(wupData);
        }

        Debuger.Log("otherDigNotice: " + otherDigNotice.Count);

        otherDigNoticeSlide.MaxLength = GetDigNoticeSlideLength(otherDigNotice);
        selfDigNoticeSlide.MaxLength = GetDigNoticeSlideLength(selfDigNotice);

        otherDigNoticeSlide.MoveToBottom();
        selfDigNoticeSlide.SlideToBottom();

        int totalLine = 0;

        // At least one row is reserved even for an empty list; otherwise rows round up, so 17
        // prizes give 17 / 8 = 2 plus 1 for the remainder, 3 rows.
        if (digProps.Count < 8)
        {
            totalLine = 1;
        }
        else
        {
            totalLine = digProps.Count / 8;

            if (digProps.Count % 8 != 0)
            {
                totalLine++;
            }
        }

        propTotalHeight = totalLine * guiRes.rects[47].height;

        // Icons are loaded after the list is rebuilt, so each new entry gets its texture.
        LoadPropIcon(false);
    }

    /// <summary>
    /// Applies one new dig notice. When the role id is the local player's, the notice goes to the
    /// own list, and the counts and diamonds are updated locally: flag 1 costs one single-dig price
    /// and one dig, flag 2 costs the ten-dig price and ten digs, and any other flag uses one free
    /// dig and one dig. Each reward id also found in the prize list sends its icon flying from the
    /// dig area. Other players' notices are simply appended.
    /// </summary>
    public void RefreshDiggerInfo(Message reMsg)
    {
        if (reMsg == null) return;

        DigNotice digData1 = new DigNotice();

        digData1.roleID = reMsg.GetInt();
        digData1.roleName = reMsg.GetString();

        digData1.digFlag = reMsg.GetByte();              // 挖宝标志  1：挖一次 2：挖10次 3：免费

        int wupLen1 = reMsg.GetShort();                  // 奖励数组长度
        digData1.wupinId = new int[wupLen1];
        digData1.wupinName = new string[wupLen1];
        digData1.wupinPinZhi = new byte[wupLen1];

        for (int j = 0; j < wupLen1; j++)                // 奖励信息数组
        {
            digData1.wupinId[j] = reMsg.GetInt();              // 奖励物品ID列表
            digData1.wupinName[j] = reMsg.GetString();         // 奖励物品名称列表
            digData1.wupinPinZhi[j] = reMsg.GetByte();         // 奖励物品品质列表

            digData1.wupinPinZhi[j] = (byte)Mathf.Clamp(digData1.wupinPinZhi[j], 1, 7);
        }

        if (digData1.roleID == PlayerManager.player.id) //如果是自己
        {
            digData1.roleName = "我";

            digData1.BuildTextView(fDigNoticeWidth);

            selfDigNotice.Add(digData1);

            if (digData1.digFlag == 1)     // 挖宝1次 扣除钻石
            {
                PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond, -iOneDigIngot);
                iLeftDigTime--;
            }
            else if (digData1.digFlag == 2)  // 挖宝10次 扣除钻石
            {
                PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond, -iTenDigIngot);
                // With 12 digs left a ten-dig leaves 2; counts that would go below zero are
                // clamped to zero just after.
                iLeftDigTime -= 10;
            }
            else       // 免费挖宝1次 扣除免费挖宝次数
            {
                iLeftFreeDigTime--;
                iLeftDigTime--;
            }

            if (digData1.wupinId.Length > 0)
            {
                foreach (int id in digData1.wupinId)
                {
                    // Only the first prize entry with a matching id is animated for each reward
                    // id; ids not in the prize list produce no icon.
                    for (int i = 0; i < digProps.Count; i++)   // 显示挖宝物品列表
                    {
                        if (digProps[i] == null) continue;

                        if (digProps[i].iPropId == id)
                        {
                            Graphics.AddIconReadyToFly(digRect, guiRes.rects[30],
                             digProps[i].strIcon, null, .5f, .7f, 0, 1.3f);

                            break;
                        }
                    }
                }
            }

            if (iLeftDigTime < 0) iLeftDigTime = 0;

            if (iLeftFreeDigTime < 0) iLeftFreeDigTime = 0;

            if (selfDigNoticeSlide != null)
            {
                selfDigNoticeSlide.MaxLength += digData1.textView.RealRect.height;
                selfDigNoticeSlide.MoveToBottom();
            }
        }
        else
        {
            digData1.BuildTextView(fDigNoticeWidth);

            otherDigNotice.Add(digData1);

            if (otherDigNoticeSlide != null)
            {
                otherDigNoticeSlide.MaxLength += digData1.textView.RealRect.height;
                otherDigNoticeSlide.MoveToBottom();
            }
        }

        // Both lengths are recomputed from every notice after the incremental change, so the final
        // value is the sum of all notice heights.
        otherDigNoticeSlide.MaxLength = GetDigNoticeSlideLength(otherDigNotice);
        selfDigNoticeSlide.MaxLength = GetDigNoticeSlideLength(selfDigNotice);

        otherDigNoticeSlide.MoveToBottom();
        selfDigNoticeSlide.SlideToBottom();
    }

    /// <summary>
    /// Sums the laid-out heights of the notices that have a text view, giving the scroll length; a
    /// null or empty list gives 0.
    /// </summary>
    float GetDigNoticeSlideLength(List<DigNotice> notices)
    {
        if (notices == null || notices.Count < 1) return 0f;

        float ret = 0f;

        foreach (DigNotice data in notices)
        {
            if (data == null) continue;

            if (data.textView == null) continue;

            ret += data.textView.RealRect.height;
        }

        return ret;
    }

    /// <summary>
    /// With true, frees each loaded icon by its strIcon name and clears the reference; with false,
    /// loads a 60x60 icon for every entry that has an icon name. A null prize list is ignored.
    /// </summary>
    void LoadPropIcon(bool isFree)
    {
        if (digProps == null) return;

        if (isFree)
        {
            foreach (DigWuPin prop in digProps)
            {
                if (prop.icon != null)
                {
                    Resource.FreeIcon(prop.strIcon);
                    prop.icon = null;
                }
            }
        }
        else
        {
            foreach (DigWuPin prop in digProps)
            {
                if (prop.strIcon != null)
                {
                    prop.icon = Resource.GetIcon(prop.strIcon, 60, 60);
                }
            }
        }
    }

    /// <summary>
    /// Focus also enables or disables both notice slides, so they stop responding while another
    /// screen has focus.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        otherDigNoticeSlide.Enable = ok;
        selfDigNoticeSlide.Enable = ok;
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    /// <summary>
    /// Number pad handler for sending flowers to the player in social_body. The allowed maximum is
    /// how many flower props the package holds, and OK sends the entered amount only when it is
    /// above zero, then closes the number pad.
    /// </summary>
    class FlowerNumPadEvent : INumPadEvent
    {
        private SocialBody social_body;

        public FlowerNumPadEvent(SocialBody social_body)
        {
            this.social_body = social_body;
        }

        public int CalculationMax()
        {
            return Control.packageManager.GetPropsNumByID(SocialManager.FlowerPropID, 1);
        }

        public int CalculationMin()
        {
            return 0;
        }

        public void ProcessOK(int inputNum)
        {
            if (inputNum > 0)
                SocialManager.SendFlower(true, social_body.id, (short)inputNum);
            Control.guiManager.CloseGUI(GUIDef.GUI_NumberPadGUI);
        }

        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_NumberPadGUI);
        }
    }

}

/*
 * Investment activity tab inside the paid-activity window. It shows an invest button, a scrolling
 * list of level-gated return rows with their reward icons, and the activity dates and description.
 * Init builds the resource and slider and asks the month card manager for the activity. UpdateData
 * then copies that manager's investActivity, sets the scroll range, loads the reward icons and
 * sets drawFlag; nothing is drawn before that. GUIEvent handles button presses: it starts a
 * recharge, claims a level's return, or opens a reward preview. Close frees the resource, slider
 * and icons and drops the parent reference, which also stops Draw.
 */
using UnityEngine;


public class InvestAtivityGUI : IGUI
{
    GUIResource guiRes;
    GuiData gdata;
    public InvestActivity investAtivity;//投资活动

    //领取奖励滑动借口id
    const int investSliderId = 38;
    #region 滑动列表信息
    SliderControl investSlider;
    //滑动距离
    float investTotalHeight;
    /// <summary>
    /// Scroll offset from the slider, applied as the inner group's y.
    /// </summary>
    float investY;
    #endregion

    //选中的奖励
    int investSelectIndex;
    /// <summary>
    /// Needed level of the row being claimed, passed to HandleGetInvestBack when the claim event
    /// fires.
    /// </summary>
    int investSelectLevel;//选中的领取奖励

    /// <summary>
    /// Reward clicked in the list, shown through ViewReward.
    /// </summary>
    Reward curSelectReward;//当前选中的奖励

    PayActivityMainGUI pam;
    /// <summary>
    /// Init sets this to false and UpdateData sets it to true once data exists. Draw shows nothing
    /// while it is false.
    /// </summary>
    public bool drawFlag;//绘制标识

    int TEMP_X;//临时控件组坐标偏移量
    int TEMP_Y;

    public InvestAtivityGUI(PayActivityMainGUI pam)
    {
        this.pam = pam;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        drawFlag = false;
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_InvestAtivityGUI;
        guiRes = new GUIResource("InvestAtivityGUI");
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = guiRes.ox;//父窗口组中的位置
        gdata.y = guiRes.oy;
        // Screen offset of the parent's child area. The slider's hit rect is in screen space,
        // while drawing happens inside the SonGUIRect group.
        TEMP_X = (int)pam.GetGUIData().x + (int)pam.SonGUIRect.x;
        TEMP_Y = (int)pam.GetGUIData().y + (int)pam.SonGUIRect.y;

        #region 滑动列表信息
        investSlider = new SliderControl(new Rect(guiRes.rects[investSliderId].x + TEMP_X,
            guiRes.rects[investSliderId].y + TEMP_Y,
            guiRes.rects[investSliderId].width, guiRes.rects[investSliderId].height), Control.inputManager,pam.GetGUIData());
        #endregion

        //请求投资活动信息
        Control.monthCardManager.HandleInitInvestActivity(true,null);
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    public void UpdateData()
    {
        // If the manager has no data yet, nothing changes and drawFlag stays false, so the tab
        // stays blank.
        if (Control.monthCardManager.investActivity != null)
        {
            investAtivity = Control.monthCardManager.investActivity;
            if (investAtivity.investReturn != null)
            {
                // Each return row is one R40 height. For example, 5 returns with an R40 height of
                // 90 give a range of 450.
                investTotalHeight = investAtivity.investReturn.Length * guiRes.rects[(int)Rects.R40].height;
            }
            LoadIcon();
            drawFlag = true;
        }
    }

    private void LoadIcon()
    {
        if (investAtivity == null)
        {
            return;
        }
        if (investAtivity.investReturn == null)
        {
            return;
        }
        if (investAtivity.investReturn.Length > 0)
        {
            for (int i = 0; i < investAtivity.investReturn.Length; i++)
            {
                if (investAtivity.investReturn[i] == null)
                {
                    continue;
                }
                if (investAtivity.investReturn[i].rewards != null)
                {
                    foreach (var reward in investAtivity.investReturn[i].rewards)
                    {
                        if (reward == null)
                        {
                            continue;
                        }
                        // Each reward keeps its own icon for Graphics.DrawRewardInfo, and FreeIcon
                        // later releases it by the same strIcon.
                        reward.texIcon = Resource.GetIcon(reward.strIcon, 1, 1);
                    }
                }
            }
        }
    }

    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        //释放SilderComponent的空间
        investSlider = null;
        // Nulling pam makes Draw's guard fail after closing. FreeIcon still works because it uses
        // investAtivity, not pam.
        pam = null;
        FreeIcon();
    }

    private void FreeIcon()
    {
        if (investAtivity == null)
        {
            return;
        }
        if (investAtivity.investReturn == null)
        {
            return;
        }
        if (investAtivity.investReturn.Length > 0)
        {
            for (int i = 0; i < investAtivity.investReturn.Length; i++)
            {
                if (investAtivity.investReturn[i] == null)
                {
                    continue;
                }
                if (investAtivity.investReturn[i].rewards != null)
                {
                    foreach (var reward in investAtivity.investReturn[i].rewards)
                    {
                        if (reward == null)
                        {
                            continue;
                        }
                        Resource.FreeIcon(reward.strIcon);
                    }
                }
            }
        }
    }

    public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0, 0);
        gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            //Slider控件上下滑动
            if (investSlider != null)
            {
                // Updates only while the tab is shown and focused.
                investY = investSlider.SliderUpDown(investTotalHeight, 0, false);
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow && drawFlag && pam != null)
        {
            // Everything is drawn inside the parent's child rectangle, so guiRes coordinates are
            // relative to that area.
            GUI.BeginGroup(pam.SonGUIRect);
            Window();
            GUI.EndGroup();

            if (investSlider != null)
            {
                // Drawn after the group ends, so it is in the coordinates outside the child
                // rectangle.
                investSlider.DrawFlashingArrow(false);//领取奖励
            }
        }
    }

    void Window()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)Rects.R5], guiRes.images[(int)Rects.R5], 10);//顶部框框

        GUI.DrawTexture(guiRes.rects[(int)Rects.R1], guiRes.images[(int)Rects.R1]);
        GUI.DrawTexture(guiRes.rects[9], guiRes.images[9]);
        GUI.DrawTexture(guiRes.rects[16], guiRes.images[16]);//活动图片

        if (null != investAtivity)
        {
            if (investAtivity.flag == 0)
            {
                // Above level 60 the invest button is grey, and its return value is discarded, so
                // pressing it raises no event.
                if (PlayerManager.player.iLevel > 60)
                {
                    MyGUI.Button(guiRes.rects[8], "立即投资", CommonStyle.buttonGrayStyle);//立即投资  
                }
                else if (MyGUI.Button(guiRes.rects[8], "立即投资", CommonStyle.buttonStyle24))//立即投资  
                {
                    GUIEvent((int)GUIEventType.GUIMonthInvestyes);
                }
            }
            else if (investAtivity.flag == 1)
            {
                // Flag 1 means the player has already invested, so the button only shows that
                // status.
                MyGUI.Button(guiRes.rects[8], "已投资", CommonStyle.buttonGrayStyle);
            }
            #region 滑动列表控件
            //滑动列表控件组
            GUI.BeginGroup(guiRes.rects[investSliderId]);
            //拖动的组
            GUI.BeginGroup(new Rect(0, investY, guiRes.rects[investSliderId].width, investTotalHeight));
            // Rows are drawn only when the return list exists. The EndGroup calls below still run
            // either way, which keeps them paired with the two BeginGroup calls.
            if (investAtivity.investReturn != null)
            {
                for (int i = 0; i < investAtivity.investReturn.Length; i++)
                {
                    // Shifting by the viewport origin makes resource coordinates relative to the
                    // inner group, and row i sits i R40 heights lower. With viewport y 200 and an
                    // R40 height of 90, row 1 gets rowY -110.
                    float rowX = -guiRes.rects[investSliderId].x;
                    float rowY = -guiRes.rects[investSliderId].y + i * guiRes.rects[(int)Rects.R40].height;

                    #region 绘制列表items
                    Graphics.DrawTextureWithPixBorder(new Rect(guiRes.rects[(int)Rects.R40].x + rowX, guiRes.rects[(int)Rects.R40].y + rowY, guiRes.rects[(int)Rects.R40].width, guiRes.rects[(int)Rects.R40].height), guiRes.images[5], 10);//列表item背景
                    // Rows with a needLevel of 0 show no level text.
                    if (investAtivity.investReturn[i].needLevel > 0)
                    {
                        //奖励提示信息
                        GUI.Label(new Rect(guiRes.rects[(int)Rects.R6].x + rowX, guiRes.rects[(int)Rects.R6].y + rowY, guiRes.rects[(int)Rects.R6].width, guiRes.rects[(int)Rects.R6].height), string.Format("达到{0}级，将能获得：", investAtivity.investReturn[i].needLevel), CommonText.str18leftStyles[2]);
                    }
                    // Before the player invests, every row's claim button is grey and does
                    // nothing.
                    if (investAtivity.flag == 0)
                    {
                        //投资状态 为投资状态 不可领取奖励
                        MyGUI.Button(new Rect(guiRes.rects[36].x + rowX, guiRes.rects[36].y + rowY, guiRes.rects[36].width, guiRes.rects[36].height), "领取", CommonStyle.buttonGrayStyle);
                    }
                    else if (investAtivity.flag == 1)
                    {
                        // isHaveGet 0 is drawn as claimable and 1 as already claimed; any other
                        // value draws no button.
                        if (investAtivity.investReturn[i].isHaveGet == 0)
                        {
                            // Below the needed level the row shows a grey level-too-low button. At
                            // or above it the claim button works, but only when slider.IsClick is
                            // also true.
                            if (PlayerManager.player.iLevel < investAtivity.investReturn[i].needLevel)
                            {
                                MyGUI.Button(new Rect(guiRes.rects[(int)Rects.R36].x + rowX, guiRes.rects[(int)Rects.R36].y + rowY, guiRes.rects[(int)Rects.R36].width, guiRes.rects[(int)Rects.R36].height), "等级不足", CommonStyle.buttonGrayStyle);
                            }
                            else if (MyGUI.Button(new Rect(guiRes.rects[(int)Rects.R36].x + rowX, guiRes.rects[(int)Rects.R36].y + rowY, guiRes.rects[(int)Rects.R36].width, guiRes.rects[(int)Rects.R36].height), "领取", CommonStyle.buttonStyle35) && investSlider.IsClick)
                            {
                                //可领取奖励
                                investSelectIndex = i;
                                // Stored for GUIEvent, which sends it with the claim request.
                                investSelectLevel = investAtivity.investReturn[i].needLevel;
                                GUIEvent((int)GUIEventType.GUIMonthInvestLQ);
                            }
                        }
                        else if (investAtivity.investReturn[i].isHaveGet == 1)
                        {
                            //已领取奖励
                            MyGUI.Button(new Rect(guiRes.rects[(int)Rects.R36].x + rowX, guiRes.rects[(int)Rects.R36].y + rowY, guiRes.rects[(int)Rects.R36].width, guiRes.rects[(int)Rects.R36].height), "已领取", CommonStyle.buttonGrayStyle);
                        }
                    }
                    #endregion

                    #region 绘制奖励item
                    // Each row's rewards are drawn in their own group, clipped to R13.
                    GUI.BeginGroup(new Rect(guiRes.rects[(int)Rects.R13].x + rowX, guiRes.rects[(int)Rects.R13].y + rowY, guiRes.rects[(int)Rects.R13].width, guiRes.rects[(int)Rects.R13].height));
                    for (int j = 0; j < investAtivity.investReturn[i].rewards.Length; j++)
                    {
                        // Rewards line up left to right, one R19 width apart. After R13's origin
                        // is removed, reward j moves right by j widths.
                        float rewardX = -guiRes.rects[(int)Rects.R13].x + j * guiRes.rects[(int)Rects.R19].width;
                        float rewardY = -guiRes.rects[(int)Rects.R13].y + 0;

                        //资源道具物品icon
                        Rect rect = new Rect(guiRes.rects[(int)Rects.R3].x + rewardX, guiRes.rects[(int)Rects.R3].y + rewardY, guiRes.rects[(int)Rects.R3].width, guiRes.rects[(int)Rects.R3].height);
                        Graphics.DrawRewardInfo(rect, investAtivity.investReturn[i].rewards[j], false);//绘制奖励信息

                        //查看物品
                        if (GUI.Button(new Rect(guiRes.rects[(int)Rects.R3].x + rewardX, guiRes.rects[(int)Rects.R3].y + rewardY, guiRes.rects[(int)Rects.R3].width, guiRes.rects[(int)Rects.R3].height), string.Empty, CommonStyle.rectEmptyButtonStyle) && investSlider.IsClick)
                        {
                            // Stored before the event so that GUIEvent can pass it to ViewReward.
                            curSelectReward = investAtivity.investReturn[i].rewards[j];
                            GUIEvent((int)GUIEventType.GUIMonthInvestyck);
                        }
                    }
                    GUI.EndGroup();
                    #endregion
                }
            }
            GUI.EndGroup();
            GUI.EndGroup();
            #endregion

            // The dates and description are drawn outside the scroll groups, so they stay still
            // while the list scrolls.
            GUI.Label(guiRes.rects[39], "活动时间：", CommonText.str18leftStyles[10]);
            GUI.Label(guiRes.rects[7], investAtivity.startTime + "至" + investAtivity.endTime, CommonText.str18leftStyles[10]);
            GUI.Label(guiRes.rects[2], investAtivity.investDes, CommonText.str18leftStyles[10]);//活动说明
        }
    }

    public void GUIEvent(int eventType)
    {
        // Stored even when the focus or input checks then drop the event.
        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus)
        {
            return;
        }
        if (!Control.inputManager.GetState())
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
        if (eventType == (int)GUIEventType.GUIClose)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_InvestAtivityGUI);
        }
        else if (eventType == (int)GUIEventType.GUIMonthInvestyes)
        {
            // Investing is handed to the player manager's recharge handling.
            Control.playerManager.HandleRecharge();
        }
        else if (eventType == (int)GUIEventType.GUIMonthInvestLQ)
        {
            // The claim request carries the needed level of the chosen row.
            Control.monthCardManager.HandleGetInvestBack(true, investSelectLevel);
        }
        else if (eventType == (int)GUIEventType.GUIMonthInvestyck)
        {
                Control.packageManager.ViewReward(curSelectReward);
           
        }

    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (investSlider != null)
        {
            investSlider.SetFoucs(ok);
        }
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

}

/*
 * Shows the result of a sweep of one checkpoint and lets the player choose a sweep of one or five
 * runs. Instance hands out one shared object and records the checkpoint. Init builds the layout
 * and works out how many runs the player can afford, and ModifyData later reads a server reply,
 * credits currency rewards, lowers the entry count and reloads reward icons. Each frame, Action
 * handles outside clicks and scrolling, while Draw paints the panel and the reward grid and routes
 * button presses through GUIEvent. Close clears the shared object and the checkpoint, so the next
 * Instance call builds a new one.
 */
using UnityEngine;


public class MopUpGUI : IGUI
{
    private GuiData guiData;
    private GUIResource guiRes;

    /// <summary>
    /// Number of fixed grid cells built in Init; with more rewards than this, the grid switches to
    /// a scrolling list.
    /// </summary>
    public const int MAX_PROP = 16;
    public const int PROP_PERLINE = 4;

    /// <summary>
    /// Number of runs chosen: 0, 1 or 5 from the selection code, or whatever the first byte of a
    /// reply in ModifyData holds.
    /// </summary>
    private byte iSelectType;

    /// <summary>
    /// Runs the player can afford right now, from 0 to 5, as set by ModifyMopupTime.
    /// </summary>
    private int iCanTime;

    //扫荡类型
    private byte iRealType;
    //场景id
    private int iScene;
    //所有奖励
    private Reward[] allAward;
    /// <summary>
    /// Screen cells for the fixed grid, built in Init by stepping from the first cell's rect.
    /// </summary>
    private Rect[] awardRects;
    private Rect[] awardCountRects;
    /// <summary>
    /// Reward last clicked, kept because GUIEvent receives only an event number.
    /// </summary>
    private Reward clickAward;

    /// <summary>
    /// 传奇背景框
    /// </summary>
    private Rect outRect;
    /// <summary>
    /// 滑动条尺寸
    /// </summary>
    private Rect slideRect;
    #region 滑动
    /// <summary>
    /// 道具列表每行道具物品数量
    /// </summary>
    private int iMaxLine;
    /// <summary>
    /// 道具列表滑动条
    /// </summary>
    private Slide awardSlide;
    #endregion

    /// <summary>
    /// Title shown when no checkpoint is set.
    /// </summary>
    public static string strTrialName;

    /// <summary>
    /// 当前onhookGUI 实例	
    /// </summary>
    private static MopUpGUI onhookGUI;
    /// <summary>
    /// Onhooks的副本信息
    /// </summary>
    private static CheckpointData currCheckpoint;

    /// <summary>
    /// Private, so instances come only from Instance.
    /// </summary>
    private MopUpGUI()
    {

    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// 扫荡返回
    /// </summary>
    /// <param name="reMsg"></param>
    public void ModifyData(Message reMsg)
    {
        // Icons of the previous reward list are released before allAward is replaced below, or
        // they would stay loaded.
        FreeIcon();
        //扫荡类型
        iSelectType = reMsg.GetByte();
        //关卡id
        iScene = reMsg.GetInt();
        //类型
        iRealType = reMsg.GetByte();

        //背包不足提示
        if (iSelectType == 5 && iRealType < 5)
        {
            // The tip appears when five runs were requested but the reply reports fewer, for
            // example 5 chosen and 3 done.
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "背包空间不足,扫荡结束!", false));
        }
        //奖励数量
        int rewardNum = reMsg.GetShort();
        // Each reward consumes its fields in exactly this order, so any change here must match the
        // reply layout or every later field is misread.
        allAward = new Reward[rewardNum];
        for (int i = 0; i < rewardNum; i++)
        {
            allAward[i] = new Reward();
            //类型
            allAward[i].iType = reMsg.GetByte();
            //id
            allAward[i].id = reMsg.GetInt();
            //数量
            allAward[i].iNum = reMsg.GetInt();
            //名称
            allAward[i].strName = reMsg.GetString();
            //图片名称
            allAward[i].strIcon = reMsg.GetString();
            //品质
            allAward[i].iQuality = reMsg.GetByte();
            //角色等级要求
            allAward[i].iPlayerLevel = reMsg.GetShort();
            allAward[i].strDes = reMsg.GetString();
            // For type 1 rewards, the id is cast to an economic value kind and the amount is
            // credited to the player at once.
            if (allAward[i].iType == 1)
            {
                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)allAward[i].id, allAward[i].iNum);
            }
        }
        // Rows rounded up, four per row: for example, 17 rewards give 4 + 1 = 5 rows, and the
        // scroll extent is rows times cell height.
        iMaxLine = allAward.Length / 4 + ((allAward.Length % 4) > 0 ? 1 : 0);
        awardSlide.MaxLength = iMaxLine * guiRes.rects[32].height;

        // Puts the scroll thumb back at its start for the new list.
        slideRect = guiRes.rects[29];

        //减少关卡进入次数
        if (currCheckpoint != null)
        {
            // Passes the scene id and the run count from the reply; this is skipped when no
            // checkpoint is set.
            FubenManager.ReduceEnterTime(iScene, iRealType);
        }
        // Passing true keeps the player's chosen count while it is still affordable.
        ModifyMopupTime(true, iSelectType);

        LoadIcon();
        guiData.isShow = true;
    }
    /// <summary>
    /// 创建onhookGUI实例
    /// </summary>
    /// <param name="check"></param>
    /// <returns></returns>
    public static MopUpGUI Instance(CheckpointData check = null)
    {
        if (onhookGUI == null)
        {
            onhookGUI = new MopUpGUI();
        }
        // Replaced on every call, even when the instance already exists, and set to null when
        // called with no argument.
        currCheckpoint = check;
        return onhookGUI;
    }

    public void Init()
    {
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_OnHookGUI;
        guiData.isSingleUI = true;

        guiRes = new GUIResource("MopUpGUI");
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;


        // Offset of the count label from its cell, applied to every cell below.
        float perX = guiRes.rects[30].x - guiRes.rects[10].x;
        float perY = guiRes.rects[30].y - guiRes.rects[10].y;
        awardRects = new Rect[MAX_PROP];
        awardCountRects = new Rect[MAX_PROP];
        // Column step and row step: for example, cell 6 is column 2, row 1, so x moves by 2 ×
        // perWidth and y by perHeight.
        float perWidth = guiRes.rects[11].x - guiRes.rects[10].x;
        float perHeight = guiRes.rects[14].y - guiRes.rects[10].y;
        for (int i = 0; i < MAX_PROP; i++)
        {
            awardRects[i] = guiRes.rects[10];
            awardRects[i].x += i % 4 * perWidth;
            awardRects[i].y += i / 4 * perHeight;
            awardCountRects[i] = guiRes.rects[30];
            awardCountRects[i].x = awardRects[i].x + perX;
            awardCountRects[i].y = awardRects[i].y + perY;
        }

        // The slide area is shifted to screen position because input is read in screen
        // coordinates, while drawing happens inside a group at the panel origin.
        awardSlide = new Slide(OffsetRect(guiRes.rects[31], guiData.x, guiData.y), Control.inputManager, -1f, SlideType.UpDown, 1000);

        //传奇背景框
        outRect = guiRes.rects[4];
        // Also moved to screen coordinates so Action can test mouse clicks against it.
        outRect.x += guiData.x;
        outRect.y += guiData.y;

        iCanTime = 0;

        // The checkpoint may already be set by Instance, so the first count is computed here.
        ModifyMopupTime(false, -1);
    }

    private Rect OffsetRect(Rect src, float x, float y)
    {
        // Rect is a struct, so only the copy passed in is changed.
        src.x += x;
        src.y += y;
        return src;
    }
    /// <summary>
    /// 获取可扫荡的类型
    /// </summary>
    private void ModifyMopupTime(bool reset = false, int type = -1)
    {
        if (currCheckpoint == null)
        {
            // Without a checkpoint, no run can be offered.
            iCanTime = 0;
            return;
        }
        //连续扫荡次数
        int iFreeTime = -1;
        if (currCheckpoint != null)
        {
            //可进入关卡总次数
            if (currCheckpoint.iTotalEnterTime != -1)
            {
                iFreeTime = currCheckpoint.iTotalEnterTime
                                + currCheckpoint.iHadBuyTime
                                - currCheckpoint.iHadEnterTime;
            }
            //不限制次数
            if (iFreeTime == -1)
            {
                //体力足够按五次计算
                if (PlayerManager.player.iTiLi >= currCheckpoint.iSpentTili * 5)
                {
                    // In the unlimited case, only 5, 1 or 0 are produced, matching the two choice
                    // buttons.
                    iCanTime = 5;
                }
                //体力不足按一次计算
                else if (PlayerManager.player.iTiLi >= currCheckpoint.iSpentTili)
                {
                    iCanTime = 1;
                }
                else
                {
                    iCanTime = 0;
                }
            }
            //限制次数
            else
            {
                //同样体力最少值
                if (PlayerManager.player.iTiLi
                    >= currCheckpoint.iSpentTili * iFreeTime)
                {
                    iCanTime = iFreeTime;
                }
                //同样体力不足扫荡体力值的次数
                else
                {
                    // Stamina limits the count, for example stamina 25 at 10 per run gives 2; the
                    // result is then kept within 0 to 5.
                    iCanTime = PlayerManager.player.iTiLi
                        / currCheckpoint.iSpentTili;
                }
                iCanTime = Mathf.Clamp(iCanTime, 0, 5);
            }

            // On a refresh (reset true) the player's current choice is kept while it is still
            // possible. Otherwise the default is one run when at least one run is possible, and none when it is not.
            if (!reset || iSelectType > iCanTime) iSelectType = (byte)(iCanTime >= 1 ? 1 : 0);
        }
    }

    /// <summary>
    /// 装载物品
    /// </summary>
    private void LoadIcon()
    {
        if (allAward != null)
        {
            foreach (Reward reward in allAward)
            {
                // Null entries are skipped.
                if (reward == null) continue;
                //装载图片
                reward.texIcon = Resource.GetIcon(reward.strIcon);
            }
        }
    }
    /// <summary>
    /// 卸载物品
    /// </summary>
    private void FreeIcon()
    {
        if (allAward != null)
        {
            foreach (Reward reward in allAward)
            {
                if (reward == null) continue;
                // Only named icons are released, but texIcon is cleared in every case so nothing
                // draws a freed texture.
                if (reward.strIcon != null && reward.strIcon != string.Empty)
                {
                    Resource.FreeIcon(reward.strIcon);
                }
                reward.texIcon = null;
            }
        }
    }

    public void Open()
    {
        guiData.isShow = true;

        if (currCheckpoint == null)
        {
            // Stays hidden when no checkpoint is set.
            guiData.isShow = false;
        }
    }

    public void Close()
    {
        guiData.isShow = false;
        // Clearing the static reference lets Instance build a fresh object, and a null guiData
        // makes Action and Draw do nothing.
        onhookGUI = null;
        guiData = null;
        currCheckpoint = null;
        guiRes.Free();

        FreeIcon();
    }

    public void Action()
    {
        if (guiData != null && guiData.isFocus)
        {
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                Vector2 mouse = Control.inputManager.ScaledScreenMousePosition;

                // A click outside the background closes the panel through HideGUI, so it still
                // passes GUIEvent's checks.
                if (!outRect.Contains(mouse))
                {
                    GUIEvent((int)EnumGUIEvents.HideGUI);
                }
            }
            #region 滑动
            // Scrolling runs only in the same case where DrawAward uses the scrolling list.
            if (allAward != null && allAward.Length > MAX_PROP)
            {
                awardSlide.Update();
                // Thumb offset = track height × |scroll position| ÷ (content length − viewport
                // height); for example, a length of 500, a viewport of 200 and a position of 150
                // place it at half the track height.
                slideRect.y = guiRes.rects[29].y + guiRes.rects[28].height * Mathf.Abs(awardSlide.CurrSlidePos) / (awardSlide.MaxLength - guiRes.rects[31].height);

                if (slideRect.y + slideRect.height > guiRes.rects[28].y + guiRes.rects[28].height)
                {
                    // Keeps the thumb from running past the bottom of the track.
                    slideRect.y = guiRes.rects[28].y + guiRes.rects[28].height - slideRect.height;
                }
            }
            #endregion
        }
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            guiData.OnStatus();
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));

            Window(guiData.id);

            GUI.EndGroup();
        }
    }

    private void Window(int windowId)
    {
        //传奇背景框
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);

        //前景黑色背景条
        GUI.DrawTexture(guiRes.rects[23], guiRes.images[23]);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[24], guiRes.images[24], 10);

        #region 扫荡次数
        // Saved so GUI.enabled can be restored after drawing greyed items.
        bool guiOld = GUI.enabled;
        // With five runs possible, both options show, the marker at rects[27] or rects[26] shows
        // the current choice, and only the other option is a button. With one to four runs, only
        // one run is offered and five is greyed. With none, both are greyed.
        if (iCanTime >= 5)
        {
            GUI.Label(guiRes.rects[40], "扫荡一次", CommonText.str20middleStyles[0]);
            GUI.Label(guiRes.rects[48], "扫荡五次", CommonText.str20middleStyles[0]);

            GUI.DrawTexture(guiRes.rects[25], guiRes.images[25]);
            GUI.DrawTexture(guiRes.rects[26], guiRes.images[25]);
            if (iSelectType == 1)
            {
                GUI.DrawTexture(guiRes.rects[27], guiRes.images[27]);
                if (GUI.Button(guiRes.rects[26], string.Empty, GUIStyle.none))
                {
                    GUIEvent((int)EnumMopUpGUIEvent.MOPUP_5);
                }
            }
            else
            {
                GUI.DrawTexture(guiRes.rects[26], guiRes.images[27]);
                if (GUI.Button(guiRes.rects[25], string.Empty, GUIStyle.none))
                {
                    GUIEvent((int)EnumMopUpGUIEvent.MOPUP_1);
                }
            }
        }
        else if (iCanTime >= 1)
        {
            GUI.Label(guiRes.rects[40], "扫荡一次", CommonText.str20middleStyles[0]);
            GUI.DrawTexture(guiRes.rects[25], guiRes.images[25]);
            GUI.DrawTexture(guiRes.rects[27], guiRes.images[27]);

            GUI.enabled = false;
            GUI.Label(guiRes.rects[48], "扫荡五次", CommonText.str20middleStyles[0]);
            GUI.DrawTexture(guiRes.rects[26], guiRes.images[25]);
            GUI.enabled = guiOld;
        }
        else
        {
            GUI.enabled = false;
            GUI.Label(guiRes.rects[40], "扫荡一次", CommonText.str20middleStyles[0]);
            GUI.Label(guiRes.rects[48], "扫荡五次", CommonText.str20middleStyles[0]);

            GUI.DrawTexture(guiRes.rects[25], guiRes.images[25]);
            GUI.DrawTexture(guiRes.rects[26], guiRes.images[25]);
            GUI.enabled = guiOld;
        }
        #endregion

        #region 奖励翻倍
        // Set from the last reply; before any reply it is zero, so the banner is hidden.
        if (iRealType > 0)
        {
            GUI.DrawTexture(guiRes.rects[34], guiRes.images[34]);
            GUI.Label(guiRes.rects[35], string.Format("扫荡<color=yellow>{0}</color>次奖励", iRealType), CommonText.str20middleStyles[0]);
        }
        #endregion

        #region 扫荡按钮
        // The start button acts only when at least one run is chosen; otherwise a grey button is
        // drawn and its result is ignored.
        if (iSelectType >= 1)
        {
            if (MyGUI.Button(guiRes.rects[1], "开始扫荡", CommonStyle.buttonStyle))
            {
                GUIEvent((int)EnumMopUpGUIEvent.MOPUP_MOPUP);
            }
        }
        else
        {
            MyGUI.Button(guiRes.rects[1], "开始扫荡", CommonStyle.buttonGrayStyle);
        }
        #endregion

        Graphics.DrawTextureWithPixBorder(guiRes.rects[6], guiRes.images[6], 10);

        if (currCheckpoint != null)
        {
            MyGUI.Label(guiRes.rects[38], string.Format("扫荡.{0}", currCheckpoint.strName), CommonText.str30middleStyles[0]);
            // Cost = cost per run × chosen count, for example 6 × 5 = 30.
            GUI.Label(guiRes.rects[5], string.Format("需要耗费<color=yellow>{0}</color>体力", currCheckpoint.iSpentTili * iSelectType), CommonText.str20middleStyles[0]);
        }
        else
        {
            // Reached when no checkpoint is set, for example after Instance is called with no
            // argument.
            MyGUI.Label(guiRes.rects[38], string.Format("扫荡.{0}", strTrialName), CommonText.str30middleStyles[0]);
            GUI.Label(guiRes.rects[5], string.Format("扫荡数据已更新,请返回!"), CommonText.str20middleStyles[7]);
        }

        DrawAward();

    }
    /// <summary>
    /// 画奖励
    /// </summary>
    private void DrawAward()
    {
        GUI.DrawTexture(guiRes.rects[28], guiRes.images[28]);
        if (allAward == null || allAward.Length < 1)
        {
            return;
        }
        // Up to 16 rewards use the fixed cells from Init; more use the scrolling group below.
        if (allAward.Length <= MAX_PROP)
        {
            for (int i = 0; i < allAward.Length; i++)
            {
                Graphics.DrawRewardInfo(awardRects[i], allAward[i], true);
                if (GUI.Button(awardRects[i], string.Empty, GUIStyle.none))
                {
                    clickAward = allAward[i];
                    GUIEvent((int)EnumMopUpGUIEvent.MOPUP_GETREWARD);
                }
            }
        }
        else
        {
            GUI.DrawTexture(slideRect, guiRes.images[29]);

            // The group clips to the viewport, so cell positions are local; for example, reward 9
            // sits in column 1, row 2, shifted by the current slide position.
            GUI.BeginGroup(guiRes.rects[31]);
            Rect transform = new Rect(guiRes.rects[32]);
            for (int i = 0; i < allAward.Length; i++)
            {
                transform = new Rect(guiRes.rects[32]);
                transform.x = i % 4 * guiRes.rects[32].width;
                transform.y = i / 4 * guiRes.rects[32].height + awardSlide.CurrSlidePos;

                Graphics.DrawRewardInfo(transform, allAward[i], true);
                // Click buttons are created only while the slide reports a click.
                if (awardSlide.IsClick)
                {
                    if (GUI.Button(transform, string.Empty, GUIStyle.none))
                    {
                        clickAward = allAward[i];
                        GUIEvent((int)EnumMopUpGUIEvent.MOPUP_GETREWARD);
                    }
                }
            }
            GUI.EndGroup();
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
        return guiData;
    }

    /// <summary>
    /// The event type is recorded for the manager before the focus, input and guide checks, so it
    /// is saved even when those checks stop the handling.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        //处理只接受某个事件
        if (guiData.filterEvent != -1 && guiData.filterEvent != eventType)
        {
            return;
        }
        //保存事件类型
        Control.guiManager.currentGUIEventType = eventType;
        //对话框没有焦点或输入未激活 则不执行事件响应
        if (!guiData.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        if (!Control.myGuideManager.CanTriggerUiEvent())
        {
            return;
        }
        switch (eventType)
        {
            case (int)EnumMopUpGUIEvent.MOPUP_CLOSE:
                Control.guiManager.CloseGUI();
                break;
            #region 通用按键处理
            case (int)EnumGUIEvents.HideGUI:
                Control.guiManager.CloseGUI(guiData.id);
                break;
            #endregion
            case (int)EnumMopUpGUIEvent.MOPUP_MOPUP:
                // Needs currCheckpoint to be set, since its id is sent with the chosen count.
                FubenManager.HandleMopUp(true, currCheckpoint.iCheckPointId, iSelectType);
                break;
            case (int)EnumMopUpGUIEvent.MOPUP_GETREWARD:
                if (clickAward != null)
                {
                    Control.packageManager.ViewReward(clickAward);
                }
                break;
            case (int)EnumMopUpGUIEvent.MOPUP_START:
                //发起扫荡请求
                FubenManager.HandleMopUp(true, currCheckpoint.iCheckPointId, iSelectType);
                break;
            case (int)EnumMopUpGUIEvent.MOPUP_5:
                // Choosing only changes the count; the request is sent by the start button.
                iSelectType = 5;
                break;
            case (int)EnumMopUpGUIEvent.MOPUP_1:
                iSelectType = 1;
                break;
            default:
                break;
        }
    }

    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
        // The slide follows focus, so scrolling stops while the panel is unfocused.
        awardSlide.Enable = ok;
    }

}

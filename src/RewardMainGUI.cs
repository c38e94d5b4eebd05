/*
 * Builds a tabbed reward window that hosts one child panel per reward kind; its tab strip is
 * assembled in Init from a fixed order and two DailyLoginManager switches. RewardOnLineGUI is one
 * such panel and draws scrollable strips of online rewards and missed-activity compensation.
 * RewardMainGUI.Init must run before Open, Action, Draw or SetFoucs: it creates the shared
 * GuiData, records each enabled tab's position in dicSonGUIIndex, and constructs all six children
 * with that GuiData. Each frame, Action forwards input and Draw renders only the child named by
 * iSelectSonType, while a new pick in the selection grid goes through GUIEvent(1) to switch it.
 * Close frees the window resource and closes every child, and both classes read reward state from
 * DailyLoginManager's static fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RewardMainGUI : IGUI
{
    /// <summary>
    /// Identifies the child panels; only values that Init adds to dicSonGUIIndex get a tab, and the
    /// order of values here does not decide the tab order.
    /// </summary>
    public enum enumSonGUIType
    {
        T_rewardDailySign,
        T_rewardOnline,
        T_rewardSevenDay,
        T_reaerdInvite,
        T_rewardCDKEY,
        T_rewardResource
    }

    /// <summary>
    /// Window layout resource, whose rects and images are looked up by fixed index; it is null
    /// before Init and after Free, so SonGUIRect and MainWindow only work between those two calls.
    /// </summary>
    GUIResource guiRes;
    GuiData gdata;
    /// <summary>
    /// Window bounds in the same coordinates as gdata; Action treats a left press outside them as a
    /// request to close.
    /// </summary>
    Rect rectCloseWindow;
    /// <summary>
    /// Tab captions passed to the selection grid, one per enabled tab, in tab order.
    /// </summary>
    string[] selectStrings;
    /// <summary>
    /// Tab strip area with one rects[39] cell per enabled tab; for example, 4 tabs of width 100
    /// give a grid 400 wide.
    /// </summary>
    Rect rectGrid;
    /// <summary>
    /// Tab whose switch has been committed by GUIEvent(1); MainWindow compares it with iSelectIndex
    /// each frame to detect a new pick.
    /// </summary>
    int iShowIndex;
    /// <summary>
    /// Index the selection grid currently reports; it is written by MyGUI.SelectionGrid in
    /// MainWindow and by SetShowRewardType.
    /// </summary>
    int iSelectIndex;
    /// <summary>
    /// Child panel that receives Action and Draw; it follows the tab index only through GUIEvent(1)
    /// or SetShowRewardType.
    /// </summary>
    enumSonGUIType iSelectSonType;

    /// <summary>
    /// Tab position for each enabled child type; only Init adds to it and nothing shown clears it,
    /// so Dictionary.Add would throw on a second Init of the same instance.
    /// </summary>
    Dictionary<enumSonGUIType, int> dicSonGUIIndex = new Dictionary<enumSonGUIType, int>();


    /// <summary>
    /// Sets only the child that will be drawn; iSelectIndex and iShowIndex start at 0, and calling
    /// SetShowRewardType after Init is what moves the highlighted tab to match a type.
    /// </summary>
    public RewardMainGUI(enumSonGUIType type = enumSonGUIType.T_rewardDailySign)
    {
        iSelectSonType = type;
    }

    /// <summary>
    /// Opens every created child, not only the selected one, so each child's own isShow is set;
    /// Action and Draw then choose which one runs. The null checks make this do nothing before Init
    /// or after Close.
    /// </summary>
    private void OpenSonGUI()
    {
        if (rewardOnLineGUI != null)
        {
            rewardOnLineGUI.Open();
        }

        if (rewardInviteGUI != null)
        {
            rewardInviteGUI.Open();
        }

        if (rewardCDKEYGUI != null)
        {
            rewardCDKEYGUI.Open();
        }

        if (rewardDailySignGUI != null)
        {
            rewardDailySignGUI.Open();
        }

        if (rewardSevenDayGUI != null)
        {
            rewardSevenDayGUI.Open();
        }

        if (resourceGUI != null)
        {
            resourceGUI.Open();
        }
    }

    /// <summary>
    /// Creates all six children whether or not their tab is enabled, each given this window's
    /// GuiData, so it must run after gdata is assigned; RewardOnLineGUI uses that data to place its
    /// slider areas.
    /// </summary>
    private void InitSonGUI()
    {
        rewardOnLineGUI = new RewardOnLineGUI(GetGUIData());
        rewardOnLineGUI.Init();

        rewardInviteGUI = new RewardInviteGUI(GetGUIData());
        rewardInviteGUI.Init();

        rewardCDKEYGUI = new RewardCDKEYGUI(GetGUIData());
        rewardCDKEYGUI.Init();

        rewardDailySignGUI = new RewardDailySignGUI(GetGUIData());
        rewardDailySignGUI.Init();

        rewardSevenDayGUI = new RewardSevenDayGUI(GetGUIData());
        rewardSevenDayGUI.Init();

        resourceGUI = new ResourceGUI(GetGUIData());
        resourceGUI.Init();
    }

    /// <summary>
    /// Closes each child and drops the reference, so a second call skips them, and ActionSonGUI,
    /// DrawSonGUI and SetSonGUIFoucs do nothing afterwards.
    /// </summary>
    private void FreeSonGUI()
    {
        if (rewardOnLineGUI != null)
        {
            rewardOnLineGUI.Close();
            rewardOnLineGUI = null;
        }

        if (rewardInviteGUI != null)
        {
            rewardInviteGUI.Close();
            rewardInviteGUI = null;
        }

        if(rewardCDKEYGUI != null)
        {
            rewardCDKEYGUI.Close();
            rewardCDKEYGUI = null;
        }

        if (rewardDailySignGUI != null)
        {
            rewardDailySignGUI.Close();
            rewardDailySignGUI = null;
        }

        if (rewardSevenDayGUI != null)
        {
            rewardSevenDayGUI.Close();
            rewardSevenDayGUI = null;
        }

        if (resourceGUI != null)
        {
            resourceGUI.Close();
            resourceGUI = null;
        }
    }

    /// <summary>
    /// Forwards input handling to the one child that matches type; a type whose child is null is
    /// ignored.
    /// </summary>
    private void ActionSonGUI(enumSonGUIType type)
    {
        switch (type)
        {
            case enumSonGUIType.T_rewardOnline:
                if (rewardOnLineGUI != null)
                {
                    rewardOnLineGUI.Action();
                }
                break;

            case enumSonGUIType.T_rewardDailySign:
                if (rewardDailySignGUI != null)
                {
                    rewardDailySignGUI.Action();
                }
                break;

            case enumSonGUIType.T_rewardSevenDay:
                if (rewardSevenDayGUI != null)
                {
                    rewardSevenDayGUI.Action();
                }
                break;

            case enumSonGUIType.T_reaerdInvite:
                if (rewardInviteGUI != null)
                {
                    rewardInviteGUI.Action();
                }
                break;

            case enumSonGUIType.T_rewardCDKEY:
                if (rewardCDKEYGUI != null)
                {
                    rewardCDKEYGUI.Action();
                }
                break;

            case enumSonGUIType.T_rewardResource:
                if (resourceGUI != null)
                {
                    resourceGUI.Action();
                }
                break;
        }
    }

    /// <summary>
    /// Same dispatch as ActionSonGUI but for drawing; it runs inside MainWindow, so the child draws
    /// in this window's group coordinates.
    /// </summary>
    private void DrawSonGUI(enumSonGUIType type)
    {
        switch (type)
        {
            case enumSonGUIType.T_rewardOnline:
                if (rewardOnLineGUI != null)
                {
                    rewardOnLineGUI.Draw();
                }
                break;

            case enumSonGUIType.T_rewardDailySign:
                if (rewardDailySignGUI != null)
                {
                    rewardDailySignGUI.Draw();
                }
                break;

            case enumSonGUIType.T_rewardSevenDay:
                if (rewardSevenDayGUI != null)
                {
                    rewardSevenDayGUI.Draw();
                }
                break;

            case enumSonGUIType.T_reaerdInvite:
                if (rewardInviteGUI != null)
                {
                    rewardInviteGUI.Draw();
                }
                break;

            case enumSonGUIType.T_rewardCDKEY:
                if (rewardCDKEYGUI != null)
                {
                    rewardCDKEYGUI.Draw();
                }
                break;

            case enumSonGUIType.T_rewardResource:
                if (resourceGUI != null)
                {
                    resourceGUI.Draw();
                }
                break;
        }
    }

    /// <summary>
    /// Pushes focus to every existing child, including hidden ones, so all children share the
    /// window's focus state.
    /// </summary>
    private void SetSonGUIFoucs(bool ok)
    {
        if (rewardOnLineGUI != null)
        {
            rewardOnLineGUI.SetFoucs(ok);
        }

        if (rewardInviteGUI != null)
        {
            rewardInviteGUI.SetFoucs(ok);
        }

        if (rewardCDKEYGUI != null)
        {
            rewardCDKEYGUI.SetFoucs(ok);
        }

        if (rewardDailySignGUI != null)
        {
            rewardDailySignGUI.SetFoucs(ok);
        }

        if (rewardSevenDayGUI != null)
        {
            rewardSevenDayGUI.SetFoucs(ok);
        }

        if (resourceGUI != null)
        {
            resourceGUI.SetFoucs(ok);
        }
    }

    /// <summary>
    /// Exposes rects[12] of the window layout; it reads guiRes, so it needs Init to have run and
    /// Close not yet.
    /// </summary>
    public Rect SonGUIRect
    {
        get
        {
            return guiRes.rects[12];
        }
    }

    /// <summary>
    /// 设置GUIResource
    /// </summary>
    public void SetGUIResourceList()
    {
        // Adds this window's layout resource to the GUI manager's list; guiRes is only assigned in
        // Init, so Init comes first.
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// 外部接口 - 指定显示GUI
    /// </summary>
    /// <param name="iType"></param>
    public void SetShowRewardType(enumSonGUIType iType)
    {
        // For a type with a tab, the grid index, the committed index and the drawn child all move
        // together, so MainWindow sees no difference and does not fire GUIEvent(1). For a type
        // without a tab, or a call made before Init fills the dictionary, both indexes fall back
        // to tab 0 while iSelectSonType keeps its previous value.
        if (dicSonGUIIndex.ContainsKey(iType))
        {
            iSelectIndex = dicSonGUIIndex[iType];
            iShowIndex = dicSonGUIIndex[iType];
            iSelectSonType = iType;
        }
        else
        {
            iSelectIndex = 0;
            iShowIndex = 0;
        }
    }

    /// <summary>
    /// 打开GUI
    /// </summary>
    public void Open()
    {
        // Requires Init, because gdata and the children are created there; showing the window also
        // opens every child through OpenSonGUI.
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_chuangkou3");
        OpenSonGUI();
    }

    /// <summary>
    /// 关闭GUI
    /// </summary>
    public void Close()
    {
        // Goes through Free, which releases the resource, drops gdata and closes every child; Draw
        // and the outside-click branch of Action check gdata, so they stop after this.
        Free();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // GuiData is created first because the window position below is copied into it and
        // InitSonGUI later hands it to each child.
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_RewardMainGUI;
        gdata.isShowBlack = true;

        guiRes = new GUIResource("RewardMainGUI", true, -1, -1);

        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        rectCloseWindow = new Rect(
            gdata.x,
            gdata.y,
            gdata.width,
            gdata.height
            );

        //根据活动开关开启对应的活动
        bool isShowDailySign = true;
        bool isShowOnLine = true;
        // Seven-day and code-exchange tabs depend on DailyLoginManager state at the moment Init
        // runs, while the others are fixed on; the order of the blocks below is the tab order.
        bool isShowSevenDay = Control.dailyLoginManager.IsNeedShowSevenDayReward;
        bool isShowInvite = true;
        bool isShowCDKey = Control.dailyLoginManager.IsNeedShowCDKeyReward;
        bool isShowResource = true;
        // iIndex counts enabled tabs and is the next free tab position. Example: with seven-day
        // off and code exchange on, DailySign gets 0, Online 1, Invite 2 and CDKEY 3, and iIndex
        // ends at 4.
        int iIndex = 0;
        List<string> lstNames = new List<string>();
        if (isShowDailySign)
        {
            dicSonGUIIndex.Add(enumSonGUIType.T_rewardDailySign, iIndex);
            lstNames.Add("签到");
            iIndex++;
        }
        if (isShowOnLine)
        {
            dicSonGUIIndex.Add(enumSonGUIType.T_rewardOnline , iIndex);
            lstNames.Add("在线");
            iIndex++;
        }
        if (isShowSevenDay)
        {
            dicSonGUIIndex.Add(enumSonGUIType.T_rewardSevenDay , iIndex);
            lstNames.Add("七日");
            iIndex++;
        }

        if (isShowInvite)
        {
            dicSonGUIIndex.Add(enumSonGUIType.T_reaerdInvite , iIndex);
            lstNames.Add("邀请");
            iIndex++;
        }

        if (isShowCDKey)
        {
            dicSonGUIIndex.Add(enumSonGUIType.T_rewardCDKEY , iIndex);
            lstNames.Add("兑换");
            iIndex++;
        }

        // Grid width scales with the number of enabled tabs so that each caption gets one
        // rects[39] cell.
        rectGrid = new Rect(
            guiRes.rects[39].x,
            guiRes.rects[39].y,
            guiRes.rects[39].width * iIndex,
            guiRes.rects[39].height
            );
        // If no tab is enabled, a single placeholder caption keeps the grid's string array
        // non-empty.
        if (lstNames.Count > 0)
        {
            selectStrings = new string[lstNames.Count];
            for(int i =0 ; i < lstNames.Count;i ++)
            {
                selectStrings[i] = lstNames[i];
            }
        }
        else
        {
            selectStrings = new string[]
            {
                "error",
            };
        }

        // Children are built last, after gdata and the tab layout exist.
        InitSonGUI();
    }

    /// <summary>
    /// 释放
    /// </summary>
    private void Free()
    {
        // Releases in this order: window resource, gdata, every child through FreeSonGUI, and then
        // the fly-icon and string cleanup.
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        FreeSonGUI();

        Graphics.FreeFlyIconAndString();
    }

    /// <summary>
    /// 获取输入行为
    /// </summary>
    public void Action()
    {
        // The outside-click branch applies only while focused; when it fires, the press is
        // consumed and the selected child gets no Action call that frame.
        if (gdata != null &&
            gdata.isFocus &&
            Control.inputManager.GetMouseButtonDown(0)
            )
        {
            Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;
            if (rectCloseWindow.Contains(mousePos) == false)
            {
                // An open invite description takes priority, so the first outside click only hides
                // it and a second one closes the window.
                if (rewardInviteGUI != null && rewardInviteGUI.isShowDes == true)
                {
                    rewardInviteGUI.isShowDes = false;
                    return;
                }
                GUIEvent(0);
                return;
            }
        }
        // Also runs when gdata is null; no child exists then, so the dispatch does nothing.
        ActionSonGUI(iSelectSonType);
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            // The group makes every rect used in MainWindow relative to the window origin gdata.x,
            // gdata.y.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            MainWindow(gdata.id);

            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Child panels, created in InitSonGUI and set back to null in FreeSonGUI; they are public, so
    /// other code can reach the live instances.
    /// </summary>
    public RewardOnLineGUI rewardOnLineGUI = null;
    public RewardDailySignGUI rewardDailySignGUI = null;
    public RewardInviteGUI rewardInviteGUI = null;                  //邀请好友界面
    public RewardSevenDayGUI rewardSevenDayGUI = null;               //七日豪礼
    public RewardCDKEYGUI rewardCDKEYGUI = null;                    //CD兑换
    public ResourceGUI resourceGUI = null;
    /// <summary>
    /// 奖励主界面GUI
    /// </summary>
    /// <param name="windowID"></param>
    private void MainWindow(int windowID)
    {
        // 背景
        GUI.DrawTexture(guiRes.rects[153], guiRes.images[153]);

        // 背景
        GUI.DrawTexture(guiRes.rects[49], guiRes.images[49]);

        // 标题
		MyGUI.Label(guiRes.rects[65], "奖励", CommonText.str30middleStyles[0]);

        // 关闭按钮
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);

        // 上方Button
        bool he = GUI.enabled;
        // The tab grid is interactive only when GUI was already enabled, this window has focus and
        // the input manager's state is true; GUI.enabled is restored right after so later drawing
        // is unaffected.
        if (gdata != null)
        {
            GUI.enabled = he ? gdata.isFocus && Control.inputManager.GetState() : he;
        }
        iSelectIndex = MyGUI.SelectionGrid(rectGrid, iSelectIndex, selectStrings, selectStrings.Length, CommonStyle.selectionGridDownStyle);
        GUI.enabled = he;
        // A new pick is found by comparing with the committed index; if GUIEvent rejects it
        // because of focus or input state, iShowIndex is unchanged and the check fires again next
        // frame.
        if (iSelectIndex != iShowIndex)
        {
            GUIEvent(1);
        }

        // Each enabled tab's counter bubble sits at rects[53], shifted right by the tab position
        // times the tab width; for example, tab 2 with width 100 sits 200 further right. The
        // code-exchange tab has no counter branch and gets no bubble.
        foreach (var _pair in dicSonGUIIndex)
        {
            float x = _pair.Value * guiRes.rects[39].width;
            Rect rectButton = new Rect(guiRes.rects[53].x + x, guiRes.rects[53].y, guiRes.rects[53].width, guiRes.rects[53].height);
            // A bubble is drawn only when the matching DailyLoginManager counter is above zero,
            // and the count is printed on it.
            if (_pair.Key == enumSonGUIType.T_rewardDailySign)
            {
                if (DailyLoginManager.isDailySignCanGetReward > 0)
                {
                    GUI.DrawTexture(rectButton, guiRes.images[53]);
                    MyGUI.Label(rectButton, DailyLoginManager.isDailySignCanGetReward.ToString(), CommonText.str18middleStyles[12]);
                }
            }
            else if (_pair.Key == enumSonGUIType.T_rewardOnline)
            {
                if (DailyLoginManager.isOnLineCanGetReward > 0)
                {
                    GUI.DrawTexture(rectButton, guiRes.images[53]);
                    MyGUI.Label(rectButton, DailyLoginManager.isOnLineCanGetReward.ToString(), CommonText.str18middleStyles[12]);
                }
            }
            else if (_pair.Key == enumSonGUIType.T_rewardSevenDay)
            {
                if (DailyLoginManager.isSevenDayCanGetReward > 0)
                {
                    GUI.DrawTexture(rectButton, guiRes.images[53]);
                    MyGUI.Label(rectButton, DailyLoginManager.isSevenDayCanGetReward.ToString(), CommonText.str18middleStyles[12]);
                }
            }
            else if (_pair.Key == enumSonGUIType.T_reaerdInvite)
            {
                if (DailyLoginManager.isInviteCanGetReward > 0)
                {
                    GUI.DrawTexture(rectButton, guiRes.images[53]);
                    MyGUI.Label(rectButton, DailyLoginManager.isInviteCanGetReward.ToString(), CommonText.str18middleStyles[12]);
                }
            }

        }

        for (int i = 0; i < selectStrings.Length; i++)
        {
        }

        // The selected child draws last, above the window background and the tabs.
        DrawSonGUI(iSelectSonType);
    }

    /// <summary>
    /// 当前单击
    /// </summary>
    ///<returns>返回-1表示没有控件被按下；否则返回控件的ID</returns>
    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
        if (gdata == null)
        {
            return;
        }
        if (showme == false)
        {
            return;
        }
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    public void GUIEvent(int eventType)
    {
        // The event type is recorded on the manager before the focus and input checks, so it is
        // set even when the event is then ignored.
        Control.guiManager.currentGUIEventType = eventType;

        if (gdata.isFocus == false)
        {
            return;
        }
        if (Control.inputManager.GetState() == false)
        {
            return;
        }

        if (eventType == 0)        //关闭按钮
        {
            // The daily sign child can veto closing through CanCloseThisUI; if that child is gone,
            // the window closes without asking.
            if (rewardDailySignGUI == null || rewardDailySignGUI.CanCloseThisUI() == true)
            {
                Control.guiManager.CloseGUI(GUIDef.GUI_RewardMainGUI);
            }
        }
        else if (eventType == 1)
        {
            Control.audioManager.PlaySound("yx_ui_tabqiehuan");
            // Commits the tab, then looks for the child type whose tab position equals it; if none
            // matches, iSelectSonType stays as it was.
            iShowIndex = iSelectIndex;

            foreach (var _pair in dicSonGUIIndex)
            {
                if (_pair.Value == iShowIndex)
                {
                    iSelectSonType = _pair.Key;
                    break;
                }
            }

            // For invite, a non-null but empty reward array only resets the invite child for
            // display; a null or non-empty array asks dailyLoginManager to load the invite rewards
            // again.
            if (iSelectSonType == enumSonGUIType.T_reaerdInvite)
            {
                if (DailyLoginManager.aInviteReward != null && DailyLoginManager.aInviteReward.Length <= 0)
                {
                    if (rewardInviteGUI != null)
                    {
                        rewardInviteGUI.InitToShow();
                    }
                    
                }
                else
                {
                    Control.dailyLoginManager.InitInviteReward(true, null);
                }
            }
            else if(iSelectSonType == enumSonGUIType.T_rewardResource)
            {
                // Entering the resource panel calls usrManager.INIT(true) before it is shown.
                Control.usrManager.INIT(true);
            }
            // Fly icons and strings are cleared on every tab switch, as they are in Free.
            Graphics.FreeFlyIconAndString();
        }
    }

    /// <summary>
    /// 指定此UI元素是否有效
    /// </summary>
    public void SetFoucs(bool ok)
    {
        // Needs gdata, so it can only be called between Init and Close; the same flag is copied to
        // every child.
        gdata.isFocus = ok;
        SetSonGUIFoucs(ok);
    }
}


/// <summary>
/// 描述:在线领奖励界面GUI
/// </summary>
public class RewardOnLineGUI : IGUI
{
    GUIResource guiRes;
    GuiData gdata = null;
    /// <summary>
    /// Parent window's GuiData; its x and y place the slider areas, and it is handed to each
    /// SliderControl.
    /// </summary>
    GuiData mainGUIdata = null;
    /// <summary>
    /// Tile state icons: texAlreadyGet is used for iFlag 0, texCannotGet for 2, and texCanGet,
    /// drawn shaking, for 1.
    /// </summary>
    Texture2D texCanGet = null;
    Texture2D texAlreadyGet = null;
    Texture2D texCannotGet = null;
    /// <summary>
    /// Filled by a tile click just before GUIEvent(1) or GUIEvent(3) opens the detail window with
    /// it; strSelectRewardsDes is set only by offline tiles.
    /// </summary>
    Reward[] aSelectRewards = null;
    string strSelectRewardsDes = null;

    Rect rectSelect = new Rect();

    /// <summary>
    /// The argument is the parent's GuiData, so the parent must create it before constructing this
    /// panel.
    /// </summary>
    public RewardOnLineGUI(GuiData main)
    {
        mainGUIdata = main;
    }

    /// <summary>
    /// 设置资料
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_RewardOnLineGUI;

        guiRes = new GUIResource("RewardOnLineGUI", true, 0, 0);

        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        texAlreadyGet = guiRes.images[32];
        texCanGet = guiRes.images[5];
        texCannotGet = guiRes.images[39];

        //在线
        if (DailyLoginManager.aOnLineRewards != null && DailyLoginManager.aOnLineRewards.Length > 0)
        {
            // Rect arrays are sized to the online reward count at Init, and the draw loops index
            // them with the current array length, so they assume the length has not changed since
            // Init. With no online rewards, the arrays and slider stay null and ShowOnlienReward
            // draws nothing.
            int iTmpCount = DailyLoginManager.aOnLineRewards.Length;
            rectOnlineBG = new Rect[iTmpCount];
            rectOnlineIcon = new Rect[iTmpCount];
            rectOnlineTime = new Rect[iTmpCount];
            for (int i = 0; i < iTmpCount; ++i)
            {
                // Converts the template rects from layout coordinates into coordinates inside the
                // slider area rects[18], then shifts tile i by i times the tile pitch
                // rects[33].width. Example: rects[18].x 40, pitch 120 and rects[16].x 50 give tile
                // 2 a background x of 50 + 240 - 40 = 250.
                float tempX = i * guiRes.rects[33].width - guiRes.rects[18].x;
                float tempY = -guiRes.rects[18].y;
                rectOnlineBG[i] = new Rect(guiRes.rects[16].x + tempX, guiRes.rects[16].y + tempY, guiRes.rects[16].width, guiRes.rects[16].height);
                rectOnlineIcon[i] = new Rect(guiRes.rects[5].x + tempX, guiRes.rects[5].y + tempY, guiRes.rects[5].width, guiRes.rects[5].height);
                rectOnlineTime[i] = new Rect(guiRes.rects[50].x + tempX, guiRes.rects[50].y + tempY, guiRes.rects[50].width, guiRes.rects[50].height);
            }

            // Scrollable content width is all tiles plus the margin between the slider area and
            // the first tile cell; for example, 6 tiles of pitch 120 and a margin of 10 give 730.
            fOnlineTotalWidth = iTmpCount * guiRes.rects[33].width + (guiRes.rects[33].x - guiRes.rects[18].x);
            // The slider area adds the parent window's origin to its local position, taking it out
            // of the parent's group coordinates.
            rectOnlineSlider = new Rect(
            mainGUIdata.x + guiRes.rects[18].x,
            mainGUIdata.y + guiRes.rects[18].y,
            guiRes.rects[18].width,
            guiRes.rects[18].height);
            sliderOnlineControl = new SliderControl(rectOnlineSlider, Control.inputManager, mainGUIdata);
        }

        //离线
        if (DailyLoginManager.aOffLineRewards != null && DailyLoginManager.aOffLineRewards.Length > 0)
        {
            // Offline tiles follow the same scheme, with slider area rects[20] and tile pitch
            // rects[12].width.
            int iTmpCount = DailyLoginManager.aOffLineRewards.Length;
            rectOfflineBG = new Rect[iTmpCount];
            rectOfflineIcon = new Rect[iTmpCount];
            rectOfflineTime = new Rect[iTmpCount];
            for (int i = 0; i < iTmpCount; ++i)
            {
                float tempX = i * guiRes.rects[12].width - guiRes.rects[20].x;
                float tempY = -guiRes.rects[20].y;
                rectOfflineBG[i] = new Rect(guiRes.rects[6].x + tempX, guiRes.rects[6].y + tempY, guiRes.rects[6].width, guiRes.rects[6].height);
                rectOfflineIcon[i] = new Rect(guiRes.rects[1].x + tempX, guiRes.rects[1].y + tempY, guiRes.rects[1].width, guiRes.rects[1].height);
                rectOfflineTime[i] = new Rect(guiRes.rects[27].x + tempX, guiRes.rects[27].y + tempY, guiRes.rects[27].width, guiRes.rects[27].height);
            }

            fOfflineTotalWidth = iTmpCount * guiRes.rects[12].width + (guiRes.rects[12].x - guiRes.rects[20].x);
            rectOfflineSlider = new Rect(
            mainGUIdata.x + guiRes.rects[20].x,
            mainGUIdata.y + guiRes.rects[20].y,
            guiRes.rects[20].width,
            guiRes.rects[20].height);
            sliderOfflineControl = new SliderControl(rectOfflineSlider, Control.inputManager, mainGUIdata);
        }
    }

    /// <summary>
    /// 释放
    /// </summary>
    private void Free()
    {
        // Drops the resource, its own GuiData and both sliders; the rect arrays and textures stay,
        // and Draw and Action stop through their gdata checks.
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        gdata = null;

        sliderOnlineControl = null;
        sliderOfflineControl = null;
    }

    /// <summary>
    /// 打开GUI
    /// </summary>
    public void Open()
    {
        // Requires Init; the parent's OpenSonGUI calls this for every child.
        gdata.isShow = true;
    }

    /// <summary>
    /// 关闭GUI
    /// </summary>
    public void Close()
    {
        Free();
    }

    /// <summary>
    /// 获取输入行为
    /// </summary>
    public void Action()
    {
        // Scroll input is read only while this panel is shown and focused; each slider turns input
        // into its strip's x offset, which ShowOnlienReward and ShowOfflineReward use as the inner
        // group position.
        if (gdata == null || gdata.isShow == false || gdata.isFocus == false)
        {
            return;
        }

        if (sliderOnlineControl != null)
        {
            fOnlineSliderX = sliderOnlineControl.SliderLeftRight(fOnlineTotalWidth, 0, false);
        }
        if (sliderOfflineControl != null)
        {
            fOfflineSliderX = sliderOfflineControl.SliderLeftRight(fOfflineTotalWidth, 0, false);
        }
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            ShowArea();
        }
    }

    /// <summary>
    /// 显示在线奖励及错过活动补偿区域
    /// </summary>
    private void ShowArea()
    {
        // Two stacked panels, each made of a bordered frame, a header texture, a title and a tile
        // strip; the online panel is drawn before the offline one.
        Graphics.DrawTextureWithPixBorder(guiRes.rects[14], guiRes.images[14],50);
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
        GUI.Label(guiRes.rects[98], "在线奖励", CommonText.str24middleStyles[10]);

        ShowOnlienReward();

        Graphics.DrawTextureWithPixBorder(guiRes.rects[19], guiRes.images[14], 50);
        GUI.DrawTexture(guiRes.rects[3], guiRes.images[4]);
        GUI.Label(guiRes.rects[29], "错过日常活动补偿", CommonText.str24middleStyles[10]);

        ShowOfflineReward();
    }

    /// <summary>
    /// 在线
    /// </summary>
    private void ShowOnlienReward()
    {
        // Nothing is drawn when there is no data, or when Init found no online rewards and built
        // no rects.
        if (DailyLoginManager.aOnLineRewards == null || rectOnlineBG == null)
        {
            return;
        }

        // The outer group clips to the slider area; the inner group is moved by fOnlineSliderX and
        // is as wide as the full strip, so tiles scroll inside the visible area.
        GUI.BeginGroup(guiRes.rects[18]);
        GUI.BeginGroup(new Rect(fOnlineSliderX, 0, fOnlineTotalWidth, guiRes.rects[18].height));
        bool bHaveRewardToGet = false;
        for (int i = 0; i < DailyLoginManager.aOnLineRewards.Length; ++i)
        {
            // A null entry leaves an empty slot, because later tiles keep their own index-based
            // positions.
            if (DailyLoginManager.aOnLineRewards[i] == null)
            {
                continue;
            }

            GUI.DrawTexture(rectOnlineBG[i], guiRes.images[16]);

            // iFlag 1 marks a claimable reward and enables the claim button below; any value other
            // than 0, 1 or 2 draws no icon.
            if (DailyLoginManager.aOnLineRewards[i].iFlag == 0)
            {
                GUI.DrawTexture(rectOnlineIcon[i], texAlreadyGet);
            }
            else if (DailyLoginManager.aOnLineRewards[i].iFlag == 2)
            {
                GUI.DrawTexture(rectOnlineIcon[i], texCannotGet);
            }
            else if (DailyLoginManager.aOnLineRewards[i].iFlag == 1)
            {
                Graphics.DrawShockTexture(rectOnlineIcon[i], texCanGet, 1.5f, 10f);
                bHaveRewardToGet = true;
            }
            // An invisible button covers the tile; a press counts as a pick only when the slider
            // reports IsClick, and then the tile's rewards open in a detail window.
            if (GUI.Button(rectOnlineBG[i], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                if (sliderOnlineControl.IsClick)
                {
                    aSelectRewards = DailyLoginManager.aOnLineRewards[i].aRewards;
                    GUIEvent(1);
                }
            }

            // The time label shows the live countdown when a timer event exists, else the stored
            // remaining time when it is above zero, else 00:00 in the second style unless the
            // reward was already taken (iFlag 0).
            if(DailyLoginManager.aOnLineRewards[i].leftTimeEvent != null)
            {
                GUI.Label(rectOnlineTime[i], Utils.TimeFormate(DailyLoginManager.aOnLineRewards[i].leftTimeEvent.GetSurplusTime()), CommonText.str20middleStyles[0]);
            }
            else if (DailyLoginManager.aOnLineRewards[i].iOnLineLeftTime > 0)
            {
                GUI.Label(rectOnlineTime[i], Utils.TimeFormate(DailyLoginManager.aOnLineRewards[i].iOnLineLeftTime), CommonText.str20middleStyles[0]);
            }
            else if(DailyLoginManager.aOnLineRewards[i].iOnLineLeftTime <= 0 && DailyLoginManager.aOnLineRewards[i].iFlag != 0)
            {
                GUI.Label(rectOnlineTime[i], "00:00", CommonText.str20middleStyles[1]);
            }
        }

        GUI.EndGroup();
        GUI.EndGroup();

        // The claim button reacts only when some drawn tile had iFlag 1; otherwise a gray button
        // is drawn and its result is ignored.
        if (bHaveRewardToGet)
        {
            if (MyGUI.Button(guiRes.rects[9], "领取", CommonStyle.buttonStyle))
            {
                GUIEvent(0);
            }
        }
        else
        {
            MyGUI.Button(guiRes.rects[9], "领取", CommonStyle.buttonGrayStyle);
        }

        // More than 4 online tiles shows the slider's flashing arrow as a scroll hint.
        if (sliderOnlineControl != null && DailyLoginManager.aOnLineRewards.Length > 4)
        {
            sliderOnlineControl.DrawFlashingArrow(true);
        }
    }

    /// <summary>
    /// 离线
    /// </summary>
    private void ShowOfflineReward()
    {
        // The offline strip mirrors the online one, but it keeps the activity name for the detail
        // title and uses events 3 and 2 for view and claim.
        if (DailyLoginManager.aOffLineRewards == null || rectOfflineBG == null)
        {
            return;
        }
        GUI.BeginGroup(guiRes.rects[20]);
        GUI.BeginGroup(new Rect(fOfflineSliderX, 0, fOfflineTotalWidth, guiRes.rects[20].height));
        bool bHaveRewardToGet = false;
        for (int i = 0; i < DailyLoginManager.aOffLineRewards.Length; ++i)
        {
            if (DailyLoginManager.aOffLineRewards[i] == null)
            {
                continue;
            }

            GUI.DrawTexture(rectOfflineBG[i], guiRes.images[16]);

            if (DailyLoginManager.aOffLineRewards[i].iFlag == 0)
            {
                GUI.DrawTexture(rectOfflineIcon[i], texAlreadyGet);
            }
            else if (DailyLoginManager.aOffLineRewards[i].iFlag == 2)
            {
                GUI.DrawTexture(rectOfflineIcon[i], texCannotGet);
            }
            else if (DailyLoginManager.aOffLineRewards[i].iFlag == 1)
            {
                Graphics.DrawShockTexture(rectOfflineIcon[i], texCanGet, 1.5f, 10f);
                bHaveRewardToGet = true;
            }
            if (GUI.Button(rectOfflineBG[i], string.Empty, CommonStyle.rectEmptyButtonStyle))
            {
                if (sliderOfflineControl.IsClick)
                {
                    aSelectRewards = DailyLoginManager.aOffLineRewards[i].aRewards;
                    strSelectRewardsDes = DailyLoginManager.aOffLineRewards[i].strActivityName;
                    GUIEvent(3);
                }
            }

            // Offline tiles have no stored remaining time, so the label is the timer countdown if
            // there is one, otherwise 00:00 unless the reward was already taken.
            if (DailyLoginManager.aOffLineRewards[i].leftTimeEvent != null)
            {
                GUI.Label(rectOfflineTime[i], Utils.TimeFormate(DailyLoginManager.aOffLineRewards[i].leftTimeEvent.GetSurplusTime()), CommonText.str20middleStyles[0]);
            }
            else if (DailyLoginManager.aOffLineRewards[i].iFlag != 0)
            {
                GUI.Label(rectOfflineTime[i], "00:00", CommonText.str20middleStyles[1]);
            }
        }

        GUI.EndGroup();
        GUI.EndGroup();

        if (bHaveRewardToGet)
        {
            if (MyGUI.Button(guiRes.rects[7], "领取", CommonStyle.buttonStyle))
            {
                GUIEvent(2);
            }
        }
        else
        {
            MyGUI.Button(guiRes.rects[7], "领取", CommonStyle.buttonGrayStyle);
        }

        // More than 5 offline tiles shows the two fixed arrow textures rects[24] and rects[25].
        if (sliderOfflineControl != null && DailyLoginManager.aOffLineRewards.Length > 5)
        {
            GUI.DrawTexture(guiRes.rects[24], guiRes.images[24]);
            GUI.DrawTexture(guiRes.rects[25], guiRes.images[25]);
        }
    }

    /// <summary>
    /// 当前单击
    /// </summary>
    ///<returns>返回-1表示没有控件被按下；否则返回控件的ID</returns>
    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
        if (gdata == null)
        {
            return;
        }
        if (showme == false)
        {
            return;
        }
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    public void GUIEvent(int eventType)
    {
        // As in the parent, the type is recorded before focus and input are checked; the click
        // sound plays only for events that pass both checks.
        Control.guiManager.currentGUIEventType = eventType;

        if (gdata.isFocus == false)
        {
            return;
        }
        if (Control.inputManager.GetState() == false)
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji");

        if (eventType == 0)        //点击领取奖励
        {
            // Claims the first online reward with iFlag 1 by its round number, so each click
            // claims one reward.
            if (DailyLoginManager.aOnLineRewards != null)
            {
                for (int i = 0; i < DailyLoginManager.aOnLineRewards.Length; ++i)
                {
                    if (DailyLoginManager.aOnLineRewards[i].iFlag == 1)
                    {
                        Control.dailyLoginManager.GetOnLineAward(true, DailyLoginManager.aOnLineRewards[i].iOnLineRound, null);
                        break;
                    }
                }
            }
        }
        else if (eventType == 1)  //查看在线已达成奖励详情
        {
            // Opens the detail view for the tile picked in ShowOnlienReward, under a fixed title.
            Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(aSelectRewards, "在线奖励"));
        }
        else if (eventType == 2)   //领取离线活动补偿
        {
            // Claims the first claimable offline compensation by its activity id, one per click.
            if (DailyLoginManager.aOffLineRewards != null)
            {
                for (int i = 0; i < DailyLoginManager.aOffLineRewards.Length; ++i)
                {
                    if (DailyLoginManager.aOffLineRewards[i].iFlag == 1)
                    {
                        Control.dailyLoginManager.GetOffLineReward(true, DailyLoginManager.aOffLineRewards[i].iActivityId, null);
                        break;
                    }
                }
            }
        }
        else if (eventType == 3)   //查看离线补偿的详细奖励
        {
            // The detail window's title is the picked activity's name.
            Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(aSelectRewards, strSelectRewardsDes));
        }
    }

    /// <summary>
    /// 指定此UI元素是否有效
    /// </summary>
    public void SetFoucs(bool ok)
    {
        // Needs gdata, so only between Init and Close; focus is also passed to both slider
        // controls when they exist.
        gdata.isFocus = ok;
        if (sliderOnlineControl != null)
        {
            sliderOnlineControl.SetFoucs(ok);
        }
        if (sliderOfflineControl != null)
        {
            sliderOfflineControl.SetFoucs(ok);
        }
    }

    public bool IsHaveRewardToGet()
    {
        return false;
    }


    #region ===================变量===================
    //在线
    Rect[] rectOnlineBG = null;
    Rect[] rectOnlineIcon = null;
    Rect[] rectOnlineTime = null;
    SliderControl sliderOnlineControl = null;          //滑条控制
    Rect rectOnlineSlider;							    //拖动条区域
    float fOnlineSliderX;								//拖动条需要滚动到的位置
    /// <summary>
    /// Full strip width computed in Init; it is passed to the slider on each Action and used as the
    /// width of the inner draw group.
    /// </summary>
    float fOnlineTotalWidth = 0f;
    //离线
    Rect[] rectOfflineBG = null;
    Rect[] rectOfflineIcon = null;
    Rect[] rectOfflineTime = null;
    SliderControl sliderOfflineControl = null;          //滑条控制
    Rect rectOfflineSlider;							    //拖动条区域
    float fOfflineSliderX;								//拖动条需要滚动到的位置
    /// <summary>
    /// Offline counterpart; it stays 0 if there were no offline rewards at Init.
    /// </summary>
    float fOfflineTotalWidth = 0f;
    #endregion
}

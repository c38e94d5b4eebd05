/*
 * Helper main window with four tabs, each hosting a child panel. Init centres the window, loads
 * schedule data if needed, and creates the four children. Open, Close and SetFoucs reach every
 * child, while Action and Draw reach only the child at iStoreSelectTitle. The tab grid writes
 * iSelectTitle, and a change is committed to iStoreSelectTitle through GUIEvent(1) only when the
 * window has focus and input is enabled.
 */
using UnityEngine;
using ComponentEngine;

/// <summary>
/// 玩法中心GUI
/// </summary>
public class HelperMainGUI : IGUI
{
    private GUIResource guiRes;

    private GuiData gdata;

    /// <summary>
    /// Order matches the indices in ActionSonGUI and DrawSonGUI: 0 announcements, 1 growth, 2
    /// schedule, 3 weekly.
    /// </summary>
    private string[] strTitles = { "公告", "成长", "日程", "周历" };
    /// <summary>
    /// Value from the selection grid this frame; iStoreSelectTitle is the tab actually acted on and
    /// drawn.
    /// </summary>
    private int iSelectTitle;
    private int iStoreSelectTitle;

    public HelperGrowGUI helperGrowGUI;
    public HelperPostGUI helperPostGUI;
    public HelperScheduleGUI helperScheduleGUI;
    public HelperWeekGUI helperWeekGUI;

    bool isDoOnece;

    public HelperMainGUI(int iOpenSonGUI = 0)
    {
        // An index outside 0–3 matches no case in ActionSonGUI or DrawSonGUI, so no child acts or
        // draws.
        iSelectTitle = iOpenSonGUI;
        iStoreSelectTitle = iOpenSonGUI;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    #region SonGUI

    /// <summary>
    /// 打开子界面
    /// </summary>
    private void OpenSonGUI()
    {
        if (helperGrowGUI != null)
        {
            helperGrowGUI.Open();
        }

        if (helperPostGUI != null)
        {
            helperPostGUI.Open();
        }
        if (helperScheduleGUI != null)
        {
            helperScheduleGUI.Open();
        }
        if (helperWeekGUI != null)
        {
            helperWeekGUI.Open();
        }
    }
    /// <summary>
    /// 初始化子界面
    /// </summary>
    private void InitSonGUI()
    {
        // Schedule data is loaded only when missing or empty, before the schedule child is built.
        if (Control.scheduleHelperManager.schedulePs == null ||
            Control.scheduleHelperManager.schedulePs.Count == 0)
        {
            Control.scheduleHelperManager.Init();
        }
        // Each child's Init reads this window's gdata and SonGUIRect, so this must run after
        // guiRes and gdata are set.
        helperGrowGUI = new HelperGrowGUI(this);
        helperGrowGUI.Init();

        helperPostGUI = new HelperPostGUI(this);
        helperPostGUI.Init();

        helperScheduleGUI = new HelperScheduleGUI(this);
        helperScheduleGUI.Init();

        helperWeekGUI = new HelperWeekGUI(this);
        helperWeekGUI.Init();
    }
    /// <summary>
    /// 释放子界面
    /// </summary>
    private void FreeSonGUI()
    {
        if (helperGrowGUI != null)
        {
            helperGrowGUI.Close();
            helperGrowGUI = null;
        }
        if (helperPostGUI != null)
        {
            helperPostGUI.Close();
            helperPostGUI = null;
        }
        if (helperScheduleGUI != null)
        {
            helperScheduleGUI.Close();
            helperScheduleGUI = null;
        }
        if (helperWeekGUI != null)
        {
            helperWeekGUI.Close();
            helperWeekGUI = null;
        }
    }

    /// <summary>
    /// 子界面Action()
    /// </summary>
    /// <param name="index"></param>
    private void ActionSonGUI(int index)
    {
        switch (index)
        {
            case 1:
                if (helperGrowGUI != null)
                {
                    helperGrowGUI.Action();
                }
                break;
            case 0:
                if (helperPostGUI != null)
                {
                    helperPostGUI.Action();
                }
                break;
            case 2:
                if (helperScheduleGUI != null)
                {
                    helperScheduleGUI.Action();
                }
                break;
            case 3:
                if (helperWeekGUI != null)
                {
                    helperWeekGUI.Action();
                }
                break;
        }
    }
    /// <summary>
    /// 子界面Draw()
    /// </summary>
    /// <param name="index"></param>
    private void DrawSonGUI(int index)
    {
        switch (index)
        {
            case 1:
                if (helperGrowGUI != null)
                {
                    helperGrowGUI.Draw();
                }
                break;
            case 0:
                if (helperPostGUI != null)
                {
                    helperPostGUI.Draw();
                }
                break;
            case 2:
                if (helperScheduleGUI != null)
                {
                    helperScheduleGUI.Draw();
                }
                break;
            case 3:
                if (helperWeekGUI != null)
                {
                    helperWeekGUI.Draw();
                }
                break;
        }
    }

    /// <summary>
    /// 子界面Foucs
    /// </summary>
    /// <param name="ok"></param>
    private void SetSonGUIFoucs(bool ok)
    {
        if (helperGrowGUI != null)
        {
            helperGrowGUI.SetFoucs(ok);
        }
        if (helperPostGUI != null)
        {
            helperPostGUI.SetFoucs(ok);
        }
        if (helperScheduleGUI != null)
        {
            helperScheduleGUI.SetFoucs(ok);
        }
        if (helperWeekGUI != null)
        {
            helperWeekGUI.SetFoucs(ok);
        }
    }
    /// <summary>
    /// Children draw inside a group at this rectangle and add it to the window origin for their
    /// screen coordinates.
    /// </summary>
    public Rect SonGUIRect
    {
        get
        {
            return guiRes.rects[3];
        }
    }
    #endregion


    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_HelperMainGUI;
        gdata.isShowBlack = true;
        guiRes = new GUIResource("HelperMainGUI", true, -1, -1);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // Centres the window, e.g. 1280 − 800 over 2 gives x = 240.
        gdata.x = (Screen.width - gdata.width) / 2;
        gdata.y = (Screen.height - gdata.height) / 2;

        InitSonGUI();

        Debuger.Log("打开小助手主界面");

    }


    void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        gdata = null;

        // Children are closed after this window's own resources are released.
        FreeSonGUI();
    }

    public void Open()
    {
        gdata.isShow = true;
        OpenSonGUI();
    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            // The active child handles input before the outside-click check below.
            ActionSonGUI(iStoreSelectTitle);
            if (Control.inputManager.GetMouseButtonDown(0))
            {
                if (!new Rect(gdata.x, gdata.y, gdata.width, gdata.height).Contains(Control.inputManager.ScaledScreenMousePosition))
                {
                    // A left click outside the window closes it, if GUIEvent's focus and input
                    // checks pass.
                    GUIEvent(0);
                }
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {

            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));

            Window(gdata.id);

            GUI.EndGroup();
        }
    }

    void Window(int id)
    {
        GUI.DrawTexture(guiRes.rects[19], guiRes.images[19]);
        GUI.DrawTexture(guiRes.rects[37], guiRes.images[37]);
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
        MyGUI.Label(guiRes.rects[65], "小助手", CommonText.str30middleStyles[0], 1);

        // GUI.enabled is saved and restored so disabling the tab grid affects nothing drawn after
        // it.
        bool enabled = GUI.enabled;
        if (gdata != null) GUI.enabled = enabled && gdata.isFocus && Control.inputManager.GetState();
        iSelectTitle = MyGUI.SelectionGrid(guiRes.rects[49], iSelectTitle, strTitles, 4, CommonStyle.selectionGridDownStyle);
        GUI.enabled = enabled;
        // If GUIEvent rejects the change, the two indices stay different and the commit is retried
        // next frame.
        if (iSelectTitle != iStoreSelectTitle)
        {
            GUIEvent(1);
        }

        // The child group makes children's rectangles relative to SonGUIRect.
        GUI.BeginGroup(guiRes.rects[3]);
        DrawSonGUI(iStoreSelectTitle);
        GUI.EndGroup();
    }

    public void GUIEvent(int eventType)
    {
        // The event type is recorded even when it is ignored.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        if (eventType != 0)
        {
            //音效
            Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
        }
        // 0 closes the window; 1 commits the tab chosen in the grid.
        if (eventType == 0)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_HelperMainGUI);
            return;
        }
        else if (eventType == 1)
        {
            iStoreSelectTitle = iSelectTitle;
            return;
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        // Every child gets the focus flag, not just the visible one.
        SetSonGUIFoucs(ok);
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

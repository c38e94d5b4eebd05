/*
 * Draws a vertically scrollable two-level menu inside a parent GUI: each first-level button can
 * expand to show its second-level buttons beneath it, and clicks are reported to an
 * ITwoLevelBtnEvent callback. The constructor runs Init; the parent then calls Action each frame
 * to read the scroll offset from the SliderControl, calls Draw to lay out the rows at that offset,
 * and calls Free when done. A press in MainWindow stages the target ids, GUIEvent commits the
 * selection and fires the callback, and CalculateHeight recomputes the content height that bounds
 * scrolling.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 菜单系统分级菜单栏
/// </summary>
public class DrawTwoLevelBtnList
{
    private GuiData gdata;                          //数据
    private IGUI mainGUI;                           //父GUI
    private Rect rectWindow;                        //大标题
    private Rect rectBtn;                           //按钮设置
    private ITwoLevelBtnEvent btnListEvent;         //回调事件
    private List<TwoLevelBtn> listBtn;              //按钮列表


    private GUIStyle firstBtnStyle;                 //一级按钮样式
    private bool isNeedFreeFirstBtn;                //释放一级按钮
    private GUIStyle secondBtnStyle;                //二级按钮样式
    private bool isNeedFreeSecondBtn;               //释放二级按钮
    private Texture2D texOpen;                      //图片打开
    private Texture2D texClose;                     //图片关闭
    /// <summary>
    /// Created only when the parent GUI and its data exist at Init; its SliderUpDown result becomes
    /// the scroll offset, and button presses count only while its IsClick is true.
    /// </summary>
    private SliderControl sliderControl;            //滑块

    private float fSliderY;                         //滑块的Y坐标
    /// <summary>
    /// Content height, not the visible height: one row per first-level button plus one row per
    /// child of the expanded button, passed to the slider as the scroll range.
    /// </summary>
    private float fTotalHeight;                     //窗口总高度

    private int iCurSelectFirstBtnID = -1;          //当前选择的一级
    /// <summary>
    /// Staged ids written by MainWindow when a button is pressed, then compared and committed in
    /// GUIEvent.
    /// </summary>
    private int iWantoSelectFirstBtnID = -1;        //今后要选择的一级
    private int iCurSelectSecondBtnID = -1;         //当前选择的二级
    private int iWantoSelectSecondBtnID = -1;       //今后要选择的二级

    /// <summary>
    /// Key of the first child of the last pressed first-level button, or -1 when it has none; used
    /// as the auto-selected child and by CalculateHeight.
    /// </summary>
    private int iSecondBtnFirstID = -1;             //二级菜单第一个ID
    private bool isAutoRunSonBtnEvent = true;       //点击第一层菜单时自动运行第二层的事件[bug:某些地方不用点击二级菜单就要运行，某些地方点击必须运行]

    public DrawTwoLevelBtnList(IGUI mainGUI, Rect rectWindow, Rect rectBtn, ITwoLevelBtnEvent btnListEvent, List<TwoLevelBtn> listBtn, GUIStyle firstBtnStyle = null, GUIStyle secondBtnStyle = null, bool isAutoRunSonBtnEvent = true)
    {
        this.mainGUI = mainGUI;
        this.rectWindow = rectWindow;
        this.rectBtn = rectBtn;
        this.btnListEvent = btnListEvent;
        this.listBtn = listBtn;
        this.isAutoRunSonBtnEvent = isAutoRunSonBtnEvent;
        // Styles passed in are kept as given; a null leaves the field null so Init builds the
        // default style.
        if (firstBtnStyle != null)
        {
            this.firstBtnStyle = firstBtnStyle;
        }
        if (secondBtnStyle != null)
        {
            this.secondBtnStyle = secondBtnStyle;
        }
        Init();
    }

    //初始化
    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = true;
        // The free flags mark styles built here, so Free unloads only the backgrounds this class
        // loaded and leaves caller-supplied styles alone.
        if (firstBtnStyle == null)
        {
            isNeedFreeFirstBtn = true;
            firstBtnStyle = new GUIStyle();
            firstBtnStyle.normal.textColor = CommonText.textColors[0];
            firstBtnStyle.normal.background = (Texture2D)Resources.Load("UI/ui_anniu27_up", typeof(Texture2D));
            firstBtnStyle.active.textColor = CommonText.textColors[12];
            firstBtnStyle.active.background = (Texture2D)Resources.Load("UI/ui_anniu27_down", typeof(Texture2D));
            firstBtnStyle.alignment = TextAnchor.MiddleCenter;
            firstBtnStyle.font = CommonFont.commonFont;
            firstBtnStyle.fontSize = CommonFont.Size24;
        }
        if (secondBtnStyle == null)
        {
            isNeedFreeSecondBtn = true;
            secondBtnStyle = new GUIStyle();
            secondBtnStyle.normal.textColor = CommonText.textColors[0];
            secondBtnStyle.normal.background = (Texture2D)Resources.Load("UI/ui_anniu28_up", typeof(Texture2D));
            secondBtnStyle.active.textColor = CommonText.textColors[12];
            secondBtnStyle.active.background = (Texture2D)Resources.Load("UI/ui_anniu28_down", typeof(Texture2D));
            secondBtnStyle.alignment = TextAnchor.MiddleCenter;
            secondBtnStyle.font = CommonFont.commonFont;
            secondBtnStyle.fontSize = CommonFont.Size20;
        }
        texOpen = (Texture2D)Resources.Load("UI/ui_zhankai2", typeof(Texture2D));
        texClose = (Texture2D)Resources.Load("UI/ui_zhankai2_sho", typeof(Texture2D));
        if (mainGUI != null && mainGUI.GetGUIData() != null)
        {
            // rectWindow is relative to the parent window, so the parent's x and y are added to
            // give the slider its screen-space area.
            Rect rectSlider = new Rect(mainGUI.GetGUIData().x + rectWindow.x, mainGUI.GetGUIData().y + rectWindow.y, rectWindow.width, rectWindow.height);
            sliderControl = new SliderControl(rectSlider,Control.inputManager,mainGUI.GetGUIData());
        }
        // Starts fully collapsed: the height covers the first-level rows only and both current
        // selections are -1.
        CalculateHeight(-1);
    }

    //释放
    public void Free()
    {
        gdata = null;
        if (isNeedFreeFirstBtn && firstBtnStyle != null)
        {
            Resources.UnloadAsset(firstBtnStyle.normal.background);
            Resources.UnloadAsset(firstBtnStyle.active.background);
            firstBtnStyle = null;
        }
        if (isNeedFreeSecondBtn && secondBtnStyle != null)
        {
            Resources.UnloadAsset(secondBtnStyle.normal.background);
            Resources.UnloadAsset(secondBtnStyle.active.background);
            secondBtnStyle = null;
        }
        Resources.UnloadAsset(texOpen);
        Resources.UnloadAsset(texClose);
        sliderControl = null;
    }

    //逻辑
    public void Action()
    {
        // Scrolling follows the parent's focus; an unfocused parent keeps the last offset.
        if (mainGUI == null || mainGUI.GetGUIData() == null || !mainGUI.GetGUIData().isFocus)
        {
            return;
        }
        if (sliderControl != null)
        {
            fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0f, false);
        }
    }
    //画图
    public void Draw()
    {
        if (mainGUI != null && mainGUI.GetGUIData() != null)
        {
            GUI.BeginGroup(rectWindow);
            MainWindow();
            GUI.EndGroup();
        }
    }
    //画主窗口
    private void MainWindow()
    {
        if (listBtn == null || listBtn.Count <= 0)
        {
            return;
        }
        // The outer group clips to the window size; the inner group is shifted by fSliderY and
        // sized to the full content height, so changing the offset moves every row together.
        GUI.BeginGroup(new Rect(0f, 0f, rectWindow.width, rectWindow.height));
        GUI.BeginGroup(new Rect(0f, fSliderY, rectWindow.width, fTotalHeight));
        // rectBtn is given in the same space as rectWindow, so the window origin is subtracted;
        // for example rectWindow.x 100 and rectBtn.x 110 put the buttons 10 pixels into the group.
        float offX = -rectWindow.x;
        float offY = -rectWindow.y;
        for (int i = 0; i < listBtn.Count; i++)
        {
            // offY is also advanced for each child row drawn under an expanded button, so the next
            // first-level button lands below those rows.
            if (i != 0)
            {
                offY += rectBtn.height;
            }
            if (MyGUI.Button(new Rect(rectBtn.x + offX, rectBtn.y + offY, rectBtn.width, rectBtn.height), listBtn[i].strFirstLevelName, firstBtnStyle))
            {
                if (sliderControl.IsClick)
                {
                    iWantoSelectFirstBtnID = listBtn[i].iFirstLevelID;
                    iSecondBtnFirstID = -1;
                    if (listBtn[i].dicSecondLevelBtn != null)
                    {
                        // Only the first key in enumeration order is wanted; the loop breaks right
                        // after taking it.
                        foreach (KeyValuePair<int, string> pair in listBtn[i].dicSecondLevelBtn)
                        {
                            if (iSecondBtnFirstID == -1)
                            {
                                iSecondBtnFirstID = pair.Key;
                                break;
                            }
                        }
                    }
                    GUIEvent(1);
                }
            }
            // Expand indicator is a square half the button height, vertically centred and inset 5
            // scaled pixels from the right edge; for example a 200 by 60 button gives a 30 by 30
            // icon at x + 170 - 5*scaleX, y + 15.
            Rect tempRect = new Rect(rectBtn.x + offX + rectBtn.width - rectBtn.height / 2f - 5f * Utils.scaleX, rectBtn.y + offY + rectBtn.height / 4f, rectBtn.height / 2f, rectBtn.height / 2f);
            if (iCurSelectFirstBtnID == listBtn[i].iFirstLevelID)
            {
                GUI.DrawTexture(tempRect, texOpen);
            }
            else
            {
                GUI.DrawTexture(tempRect, texClose);
            }
            // Children are drawn only under the expanded button, one row each, in the same
            // enumeration order used to pick iSecondBtnFirstID.
            if (iCurSelectFirstBtnID == listBtn[i].iFirstLevelID && listBtn[i].dicSecondLevelBtn != null)
            {
                foreach (KeyValuePair<int, string> pair in listBtn[i].dicSecondLevelBtn)
                {
                    offY += rectBtn.height;
                    Rect rectTemp = new Rect(rectBtn.x + offX, rectBtn.y + offY, rectBtn.width, rectBtn.height);
                    if (MyGUI.Button(rectTemp, pair.Value, secondBtnStyle))
                    {
                        if (sliderControl.IsClick)
                        {
                            iWantoSelectSecondBtnID = pair.Key;
                            GUIEvent(2);
                        }
                    }
                    // The current second-level choice gets a selection frame drawn over its
                    // button.
                    if (iCurSelectSecondBtnID == pair.Key)
                    {
                        Graphics.DrawTextureWithPixBorder(rectTemp, CommonTexture2.SelectFrameWidth, 15);
                    }
                }
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
    }
    //设置事件
    private void GUIEvent(int eventType)
    {
        if (mainGUI == null || mainGUI.GetGUIData() == null)
        {
            return;
        }
        // Clicks are ignored unless the parent has focus and the input manager's state is true.
        if (!mainGUI.GetGUIData().isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        if (eventType == 1)
        {
            // Pressing the already expanded button collapses it and clears both selections.
            if (iCurSelectFirstBtnID == iWantoSelectFirstBtnID)
            {
                Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
                iCurSelectFirstBtnID = -1;
                iCurSelectSecondBtnID = -1;
            }
            else
            {
                Control.audioManager.PlaySound("yx_ui_xlckzhankai", 0, 0);
                // With auto-run on, expanding also selects the first child and reports that child;
                // a button without children (first child id -1) is reported as a first-level click
                // instead.
                if (isAutoRunSonBtnEvent)
                {
                    iCurSelectFirstBtnID = iWantoSelectFirstBtnID;
                    iCurSelectSecondBtnID = iSecondBtnFirstID;
                    iWantoSelectSecondBtnID = iSecondBtnFirstID;
                    if (iCurSelectSecondBtnID != -1)
                    {
                        btnListEvent.ClickSecondLevelBtn(iCurSelectFirstBtnID, iCurSelectSecondBtnID);
                    }
                    else
                    {
                        btnListEvent.ClickFirstLevelBtn(iCurSelectFirstBtnID);
                    }
                }
                else
                {
                    iCurSelectFirstBtnID = iWantoSelectFirstBtnID;
                    iCurSelectSecondBtnID = -1;
                    iWantoSelectSecondBtnID = -1;
                    btnListEvent.ClickFirstLevelBtn(iCurSelectFirstBtnID);
                }
            }
            // Recomputes the scroll height for the new state; after a collapse the id is -1, which
            // gives the collapsed height and resets both selections.
            CalculateHeight(iCurSelectFirstBtnID);
        }
        else if (eventType == 2)
        {
            Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
            // Second-level clicks keep the expanded first-level id and report both ids together.
            iCurSelectSecondBtnID = iWantoSelectSecondBtnID;
            btnListEvent.ClickSecondLevelBtn(iCurSelectFirstBtnID, iCurSelectSecondBtnID);
        }
    }
    //计算窗口总高度
    private void CalculateHeight(int iExpandId)
    {
        // A null or empty list leaves the height and selections unchanged.
        if (listBtn == null || listBtn.Count <= 0)
        {
            return;
        }
        if (iExpandId == -1)
        {
            fTotalHeight = listBtn.Count * rectBtn.height;
            iCurSelectFirstBtnID = -1;
            iCurSelectSecondBtnID = -1;
        }
        else
        {
            // Besides the height, this also sets the current first-level selection to this id and
            // the current second-level selection to iSecondBtnFirstID.
            iCurSelectFirstBtnID = iExpandId;
            iCurSelectSecondBtnID = iSecondBtnFirstID;
            fTotalHeight = listBtn.Count * rectBtn.height;
            for (int i = 0; i < listBtn.Count; i++)
            {
                if (listBtn[i].iFirstLevelID != iExpandId)
                {
                    continue;
                }
                if (listBtn[i].dicSecondLevelBtn == null || listBtn[i].dicSecondLevelBtn.Count <= 0)
                {
                    break;
                }
                // Example: 3 first-level rows and 4 children under the expanded one, at a row
                // height of 60, give 3*60 + 4*60 = 420.
                fTotalHeight += listBtn[i].dicSecondLevelBtn.Count * rectBtn.height;
                break;
            }
        }
    }
    /// <summary>
    /// Only the slider holds focus here; click handling reads focus from the parent's GuiData
    /// instead.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        if(sliderControl!=null)
        {
            sliderControl.SetFoucs(ok);
        }
    }
}

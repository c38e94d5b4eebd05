/*
 * Shows a centred, vertically scrolling grid of rewards, four per row, under a title, and opens a
 * preview of any reward clicked. The rewards and title are fixed at construction; Init centres the
 * window on the screen, sizes the scroll content from the reward count and loads the icons, and
 * Close frees the layout and icons. Each frame Action updates the scroll offset or closes on an
 * outside click, and Draw lays the grid inside a group shifted by that offset.
 */
using UnityEngine;
using System;

public class ViewMultipleRewardGUI : IGUI
{
    //gui资源
    private GUIResource guiRes;

    //gui数据
    private GuiData gdata;

    //关闭界面的矩形框
    private Rect rectCloseWindow;

    //滑动条控制
    private SliderControl sliderControl;
    //滑块位置
    private float fSliderY;
    //滑块高度
    private float fTotalHeight;

    //要显示的奖励列表
    private Reward[] showReward;
    //选中查看的奖励
    private Reward selectReward;

    //显示标题
    private string strTheTitle;

    //创建界面时需要显示的奖励列表
    public ViewMultipleRewardGUI(Reward[] reward,string strTitle = null)
    {
        // The array is kept as given; when it is null Draw shows only the frame and title.
        showReward = reward;
        if (strTitle != null)
        {
            strTheTitle = strTitle;
        }
        else
        {
            // Without a title a default reward-list heading is used.
            strTheTitle = "奖励列表";
        }
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        //********设置gui属性********//
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_ViewMultipleRewardGUI;

        guiRes = new GUIResource("ViewMultipleRewardGUI", true, 0, 0);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        //x，y改为动态计算
        gdata.x = (Screen.width - gdata.width) / 2f;
        gdata.y = (Screen.height - gdata.height) / 2f;
        
        //关闭窗口的点击区域
        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
        
        Rect sliderRect = new Rect(gdata.x + guiRes.rects[12].x, gdata.y + guiRes.rects[12].y, guiRes.rects[12].width, guiRes.rects[12].height);
        // The slider's area is rect 12 moved into screen space by the window origin.
        sliderControl = new SliderControl(sliderRect, Control.inputManager, null);

        if (showReward != null && showReward.Length > 0)
        {
            int iRow = 0;
            // Rows are rounded up for four columns, so 9 rewards give 3 rows, and the height is
            // rows times the cell height of rect 11.
            iRow = (int)Mathf.Ceil(showReward.Length / 4f);

            fTotalHeight = iRow * guiRes.rects[11].height;

        }

        InitIcons();
    }

    private void InitIcons()
    {
        if (showReward == null || showReward.Length <= 0)
        {
            return;
        }
       
        for (int i = 0; i < showReward.Length; i++)
        {
            if (showReward[i] == null)
            {
                continue;
            }
            // Null entries get no icon and are skipped again when freeing.
            showReward[i].texIcon = Resource.GetIcon(showReward[i].strIcon, 1, 1);
        }
    }

    private void FreeIcons()
    {
        if (showReward == null || showReward.Length <= 0)
        {
            return;
        }

        for (int i = 0; i < showReward.Length; i++)
        {
            if (showReward[i] == null)
            {
                continue;
            }
            Resource.FreeIcon(showReward[i].strIcon);
        }
    }

    public void Open()
    {
        gdata.isShow = true;

        Control.audioManager.PlaySound("yx_ui_chuangkou3", 0, 0);
    }

    public void Close()
    {
        // Close does the releasing itself; after it gdata is null, so Action and Draw return
        // early.
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        sliderControl = null;

        FreeIcons();
    }

    public void Action()
    {
        if (gdata == null || gdata.isShow == false || gdata.isFocus == false)
            return;

        //判断是否关闭界面
        //获取鼠标位置
        Vector2 currentMousePoint = Control.inputManager.ScaledScreenMousePosition;

        // A left click outside the window closes it and skips the scroll update for that frame.
        if (Control.inputManager.GetMouseButtonDown(0) && rectCloseWindow.Contains(currentMousePoint) == false)
        {
            //关闭窗口
            GUIEvent((int)ViewMultipleRewardGUIEvent.Close);
            return;
        }

        if (sliderControl != null)
        {
            fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0);
        }

    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow == true)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }

    //********主窗口During函数**********//
    private void Window(int windowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 80);
        GUI.DrawTexture(guiRes.rects[156], guiRes.images[156]);

        MyGUI.Label(guiRes.rects[4], strTheTitle, CommonText.str24middleStyles[0], 1);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[22], guiRes.images[22], 30);
        if (showReward == null)
        {
            return;
        }
        GUI.BeginGroup(guiRes.rects[12]);
        GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[12].width, fTotalHeight));
        for (int i = 0; i < showReward.Length; i++)
        {
            float fIconX = 0;
            float fIconY = 0;

            // Cell i goes to column i % 4 and row i / 4, so i = 6 is column 2, row 1; subtracting
            // rect 12's position moves the window-space rect 6 into the group's space.
            fIconX = (i % 4) * guiRes.rects[11].width - guiRes.rects[12].x;
            fIconY = ((i - i % 4) / 4) * guiRes.rects[11].height - guiRes.rects[12].y;
            
            // Null entries are skipped after their cell is computed, so they leave an empty gap in
            // the grid.
            if (showReward[i] == null)
            {
                continue;
            }
            Graphics.DrawRewardInfo(new Rect(guiRes.rects[6].x + fIconX, guiRes.rects[6].y + fIconY,
            guiRes.rects[6].width, guiRes.rects[6].height),
            showReward[i]);
            // The press opens a preview only when sliderControl.IsClick is also true.
            if (GUI.Button(new Rect(guiRes.rects[6].x + fIconX, guiRes.rects[6].y + fIconY,
            guiRes.rects[6].width, guiRes.rects[6].height),
            string.Empty, CommonStyle.rectEmptyButtonStyle) && sliderControl.IsClick)
            {
                selectReward = showReward[i];
                GUIEvent((int)ViewMultipleRewardGUIEvent.View);
            }

        }
        GUI.EndGroup();
        GUI.EndGroup();
    }


    public void GUIEvent(int eventType)
    {
        // The event type is stored before the focus and input checks; only View plays the click
        // sound, and closing is silent.
        Control.guiManager.currentGUIEventType = eventType;
        if (gdata.isFocus == false || Control.inputManager.GetState() == false)
            return;

        if (eventType == (int)ViewMultipleRewardGUIEvent.Close)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_ViewMultipleRewardGUI);
        }
        else if (eventType == (int)ViewMultipleRewardGUIEvent.View)
        {
            Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
            Control.packageManager.ViewReward(selectReward);
        }

    }

    /// <summary>
    /// Keeps the slider's focus in step with the window's.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
        }
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    //画游戏同步提示框
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    //返回GUIDATA
    public GuiData GetGUIData()
    {
        return gdata;
    }

}

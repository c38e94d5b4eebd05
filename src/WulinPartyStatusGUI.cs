/*
 * Shows a centred, scrollable list of status lines taken from the static toastTexts array. Init
 * centres the window, builds the slider in screen coordinates and sizes the list from toastTexts,
 * so the array must be filled before Init. Action closes the window on a click outside its bounds
 * and updates the scroll offset, which Window uses to shift the inner group of rows.
 */
using UnityEngine;
using System;

/// <summary>
/// 武林酒会现况
/// </summary>
public class WulinPartyStatusGUI : IGUI
{
    private GUIResource guiRes;
    private GuiData gdata;
    //滑动框面板
    private SliderControl sliderControl1;
    //滑动框数据
    private float sliderY1;
    private float sideHeight1;

    /// <summary>
    /// 酒会现况文本
    /// </summary>
    public static string[] toastTexts;
    public WulinPartyStatusGUI()
    {

    }



    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_WulinPartyStatusGUI;

        guiRes = new GUIResource("WulinPartyStatusGUI", true, -1, -1);

        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        //居中显示
        gdata.x = (Screen.width - gdata.width) / 2;
        gdata.y = (Screen.height - gdata.height) / 2;

        // rects[3] is offset by the window position so the slider's input area matches the drawn
        // list. No parent window data is passed.
        sliderControl1 = new SliderControl(
            new Rect(guiRes.rects[3].x + gdata.x, guiRes.rects[3].y + gdata.y,
            guiRes.rects[3].width, guiRes.rects[3].height),
            Control.inputManager, null);

        if (toastTexts != null)
        {
            // Example: 8 lines with a rects[4] row height of 40 give a scroll range of 320.
            sideHeight1 = toastTexts.Length * guiRes.rects[4].height;
        }

        Debuger.Log("打开武林酒会现况界面");
    }

    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
    }

    public void Open()
    {
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_chuangkou3", 0);
    }
    public void Close()
    {
        Free();
    }

    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;

            if (Control.inputManager.GetMouseButtonDown(0))
            {
                // A left click outside the window rectangle, in scaled mouse coordinates, raises
                // event 0 and closes the window.
                if (!new Rect(gdata.x, gdata.y, gdata.width, gdata.height).Contains(mousePos))
                {
                    GUIEvent(0);
                }
            }

            if (sliderControl1 != null)
            {
                sliderY1 = sliderControl1.SliderUpDown(sideHeight1);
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

    private void Window(int id)
    {
        GUI.DrawTexture(guiRes.rects[71], guiRes.images[71]);
        GUI.Label(guiRes.rects[1], "酒会现况", CommonText.str26middleStyles[10]);

        //滑动表(滑动框)
        GUI.BeginGroup(guiRes.rects[3]);
        GUI.BeginGroup(new Rect(0, sliderY1, guiRes.rects[3].width, sideHeight1));
        if (toastTexts != null && toastTexts.Length > 0)
        {
            for (int i = 0; i < toastTexts.Length; i++)
            {
                float baseX = -guiRes.rects[3].x;
                // Rows are placed like the parent panel's seats: rects[2] moves by minus the list
                // origin, plus i row heights, inside the group shifted by sliderY1.
                float baseY = -guiRes.rects[3].y + i * guiRes.rects[4].height;
                GUI.Label(new Rect(guiRes.rects[2].x + baseX, guiRes.rects[2].y + baseY, guiRes.rects[2].width, guiRes.rects[2].height), 
                    toastTexts[i], CommonText.str22middleStyles[10]);
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();
    }

    /// <summary>
    /// Event 0 closes this window; event 1 matches but does nothing. Both act only when focused and
    /// the input state allows it.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (gdata.isFocus && Control.inputManager.GetState())
        {
            Control.audioManager.PlaySound("yx_ui_dianji", 0);
            switch (eventType)
            {
                case 0:
                    Debuger.Log("关闭界面");
                    Control.guiManager.CloseGUI(GUIDef.GUI_WulinPartyStatusGUI);
                    break;
                case 1:
                    break;
            }
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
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

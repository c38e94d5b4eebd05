/*
 * Shows a scrollable list of post texts from DailyLoginManager.listPostContents inside the helper
 * main panel. Init reads the window layout from the "HelperPostGUI" resource, sets the scroll
 * height to one row per post, and builds a SliderControl in screen coordinates. Action reads the
 * slider offset each frame while the window is focused, and Window uses that offset to shift an
 * inner group clipped to rects[1]. Close frees the resource and nulls gdata, after which Action
 * and Draw do nothing.
 */
using System;
using UnityEngine;

public class HelperPostGUI : IGUI {
    private GUIResource guiRes;
    private GuiData gdata;
    private HelperMainGUI mainGUI;
    private SliderControl sliderControl;
    private Rect rectSlider;
    private float fSliderY;
    private float fTotalHeight;
    private String str = String.Empty;
    public HelperPostGUI(HelperMainGUI mainGUI) {
        this.mainGUI = mainGUI;
    }
    public void SetGUIResourceList() {
        // Needs Init to have run first, since guiRes is only created there.
        Control.guiManager.guiResources.Add(guiRes);
    }
    public void Init() {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_HelperPostGUI;
        guiRes = new GUIResource("HelperPostGUI");
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        if (DailyLoginManager.listPostContents != null) {
            // Total scroll height is the post count times the row height in rects[4]. For example,
            // 5 posts with a row height of 40 give 200. It stays 0 when the list is null.
            fTotalHeight = DailyLoginManager.listPostContents.Count * guiRes.rects[4].height;
            Debuger.Log("DailyLoginManager.listPostContents.Count: " + DailyLoginManager.listPostContents.Count);
        } else
            Debuger.Log("DailyLoginManager.listPostContents.Count=null ");
        // for slider

        rectSlider = new Rect(mainGUI.GetGUIData().x + mainGUI.SonGUIRect.x + guiRes.rects[1].x
            , mainGUI.GetGUIData().y + mainGUI.SonGUIRect.y + guiRes.rects[1].y
            , guiRes.rects[1].width, guiRes.rects[1].height);
        // The slider rect is in screen space: the main GUI origin plus its child rect plus
        // rects[1]. Window instead draws in coordinates relative to the group.
        sliderControl = new SliderControl(rectSlider, Control.inputManager, null);

    }
    private void Free() {
        if (guiRes != null) {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;

        sliderControl = null;
    }
    public void Open() {
        gdata.isShow = true;
    }
    public void Close() {
        Free();
    }
    public void Action() {
        if (gdata != null && gdata.isShow && gdata.isFocus) {
            // The returned value becomes the vertical offset of the inner group in Window. While
            // unfocused, the last offset is kept.
            fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0f);
        }
    }
    public void Draw() {
        if (gdata != null && gdata.isShow) {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }
    private void Window(int id) {

        GUI.DrawTexture(guiRes.rects[15], guiRes.images[15]);

        // The outer group clips to the visible area. The inner group is fTotalHeight tall and is
        // moved by fSliderY, which scrolls the rows.
        GUI.BeginGroup(guiRes.rects[1]);

        GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[1].width, fTotalHeight));

        if (DailyLoginManager.listPostContents != null) {
            for (int i = 0; i < DailyLoginManager.listPostContents.Count; i++) {
                // Layout rects are given relative to the window, so the rects[1] origin is
                // subtracted. Each row moves down by rects[4].height, so with a height of 40, row
                // i=2 sits 80 lower.
                float TEMP_X = 0 - guiRes.rects[1].x;
                float TEMP_Y = 0 - guiRes.rects[1].y + i * guiRes.rects[4].height;
                GUI.Label(new Rect(guiRes.rects[3].x + TEMP_X, guiRes.rects[3].y + TEMP_Y,
                guiRes.rects[3].width, guiRes.rects[3].height), DailyLoginManager.listPostContents[i], CommonText.str22leftStyles[10]);
            }
        }
        GUI.EndGroup();
        GUI.EndGroup();//rect1
    }

    public void GUIEvent(int eventType) {
        Control.guiManager.currentGUIEventType = eventType;
        // Only a click sound for nonzero events. Both event branches are empty.
        if (gdata.isFocus && Control.inputManager.GetState()) {
            if (eventType != 0)
                Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
            if (eventType == 0) {
            } else if (eventType == 1) {
            }
        }
    }
    public void SetFoucs(bool ok) {
        gdata.isFocus = ok;
        // The slider is null after Free, so this check lets focus change after Close.
        if (sliderControl != null) {
            sliderControl.SetFoucs(ok);
        }
    }
    public int CurrentClickButton() {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type) {
    }
    public GuiData GetGUIData() {
        return gdata;
    }
}

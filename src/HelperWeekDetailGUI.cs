/*
 * Pop-up window that shows one ScheduleP passed to the constructor: its icon, name, time range,
 * task type, level limit, description and a row of reward icons. Open shows the window and plays a
 * sound. While focused, Action treats a left mouse press outside the window as event 0, and
 * GUIEvent turns event 0 into a close request to the GUI manager. Window reads schedelep every
 * frame, so its icon and reward textures must already be loaded before drawing.
 */
using System;
using UnityEngine;

public class HelperWeekDetailGUI : IGUI {
    private GUIResource guiRes;
    private GuiData gdata;
    ScheduleHelperManager.ScheduleP schedelep;
    public HelperWeekDetailGUI() {
    }
    public HelperWeekDetailGUI(ScheduleHelperManager.ScheduleP p) {
        schedelep = p;
    }
    public void SetGUIResourceList() {
        Control.guiManager.guiResources.Add(guiRes);
    }
    public void Init() {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_HelperWeekDetailGUI;
        // Unlike the other helper windows, this resource is loaded with three extra arguments.
        guiRes = new GUIResource("HelperWeekDetailGUI", true, -1, -1);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        Debuger.Log("打开周历活动详情界面");
    }
    private void Free() {
        if (guiRes != null) {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
    }
    public void Open() {
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_chuangkou3", 0f, 0f);
    }
    public void Close() {
        Free();
    }
    public void Action() {
        if (gdata != null && gdata.isShow && gdata.isFocus) {
            Vector2 mousePos = Control.inputManager.ScaledScreenMousePosition;
            if (Control.inputManager.GetMouseButtonDown(0)) {
                // The mouse position and the window rect (gdata x, y, width, height) are both in
                // scaled screen coordinates, so any press outside the window counts.
                if (!new Rect(gdata.x, gdata.y, gdata.width, gdata.height).Contains(mousePos)) {
                    GUIEvent(0);
                }
            }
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
        Graphics.DrawTextureWithPixBorder(guiRes.rects[71], guiRes.images[71], 80);

        GUI.DrawTexture(guiRes.rects[75], guiRes.images[75]);

        GUI.Label(guiRes.rects[80], "活动时间", CommonText.str18leftStyles[10]);
        GUI.Label(guiRes.rects[81], "任务形式", CommonText.str18leftStyles[10]);
        GUI.Label(guiRes.rects[85], "等级限制", CommonText.str18leftStyles[10]);
        GUI.Label(guiRes.rects[86], "活动描述", CommonText.str18leftStyles[10]);

        GUI.DrawTexture(guiRes.rects[72], schedelep.iconTex);
        GUI.Label(guiRes.rects[74], schedelep.name, CommonText.str26middleStyles[8]);
        // Unlike the schedule list, the time part is not shortened. A time part "09:30:00" is
        // shown in full, giving "09:30:00-11:00:00".
        GUI.Label(guiRes.rects[87], schedelep.startTime.Split(' ')[1] + "-" + schedelep.endTime.Split(' ')[1], CommonText.str16leftStyles[4]);
        GUI.Label(guiRes.rects[95], schedelep.renwuType, CommonText.str16leftStyles[10]);
        GUI.Label(guiRes.rects[96], schedelep.kaiqiLevel.ToString(), CommonText.str16leftStyles[10]);
        GUI.Label(guiRes.rects[97], schedelep.des, CommonText.str16leftStyles[10]);

        GUI.Label(guiRes.rects[98], "活动奖励", CommonText.str18leftStyles[16]);
        GUI.BeginGroup(guiRes.rects[38]);

        string[] awardIconNames = schedelep.awardIconNames;
        for (int i = 0; i < awardIconNames.Length; i++) {
            // Reward slots go left to right, each rects[41].width wide. Subtracting the rects[38]
            // origin makes the positions relative to the group.
            float TEMP_X = 0 - guiRes.rects[38].x + i * guiRes.rects[41].width;
            float TEMP_Y = 0 - guiRes.rects[38].y;
            // The frame image is drawn first and the reward icon on top in the same rect.
            // awardIconTexs needs at least as many entries as awardIconNames.
            GUI.DrawTexture(new Rect(guiRes.rects[42].x + TEMP_X, guiRes.rects[42].y + TEMP_Y,
               guiRes.rects[42].width, guiRes.rects[42].height), guiRes.images[42]);
            GUI.DrawTexture(new Rect(guiRes.rects[42].x + TEMP_X, guiRes.rects[42].y + TEMP_Y,
               guiRes.rects[42].width, guiRes.rects[42].height), schedelep.awardIconTexs[i]);
        }
        GUI.EndGroup();
    }
    public void GUIEvent(int eventType) {
        Control.guiManager.currentGUIEventType = eventType;
        // Any event plays the click sound, but only when the window is focused and the input state
        // allows it.
        if (gdata.isFocus && Control.inputManager.GetState()) {
            Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
            if (eventType == 0) {
                Debuger.Log("关闭界面");
                // Event 0 comes from the outside click in Action. The GUI manager then closes this
                // window, which frees its resource.
                Control.guiManager.CloseGUI(GUIDef.GUI_HelperWeekDetailGUI);
            }
        }
    }
    public void SetFoucs(bool ok) {
        gdata.isFocus = ok;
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

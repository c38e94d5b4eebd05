/*
 * Lists today's scheduled activities inside the helper main panel. Init takes the schedule list
 * from Control.scheduleHelperManager and keeps only the entries whose huodongDate names today's
 * weekday. It then sets the scroll height, creates a slider in screen coordinates and loads each
 * kept entry's icon. Action passes the slider offset to Window, which draws one row per kept entry
 * and hides rows above the player's level. A row's button switches the module and closes the
 * helper main GUI. Close frees the resource, the slider and the icons that Init loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HelperScheduleGUI : IGUI {
    private GUIResource guiRes;
    private GuiData gdata;
    private HelperMainGUI helperMainGUI;

    private SliderControl sliderControl1;
    private float sliderY1;
    private float sideHeight1;
    /// <summary>
    /// These fields hold the main GUI's screen offset and are used only for the slider rect. Window
    /// declares locals with the same names, which hide these fields.
    /// </summary>
    private int TEMP_X;
    private int TEMP_Y;

    private List<ScheduleHelperManager.ScheduleP> scheduleps;
    /// <summary>
    /// Created once and cleared by SetTodayList, so calling Init again does not add entries twice.
    /// </summary>
    private List<ScheduleHelperManager.ScheduleP> todayScheduleps = new List<ScheduleHelperManager.ScheduleP>();
    public HelperScheduleGUI(HelperMainGUI mainGUI) {
        helperMainGUI = mainGUI;
    }
    public void SetGUIResourceList() {
        Control.guiManager.guiResources.Add(guiRes);
    }
    public void Init() {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_HelperScheduleGUI;
        guiRes = new GUIResource("HelperScheduleGUI");
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        TEMP_X = (int)helperMainGUI.GetGUIData().x + (int)helperMainGUI.SonGUIRect.x;
        TEMP_Y = (int)helperMainGUI.GetGUIData().y + (int)helperMainGUI.SonGUIRect.y;

        scheduleps = Control.scheduleHelperManager.schedulePs;
        // Must run after guiRes is created, because it reads rects[11] to get the row height.
        SetTodayList();
        // for slider
        sliderControl1 = new SliderControl(new Rect(guiRes.rects[14].x + TEMP_X, guiRes.rects[14].y + TEMP_Y,
            guiRes.rects[14].width, guiRes.rects[14].height), Control.inputManager, null);
        //icon
        LoadIcon();
        Debuger.Log("DateTime.Today" + DateTime.Today);
        Debuger.Log("打开小助手日程界面");
    }
    private void LoadIcon() {
        if (todayScheduleps != null && todayScheduleps.Count > 0)
            for (int i = 0; i < todayScheduleps.Count; i++) {
                if (todayScheduleps[i].iconName != null) {
                    // The texture is stored on the shared ScheduleP objects. Entries with a null
                    // iconName keep whatever iconTex they already had.
                    todayScheduleps[i].iconTex = Resource.GetIcon(todayScheduleps[i].iconName);
                }
            }
    }
    private void FreeIcon() {
        if (todayScheduleps != null && todayScheduleps.Count > 0)
            for (int i = 0; i < todayScheduleps.Count; i++) {
                if (todayScheduleps[i].iconName != null) {
                    // Frees icons by the same names LoadIcon used. An entry listed twice for today
                    // is loaded twice and freed twice.
                    Resource.FreeIcon(todayScheduleps[i].iconName);
                }
            }
    }
    private void Free() {
        if (guiRes != null) {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        sliderControl1 = null;
        // Runs last. It needs only todayScheduleps, which Free does not clear.
        FreeIcon();
    }
    public void Open() {
        gdata.isShow = true;
    }
    public void Close() {
        Free();
    }
    public void Action() {
        if (sliderControl1 != null && gdata != null && gdata.isFocus) {
            // Content height sideHeight1 comes from SetTodayList. While unfocused, the offset
            // stays as it was.
            sliderY1 = sliderControl1.SliderUpDown(sideHeight1, 0);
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

        // With no entries, no groups are opened and a placeholder label is shown at rects[11]
        // instead.
        if (todayScheduleps != null && todayScheduleps.Count > 0) {
            GUI.BeginGroup(guiRes.rects[14]);
            GUI.BeginGroup(new Rect(0, sliderY1, guiRes.rects[14].width, sideHeight1));
            for (int i = 0; i < todayScheduleps.Count; i++) {
                float TEMP_X = 0 - guiRes.rects[14].x;
                // Rows are spaced by rects[11].height, the same height sideHeight1 was built from,
                // so scrolling covers every row.
                float TEMP_Y = 0 - guiRes.rects[14].y + i * guiRes.rects[11].height;
                // A hidden row still takes its slot, because TEMP_Y uses i, so higher-level
                // entries leave gaps.
                if (todayScheduleps[i].xianshiLevel <= PlayerManager.player.iLevel) {
                    GUI.DrawTexture(new Rect(guiRes.rects[7].x + TEMP_X, guiRes.rects[7].y + TEMP_Y
                  , guiRes.rects[7].width, guiRes.rects[7].height), guiRes.images[15]);
                    GUI.DrawTexture(new Rect(guiRes.rects[8].x + TEMP_X, guiRes.rects[8].y + TEMP_Y
                        , guiRes.rects[8].width, guiRes.rects[8].height), todayScheduleps[i].iconTex);
                    GUI.Label(new Rect(guiRes.rects[9].x + TEMP_X, guiRes.rects[9].y + TEMP_Y
                        , guiRes.rects[9].width, guiRes.rects[9].height), todayScheduleps[i].name, CommonText.str22leftStyles[4]);
                    GUI.Label(new Rect(guiRes.rects[6].x + TEMP_X, guiRes.rects[6].y + TEMP_Y
                        , guiRes.rects[6].width, guiRes.rects[6].height), todayScheduleps[i].des, CommonText.str20leftStyles[10]);
                    // Takes the second space-separated part of each time and its first five
                    // characters. For example, a time part "09:30:00" becomes "09:30", so the row
                    // shows "09:30-11:00".
                    GUI.Label(new Rect(guiRes.rects[10].x + TEMP_X, guiRes.rects[10].y + TEMP_Y
                        , guiRes.rects[10].width, guiRes.rects[10].height), todayScheduleps[i].startTime.Split(' ')[1].Substring(0, 5) + "-"
                        + todayScheduleps[i].endTime.Split(' ')[1].Substring(0, 5), CommonText.str18leftStyles[0]);

                    if (todayScheduleps[i].kaifangMol != null) {
                        // The module switch needs both the button press and sliderControl1.IsClick
                        // to be true.
                        if (MyGUI.Button(new Rect(guiRes.rects[40].x + TEMP_X, guiRes.rects[40].y + TEMP_Y
                            , guiRes.rects[40].width, guiRes.rects[40].height), "前往", CommonStyle.buttonStyle) && sliderControl1.IsClick) {
                            Control.fightGUI.SwitchModule(todayScheduleps[i].kaifangMol.id);
                            Control.guiManager.CloseGUI(GUIDef.GUI_HelperMainGUI);
                            // Both groups opened above are closed before the early return, so this
                            // frame's BeginGroup and EndGroup calls stay balanced.
                            GUI.EndGroup();
                            GUI.EndGroup();
                            return;
                        }

                        // An opening level of 1 or less shows the fixed text in style 4. A level
                        // above the player's shows "LV n" in style 7, otherwise style 1. For
                        // example, player level 20 with kaifang_dengji 30 gives style 7.
                        if (todayScheduleps[i].kaifangMol.kaifang_dengji <= 1) {
                            GUI.Label(new Rect(guiRes.rects[17].x + TEMP_X, guiRes.rects[17].y + TEMP_Y
                         , guiRes.rects[17].width, guiRes.rects[17].height), "日常玩法", CommonText.str20middleStyles[4]);
                        } else if (todayScheduleps[i].kaifangMol.kaifang_dengji > PlayerManager.player.iLevel) {
                            GUI.Label(new Rect(guiRes.rects[17].x + TEMP_X, guiRes.rects[17].y + TEMP_Y
                       , guiRes.rects[17].width, guiRes.rects[17].height), "LV " + todayScheduleps[i].kaifangMol.kaifang_dengji, CommonText.str20middleStyles[7]);
                        } else {
                            GUI.Label(new Rect(guiRes.rects[17].x + TEMP_X, guiRes.rects[17].y + TEMP_Y
                       , guiRes.rects[17].width, guiRes.rects[17].height), "LV " + todayScheduleps[i].kaifangMol.kaifang_dengji, CommonText.str20middleStyles[1]);

                        }
                    } else {
                        // Entries with no linked module get the same fixed text as opening level 1
                        // or below.
                        GUI.Label(new Rect(guiRes.rects[17].x + TEMP_X, guiRes.rects[17].y + TEMP_Y
                         , guiRes.rects[17].width, guiRes.rects[17].height), "日常玩法", CommonText.str20middleStyles[4]);
                    }
                }
            }
            GUI.EndGroup();
            GUI.EndGroup();
        } else {
            GUI.Label(new Rect(guiRes.rects[11].x, guiRes.rects[11].y, guiRes.rects[11].width, guiRes.rects[11].height), "今天无活动(⊙o⊙)", CommonText.str22middleStyles[2]);
        }
    }

    public void GUIEvent(int eventType) {
        Control.guiManager.currentGUIEventType = eventType;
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
        if (sliderControl1 != null) {
            sliderControl1.SetFoucs(ok);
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

    private void SetTodayList() {
        todayScheduleps.Clear();
        if (scheduleps != null) {
            for (int i = 0; i < scheduleps.Count; i++) {
                string[] huodongDates = scheduleps[i].huodongDate.Split('|');
                for (int j = 0; j < huodongDates.Length; j++) {
                    // huodongDate is a '|'-separated list of weekday numbers from 1 to 7. For
                    // example, "1|3|5" matches Monday, Wednesday and Friday. Convert.ToInt32
                    // throws on any part that is not a number.
                    if (Convert.ToInt32(huodongDates[j]) == GetWeekTime()) {
                        todayScheduleps.Add(scheduleps[i]);
                    }
                }
            }
        }

        // For example, 3 entries with a row height of 100 give a scroll height of 300.
        sideHeight1 = todayScheduleps.Count * guiRes.rects[11].height;
        Debuger.LogError("todayScheduleps.Count: " + todayScheduleps.Count);
    }

    private int GetWeekTime() {
        // DayOfWeek counts Sunday as 0, so it is changed to 7, giving Monday=1 through Sunday=7 to
        // match huodongDate.
        int emType = Convert.ToInt32(DateTime.Today.DayOfWeek);
        if (emType == 0)
            emType = 7;
        return emType;
    }
}

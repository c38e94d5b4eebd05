/*
 * Shows a window listing business tasks still in the none state, with a scrollable detail pane for
 * the selected task. Init builds the layout and styles and then calls UpdateTaskData.
 * UpdateTaskData collects task ids, sizes the left list and selects the first entry.
 * CalcContentHeight sets a flag so that the next Draw measures the detail text and caches the
 * heights. Action turns slider input into scroll offsets each frame, and Draw uses them. Button
 * presses go through GUIEvent, which only acts while the window has focus.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BusinessRewardGUI : IGUI {
    //class variables
    private GuiData gdata;
    private GUIResource guiRes;
    private SliderControl sliderControl1;
    private SliderControl sliderControl2;
    /// <summary>
    /// Scroll offsets from the two sliders, written in Action and read in Window. Each one offsets
    /// the inner group of its pane.
    /// </summary>
    private float sliderY1 = 0.0f;
    private float sliderY2 = 0.0f;
    /// <summary>
    /// Content heights of the task list (1) and the detail pane (2), fed to the sliders. Each is
    /// never less than its viewport height.
    /// </summary>
    private float sideHeight1 = 0;
    private float sideHeight2 = 0;
    /// <summary>
    /// When true, the next Window pass measures the detail text with CalcHeight and fills height_1,
    /// height_2, height_3 and reward_lines. It then clears the flag, so later frames reuse the
    /// cached values.
    /// </summary>
    private bool flagCalc = false;

    /// <summary>
    /// Ids, not Task objects, of the listed tasks. Each row looks its task up again in the task
    /// manager when drawn.
    /// </summary>
    private List<int> businessRewardTasks;

    private Texture2D itemTex_1;
    private Texture2D itemTex_2;
    private GUIStyle taskBtnStyle_1;
    private GUIStyle taskBtnStyle_2;
    private int currentclientbtnIndex = -1;
    private int loopCount;
    /// <summary>
    /// Id of the selected task, or -1 when the list is empty.
    /// </summary>
    private int taskIndicator = -1;
    private Task showTask;
    /// <summary>
    /// Id of the row whose button was pressed. It is kept here because GUIEvent receives only the
    /// event type.
    /// </summary>
    private int tempCount = 0;

    private GUIStyle segmentTitleStyle;
    private GUIStyle textInfoStyle;
    private float Y_12 = 12.0f * Utils.scaleY;
    private float Y_6 = 6.0f * Utils.scaleY;
    private float X_8 = 8.0f * Utils.scaleX;

    /// <summary>
    /// Layout rects rebased in Init to be relative to rects[10], the list viewport. Rows are drawn
    /// inside a group that starts there.
    /// </summary>
    Rect rect_1;
    Rect rect_2;
    Rect rect_3;
    Rect rect_4;
    Rect rect_5;
    Rect rect_6;
    private float item_height = 0.0f;

    private Texture2D stateNoneTex;
    private Texture2D stateAcceptedTex;
    private Texture2D stateFinishedTex;

    float height_1;
    /// <summary>
    /// One measured height per entry of showTask.task_event. CalcContentHeight reallocates it
    /// whenever showTask changes.
    /// </summary>
    float[] height_2;
    float height_3;
    private int reward_lines;
    private static int REWARD_COUNT_PER_LINE = 5;

    private float contWidth;
    private float X_27 = 27.0f * Utils.scaleX;
    private float X_92 = 92.0f * Utils.scaleX;
    private float X_10 = 10.0f * Utils.scaleX;
    /// <summary>
    /// Clears queued fly icons and strings. Close does the same.
    /// </summary>
    public BusinessRewardGUI() { Graphics.FreeFlyIconAndString(); }
    public void SetGUIResourceList() {
        Control.guiManager.guiResources.Add(guiRes);
    }
    public void Init() {
        gdata = new GuiData();
        gdata.id = GUIDef.GUI_BusinessRewardGUI;
        guiRes = new GUIResource("RewardGUI", true, -1, -1);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // Subtracting the rects[10] origin makes each rect usable inside
        // GUI.BeginGroup(rects[10]). For example, a rect at x=120 with rects[10].x=100 is drawn at
        // x=20 inside the group.
        rect_1 = new Rect(guiRes.rects[17].x - guiRes.rects[10].x, guiRes.rects[17].y - guiRes.rects[10].y, guiRes.rects[17].width, guiRes.rects[17].height);
        rect_2 = new Rect(guiRes.rects[18].x - guiRes.rects[10].x, guiRes.rects[18].y - guiRes.rects[10].y, guiRes.rects[18].width, guiRes.rects[18].height);
        rect_3 = new Rect(guiRes.rects[6].x - guiRes.rects[10].x, guiRes.rects[6].y - guiRes.rects[10].y, guiRes.rects[6].width, guiRes.rects[6].height);
        rect_4 = new Rect(guiRes.rects[11].x - guiRes.rects[10].x, guiRes.rects[11].y - guiRes.rects[10].y, guiRes.rects[11].width, guiRes.rects[11].height);
        rect_5 = new Rect(guiRes.rects[7].x - guiRes.rects[10].x, guiRes.rects[7].y - guiRes.rects[10].y, guiRes.rects[7].width, guiRes.rects[7].height);
        rect_6 = new Rect(guiRes.rects[29].x - guiRes.rects[10].x, guiRes.rects[29].y - guiRes.rects[10].y, guiRes.rects[29].width, guiRes.rects[29].height);
        item_height = guiRes.rects[7].height;

        businessRewardTasks = new List<int>();

        itemTex_1 = (Texture2D)Resources.Load("UI/sys1_shurukuang", typeof(Texture2D));
        itemTex_2 = (Texture2D)Resources.Load("UI/sys1_shurukuang_down", typeof(Texture2D));
        taskBtnStyle_1 = new GUIStyle();
        taskBtnStyle_1.normal.background = itemTex_1;
        taskBtnStyle_1.active.background = itemTex_2;
        taskBtnStyle_2 = new GUIStyle();
        taskBtnStyle_2.normal.background = itemTex_2;
        taskBtnStyle_2.active.background = itemTex_1;

        segmentTitleStyle = new GUIStyle();
        segmentTitleStyle.normal.textColor = new Color(0.5f, 0.34f, 0.14f);
        segmentTitleStyle.font = CommonFont.commonFont;
        segmentTitleStyle.fontSize = CommonFont.Size24;
        segmentTitleStyle.normal.background = guiRes.images[17];
        segmentTitleStyle.alignment = TextAnchor.MiddleCenter;
        segmentTitleStyle.fixedHeight = guiRes.rects[8].height;
        segmentTitleStyle.margin = new RectOffset(0, 0, 0, (int)Y_12);

        textInfoStyle = new GUIStyle();
        textInfoStyle.normal.textColor = Color.white;
        textInfoStyle.alignment = TextAnchor.MiddleLeft;
        textInfoStyle.font = CommonFont.commonFont;
        textInfoStyle.fontSize = CommonFont.Size20;
        textInfoStyle.wordWrap = true;
        textInfoStyle.padding = new RectOffset((int)X_8, (int)X_8, (int)X_8, (int)X_8);
        textInfoStyle.margin = new RectOffset(0, 0, (int)Y_6, (int)Y_6);

        // Runs before the sliders below are created. UpdateTaskData only reads the task manager
        // and guiRes, so the order works.
        UpdateTaskData();

        stateNoneTex = (Texture2D)Resources.Load("UI/ui_hongbao_wenhao", typeof(Texture2D));
        stateAcceptedTex = (Texture2D)Resources.Load("UI/ui_hongbao_wenhao", typeof(Texture2D));
        stateFinishedTex = (Texture2D)Resources.Load("UI/ui_hongbao_wenhao", typeof(Texture2D));

        contWidth = guiRes.rects[16].width;

        // The slider rects add gdata.x/y, so they are given in absolute coordinates rather than
        // relative to the window group.
        sliderControl1 = new SliderControl(
            new Rect(guiRes.rects[10].x + gdata.x, guiRes.rects[10].y + gdata.y, guiRes.rects[10].width, guiRes.rects[10].height),
            Control.inputManager,
            gdata,
            guiRes.rects[5].width,
            0);
        sliderControl2 = new SliderControl(
            new Rect(guiRes.rects[16].x + gdata.x, guiRes.rects[16].y + gdata.y, guiRes.rects[16].width, guiRes.rects[16].height),
            Control.inputManager,
            gdata,
            guiRes.rects[5].width,
            0);
    }

    public void Open() { gdata.isShow = true; }

    public void Close() {
        gdata = null;
        if (guiRes != null) {
            guiRes.Free();
            guiRes = null;
        }

        businessRewardTasks.Clear();
        businessRewardTasks = null;

        Resources.UnloadAsset(itemTex_1);
        itemTex_1 = null;
        Resources.UnloadAsset(itemTex_2);
        itemTex_2 = null;
        taskBtnStyle_1 = null;
        taskBtnStyle_2 = null;
        showTask = null;

        segmentTitleStyle = null;
        textInfoStyle = null;
        Resources.UnloadAsset(stateNoneTex);
        stateNoneTex = null;
        Resources.UnloadAsset(stateAcceptedTex);
        stateAcceptedTex = null;
        Resources.UnloadAsset(stateFinishedTex);
        stateFinishedTex = null;
        Graphics.FreeFlyIconAndString();
        sliderControl1 = null;
        sliderControl2 = null;
    }
    public void Action() {
        if (gdata != null && gdata.isShow) {
            // Each slider receives its pane's content height and returns the scroll offset that
            // Window applies to that pane's inner group.
            sliderY1 = sliderControl1.SliderUpDown(sideHeight1, 0, false);
            sliderY2 = sliderControl2.SliderUpDown(sideHeight2, 0, false);
        }
    }
    /// <summary>
    /// Rebuilds the list from the task manager. Only tasks of TYPE_BUSINESS in STATE_NONE are kept,
    /// so an accepted task drops out the next time this runs. Afterwards the list height is
    /// recalculated and the first entry is reselected.
    /// </summary>
    public void UpdateTaskData() {
        businessRewardTasks.Clear();
        foreach (Task task in Control.taskManager.tasks.Values) {
            if (task.type == Task.TYPE_BUSINESS && task.state == Task.STATE_NONE) {
                businessRewardTasks.Add(task.id);
            }
        }

        CalcTaskListHeight();
        SelectTask();
    }

    void CalcTaskListHeight() {
        sliderY1 = 0.0f;
        sliderY2 = 0.0f;
        float ytemp = 0.0f;
        // The extra row is the progress header drawn at loopCount 0. With 3 tasks and item_height
        // 80, ytemp is 320; if rects[10].height is 400, sideHeight1 becomes 400.
        ytemp = (businessRewardTasks.Count + 1) * item_height;

        if (ytemp < guiRes.rects[10].height) {
            sideHeight1 = guiRes.rects[10].height;
        } else {
            sideHeight1 = ytemp;
        }
    }

    /// <summary>
    /// With an empty list, taskIndicator stays -1. If no task has that id, TryGetValue leaves
    /// showTask null, and Window then skips the detail pane. CalcContentHeight runs only when a
    /// task is found.
    /// </summary>
    void SelectTask() {
        taskIndicator = -1;
        if (businessRewardTasks.Count > 0) {
            taskIndicator = businessRewardTasks[0];
        }
        if (Control.taskManager.tasks.TryGetValue(taskIndicator, out showTask)) {
            CalcContentHeight();
        }
    }

    public void Draw() {
        if (gdata != null && gdata.isShow) {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }
    void Window(int windowID) {
        // Returns as soon as the return button fires, so nothing else in the window is drawn in
        // that pass.
        if (GUI.Button(guiRes.rects[38], string.Empty, CommonStyle.returnButtonStyle)) { GUIEvent((int)GUIEventType.BUTTON1); return; }
        GUI.DrawTexture(guiRes.rects[49], guiRes.images[49]);
        GUI.Label(guiRes.rects[65], "商盟赏金任务", CommonText.str24middleStyles[0]);

        GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[14]);

        GUI.BeginGroup(guiRes.rects[10]);
        // The outer group clips to the list viewport. The inner group is shifted by sliderY1,
        // which scrolls the rows.
        GUI.BeginGroup(new Rect(0, sliderY1, guiRes.rects[10].width, guiRes.rects[10].height + sideHeight1));
        loopCount = 0;
        // loopCount is post-incremented, so the header takes row 0 and each task takes the next
        // row index, which sets its y offset.
        DrawTaskGroupLabel(string.Format("当前进度({0}/{1})", Control.taskManager.shangmeng_accept, Control.taskManager.shangmeng_max), loopCount++);
        foreach (int taskIndex in businessRewardTasks) { DrawTaskItemBtn(taskIndex, loopCount++); }
        GUI.EndGroup();
        GUI.EndGroup();

        if (showTask != null) {
            GUI.BeginGroup(guiRes.rects[16]);
            GUI.BeginGroup(new Rect(0, sliderY2, guiRes.rects[16].width, guiRes.rects[16].height + sideHeight2));

            float Ytemp = 0.0f;

            // 任务目标
            string titleStr = "任务目标";
            // The measured height is stored only on a flagCalc pass. On every other frame the
            // cached height_1 is used.
            if (flagCalc) height_1 = segmentTitleStyle.CalcHeight(new GUIContent(titleStr), contWidth);
            GUI.Label(new Rect(0.0f, Ytemp, contWidth, height_1), titleStr, segmentTitleStyle);
            // The divider is placed so its bottom edge meets the bottom of the title label.
            GUI.DrawTexture(new Rect(0.0f, Ytemp + height_1 - rect_2.height, contWidth, rect_2.height), guiRes.images[18]);
            Ytemp += height_1;
            for (int i = 0; i < showTask.task_event.Length; i++) {
                if (flagCalc) height_2[i] = textInfoStyle.CalcHeight(new GUIContent(showTask.task_event[i].show_desc), contWidth);
                // The label text carries a rich-text color tag, but the height was measured on the
                // plain show_desc.
                GUI.Label(new Rect(0.0f, Ytemp, contWidth, height_2[i]), "<color=#327f91>" + showTask.task_event[i].show_desc + "</color>", textInfoStyle);
                Ytemp += height_2[i];
            }

            // 任务奖励
            string titleStr1 = "任务奖励";
            if (flagCalc) height_3 = segmentTitleStyle.CalcHeight(new GUIContent(titleStr1), contWidth);
            GUI.Label(new Rect(0.0f, Ytemp, contWidth, height_3), titleStr1, segmentTitleStyle);
            GUI.DrawTexture(new Rect(0.0f, Ytemp + height_3 - rect_2.height, contWidth, rect_2.height), guiRes.images[18]);
            Ytemp += height_3;
            // Counts reward rows from the total of the four reward arrays. Adding
            // REWARD_COUNT_PER_LINE before the integer division gives one more than total/5. For
            // example, 0 rewards give 1, 5 give 2 and 4 give 1.
            if (flagCalc) reward_lines = (showTask.jiangli_shuzhi.Length + showTask.jiangli_wupin.Length + showTask.gonghui_shuzhi.Length + showTask.gonghui_wupin.Length + REWARD_COUNT_PER_LINE) / REWARD_COUNT_PER_LINE;
            // Grid cursor for the reward icons: c is the column and l is the line. xtemp is the
            // left inset and ytemp is the top inset plus the accumulated line gaps. All four loops
            // below share them, so rewards of different kinds continue in one grid.
            int l = 0;
            int c = 0;
            float xtemp = X_27;
            float ytemp = Y_12;
            for (int i = 0; i < showTask.jiangli_shuzhi.Length; i++) {
                // Cells are X_92 square. The y position uses X_92 per line plus ytemp, which grows
                // by Y_12 at each wrap.
                Rect tempRect = new Rect(xtemp + c * X_92, Ytemp + ytemp + l * X_92, X_92, X_92);
                GUI.DrawTexture(tempRect, CommonTexture2.PropsBGSquare);
                GUI.DrawTexture(tempRect, CommonTexture2.EconomicIcon[showTask.jiangli_shuzhi[i].id]);
                GUI.Label(tempRect, showTask.jiangli_shuzhi[i].iNum.ToString(), CommonText.str20lowerrightStyles[0]);
                xtemp += X_10;
                c++;
                // After the fifth column, the cursor moves to the next line, resets to the left
                // inset and adds a Y_12 gap.
                if (c >= REWARD_COUNT_PER_LINE) {
                    l++;
                    c = 0;
                    xtemp = X_27;
                    ytemp += Y_12;
                }
            }
            for (int i = 0; i < showTask.jiangli_wupin.Length; i++) {
                Rect tempRect = new Rect(xtemp + c * X_92, Ytemp + ytemp + l * X_92, X_92, X_92);
                Graphics.DrawRewardInfo(tempRect, showTask.jiangli_wupin[i], false);
                // The item detail window opens only when the button fires and sliderControl2 also
                // reports IsClick.
                if (GUI.Button(tempRect, string.Empty, GUIStyle.none) && sliderControl2.IsClick) Control.guiManager.OpenGUI(new PropsInfoGUI(Control.packageManager.GetPropsByID(showTask.jiangli_wupin[i].id)));
                c++;
                if (c >= REWARD_COUNT_PER_LINE) {
                    l++;
                    c = 0;
                    xtemp = X_27;
                    ytemp += Y_12;
                }
            }
            for (int i = 0; i < showTask.gonghui_shuzhi.Length; i++) {
                Rect tempRect = new Rect(xtemp + c * X_92, Ytemp + ytemp + l * X_92, X_92, X_92);
                Graphics.DrawRewardInfo(tempRect, showTask.gonghui_shuzhi[i], false);
                xtemp += X_10;
                c++;
                if (c >= REWARD_COUNT_PER_LINE) {
                    l++;
                    c = 0;
                    xtemp = X_27;
                    ytemp += Y_12;
                }
            }
            for (int i = 0; i < showTask.gonghui_wupin.Length; i++) {
                Rect tempRect = new Rect(xtemp + c * X_92, Ytemp + ytemp + l * X_92, X_92, X_92);
                Graphics.DrawRewardInfo(tempRect, showTask.gonghui_wupin[i], false);
                if (GUI.Button(tempRect, string.Empty, GUIStyle.none) && sliderControl2.IsClick) Control.guiManager.OpenGUI(new PropsInfoGUI(Control.packageManager.GetPropsByID(showTask.gonghui_wupin[i].id)));
                c++;
                if (c >= REWARD_COUNT_PER_LINE) {
                    l++;
                    c = 0;
                    xtemp = X_27;
                    ytemp += Y_12;
                }
            }
            // The scroll height adds the reward rows and their gaps to the goal and reward title sections above them.
            // With 7 rewards, reward_lines is (7+5)/5 = 2, so 2 * X_92 plus the line gaps is added.
            Ytemp += ytemp + X_92 * reward_lines;
            // Sizing happens on the measuring pass only. sideHeight2 is clamped to at least the
            // viewport height, and Action feeds it to sliderControl2 from then on.
            if (flagCalc) {
                flagCalc = false;
                if (Ytemp < guiRes.rects[16].height) {
                    sideHeight2 = guiRes.rects[16].height;
                } else {
                    sideHeight2 = Ytemp;
                }
            }

            GUI.EndGroup();
            GUI.EndGroup();

            // The accept button is drawn only while the shown task is still in STATE_NONE.
            if (showTask.state == Task.STATE_NONE && GUI.Button(guiRes.rects[25], "接受", CommonStyle.buttonStyle)) { GUIEvent((int)GUIEventType.BUTTON4); }
            if (sliderControl2.IsNeedDrawBar) GUI.Label(sliderControl2.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);  //推动sliderbar出现
        }

        if (sliderControl1.IsNeedDrawBar) GUI.Label(sliderControl1.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);  //推动sliderbar出现


        Graphics.DrawFlyString();
    }

    /// <summary>
    /// Must run whenever showTask changes. It resizes height_2 to the new task_event count, which
    /// the drawing loop indexes by, and arms the measuring pass in the next Window.
    /// </summary>
    void CalcContentHeight() {
        flagCalc = true;
        height_1 = 0;
        height_2 = new float[showTask.task_event.Length];
        height_3 = 0;
        reward_lines = 0;
    }
    void DrawTaskGroupLabel(string showStr, int loopCount) {
        GUI.DrawTexture(new Rect(rect_1.x, rect_1.y + loopCount * item_height, rect_1.width, rect_1.height), guiRes.images[17]);
        GUI.DrawTexture(new Rect(rect_2.x, rect_2.y + loopCount * item_height, rect_2.width, rect_2.height), guiRes.images[18]);
        GUI.Label(new Rect(rect_3.x, rect_3.y + loopCount * item_height, rect_3.width, rect_3.height), showStr, CommonText.str24middleStyles[4]);
    }

    /// <summary>
    /// Draws one list row at row index loopCount for the task with id i. Ids missing from the task
    /// manager draw nothing. The selected row uses taskBtnStyle_2, whose normal and active
    /// backgrounds are swapped, and raises BUTTON3 instead of BUTTON2.
    /// </summary>
    void DrawTaskItemBtn(int i, int loopCount) {
        Task task;
        if (Control.taskManager.tasks.TryGetValue(i, out task)) {
            // Only business and camp tasks get a prefix. Any other type shows an empty title.
            string taskTitle = string.Empty;
            if (task.type == Task.TYPE_BUSINESS) {
                taskTitle = "【商】" + task.name;
            } else if (task.type == Task.TYPE_CAMP) {
                taskTitle = "【阵】" + task.name;
            }
            if (taskIndicator != i) {
                DrawStateIcon(new Rect(rect_4.x, rect_4.y + loopCount * item_height, rect_4.width, rect_4.height), task.state);
                // A row press counts only when sliderControl1 reports IsClick. The id goes through
                // tempCount to GUIEvent.
                if (GUI.Button(new Rect(rect_5.x, rect_5.y + loopCount * item_height, rect_5.width, rect_5.height), string.Empty, taskBtnStyle_1) && sliderControl1.IsClick) {
                    tempCount = i;
                    GUIEvent((int)GUIEventType.BUTTON2);
                }
                GUI.Label(new Rect(rect_6.x, rect_6.y + loopCount * item_height, rect_6.width, rect_6.height), taskTitle, CommonText.str22leftStyles[10]);
            } else {
                DrawStateIcon(new Rect(rect_4.x, rect_4.y + loopCount * item_height, rect_4.width, rect_4.height), task.state);
                if (GUI.Button(new Rect(rect_5.x, rect_5.y + loopCount * item_height, rect_5.width, rect_5.height), string.Empty, taskBtnStyle_2) && sliderControl1.IsClick) {
                    tempCount = i;
                    GUIEvent((int)GUIEventType.BUTTON3);
                }
                GUI.Label(new Rect(rect_6.x, rect_6.y + loopCount * item_height, rect_6.width, rect_6.height), taskTitle, CommonText.str22leftStyles[10]);
            }
        }
    }

    /// <summary>
    /// Any state other than the three listed draws no icon.
    /// </summary>
    void DrawStateIcon(Rect rect, byte state) {
        if (state == Task.STATE_NONE) {
            GUI.DrawTexture(rect, stateNoneTex);
        } else if (state == Task.STATE_ACCEPTED) {
            GUI.DrawTexture(rect, stateAcceptedTex);
        } else if (state == Task.STATE_FINISHED) {
            GUI.DrawTexture(rect, stateFinishedTex);
        }
    }

    public int CurrentClickButton() { return currentclientbtnIndex; }
    public void DrawHintBox(Rect targetposition, bool showme, HintType type) {

    }
    public GuiData GetGUIData() { return gdata; }
    /// <summary>
    /// The event type is recorded in the GUI manager even when the window lacks focus, but the
    /// switch is skipped in that case.
    /// </summary>
    public void GUIEvent(int eventType) {
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus) return;
        switch (eventType) {
            case (int)GUIEventType.BUTTON1:
                Control.guiManager.CloseGUI(GUIDef.GUI_BusinessRewardGUI);
                break;
            case (int)GUIEventType.BUTTON2:     //按下选中
                // Selects the pressed row's task and rearms measuring. The detail pane is then
                // resized on the next Draw.
                taskIndicator = tempCount;
                Control.taskManager.tasks.TryGetValue(taskIndicator, out showTask);
                CalcContentHeight();
                break;
            case (int)GUIEventType.BUTTON3: //按下取消
                //整个GUI仅显示进度数量，这里不能设置标记
                break;
            case (int)GUIEventType.BUTTON4: //接受
                // Uses showTask.id. The button that raises this event is drawn only while showTask
                // is non-null.
                Control.taskManager.AcceptTask(true, showTask.id, null);
                break;
            default: break;
        }
    }
    /// <summary>
    /// Focus is passed on to both sliders as well as this window's data.
    /// </summary>
    public void SetFoucs(bool ok) { gdata.isFocus = ok; sliderControl1.SetFoucs(ok); sliderControl2.SetFoucs(ok); }
    public void FlyString(string strInfo) {
        // Queues the string with this window's data and an empty rect.
        Graphics.AddStringReadyToFly(strInfo, gdata, new Rect(), 2.0f, 0, null);
    }
}

/*
 * A Unity immediate-mode window lists camp tasks that are still in the none state, lets the player
 * pick one, and shows that task's goals and reward grid with an accept button. Init reads layout
 * rects from a GUIResource, builds styles and sliders, then calls UpdateTaskData to fill the list
 * and select its first entry. Each frame, Action turns the two slider controls into the scroll
 * offsets sliderY1 and sliderY2, and Draw uses those offsets for the list pane and the detail
 * pane. Choosing a task through GUIEvent calls CalcContentHeight, which sets flagCalc, and the
 * next Draw measures the content once and stores sideHeight2. Close frees resources and nulls
 * gdata, after which Action and Draw do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class CampRewardOneGUI:IGUI
{
    private GuiData gdata;
    private GUIResource guiRes;
    private SliderControl sliderControl1;
    private SliderControl sliderControl2;
    private float sliderY1;
    private float sliderY2;
    private float sideHeight1, sideHeight2;
    /// <summary>
    /// Set by CalcContentHeight and cleared at the end of the first detail-pane draw that follows
    /// it; while true, Draw re-measures height_1, height_2, height_3 and reward_lines.
    /// </summary>
    private bool flagCalc;
    private int currentclientbtnIndex = -1;
    /// <summary>
    /// Ids of the listed tasks, in the order the task manager's Values enumeration returns them.
    /// </summary>
    private List<int> campRewardTasks;
    /// <summary>
    /// Id of the selected task, or -1 when the list is empty; it decides which row uses the
    /// pressed-look style.
    /// </summary>
    private int taskIndicator = -1;
    private Texture2D itemTex_1, itemTex_2;
    private GUIStyle taskBtnStyle_1, taskBtnStyle_2;
    private int loopCount;
    /// <summary>
    /// Passes the clicked task id from DrawTaskItemBtn to GUIEvent, which only receives an event
    /// type.
    /// </summary>
    private int tempCount;
    private Task showTask;
    private GUIStyle segmentTitleStyle, textInfoStyle;
    private Rect rect_1, rect_2, rect_3, rect_4, rect_5, rect_6;
    private float item_height;
    
    private Texture2D stateNoneTex, stateAcceptedTex, stateFinishedTex;
    /// <summary>
    /// Fixed pixel spacings pre-scaled by the screen scale factors, so every layout sum below is
    /// already in screen units.
    /// </summary>
    private float Y_12 = 12 * Utils.scaleY;
    private float Y_6 = 6 * Utils.scaleY;
    private float X_8 = 8 * Utils.scaleX;
    //每行最多放几个
    private static int REWARD_COUNT_PER_LINE = 5;
    private float height_1;
    /// <summary>
    /// One measured label height per entry of showTask.task_event, indexed the same way; resized in
    /// CalcContentHeight.
    /// </summary>
    private float[] height_2;
    private float height_3;
    /// <summary>
    /// Number of reward rows used for the detail pane's scroll height.
    /// </summary>
    private int reward_lines;
    private float contWidth;

    private float X_27 = 27 * Utils.scaleX;
    private float X_92 = 92 * Utils.scaleX;
    private float X_10 = 10 * Utils.scaleX;

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
         gdata = new GuiData();
         gdata.id = GUIDef.GUI_CampRewardOneGUI;
         guiRes = new GUIResource("RewardGUI", true, -1, -1);
         gdata.x = (int)guiRes.ox;
         gdata.y = (int)guiRes.oy;
         gdata.width = guiRes.width;
         gdata.height = guiRes.height;
         // Rects drawn inside the list pane are converted to be relative to rects[10], because
         // Draw opens a GUI group at rects[10].
         rect_1 = new Rect(guiRes.rects[17].x - guiRes.rects[10].x, guiRes.rects[17].y - guiRes.rects[10].y, guiRes.rects[17].width, guiRes.rects[17].height);
         rect_2 = new Rect(guiRes.rects[18].x - guiRes.rects[10].x, guiRes.rects[18].y - guiRes.rects[10].y, guiRes.rects[18].width, guiRes.rects[18].height);
         rect_3 = new Rect(guiRes.rects[6].x - guiRes.rects[10].x, guiRes.rects[6].y - guiRes.rects[10].y, guiRes.rects[6].width, guiRes.rects[6].height);
         rect_4 = new Rect(guiRes.rects[11].x - guiRes.rects[10].x, guiRes.rects[11].y - guiRes.rects[10].y, guiRes.rects[11].width, guiRes.rects[11].height);
         rect_5 = new Rect(guiRes.rects[7].x - guiRes.rects[10].x, guiRes.rects[7].y - guiRes.rects[10].y, guiRes.rects[7].width, guiRes.rects[7].height);
         rect_6 = new Rect(guiRes.rects[29].x - guiRes.rects[10].x, guiRes.rects[29].y - guiRes.rects[10].y, guiRes.rects[29].width, guiRes.rects[29].height);
         // Vertical pitch of one list row; row n is drawn at its base rect's y plus n times this
         // value.
         item_height = guiRes.rects[7].height;
         campRewardTasks = new List<int>();
         itemTex_1 = (Texture2D)Resources.Load("UI/sys1_shurukuang", typeof(Texture2D));
         itemTex_2 = (Texture2D)Resources.Load("UI/sys1_shurukuang_down", typeof(Texture2D));
         taskBtnStyle_1 = new GUIStyle();
         taskBtnStyle_1.normal.background = itemTex_1;
         taskBtnStyle_1.active.background = itemTex_2;
         taskBtnStyle_2 = new GUIStyle();
         // Textures are swapped against taskBtnStyle_1, so the selected row shows the down texture
         // while not pressed.
         taskBtnStyle_2.normal.background = itemTex_2;
         taskBtnStyle_2.active.background = itemTex_1;
         segmentTitleStyle = new GUIStyle();
         segmentTitleStyle.normal.textColor = new Color(0.5f, 0.34f, 0.14f); /////7F5724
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

         // Must run after campRewardTasks, guiRes and item_height are set, because it fills the
         // list, sizes it and selects a task.
         UpdateTaskData();

         // All three state icons load the same asset, so the icon looks identical for every task
         // state.
         stateNoneTex = (Texture2D)Resources.Load("UI/ui_hongbao_wenhao", typeof(Texture2D));
         stateAcceptedTex = (Texture2D)Resources.Load("UI/ui_hongbao_wenhao", typeof(Texture2D));
         stateFinishedTex = (Texture2D)Resources.Load("UI/ui_hongbao_wenhao", typeof(Texture2D));
         contWidth = guiRes.rects[16].width;
         // Slider rects add gdata.x and gdata.y, which puts them in window-origin coordinates
         // rather than the group-relative coordinates used while drawing.
         sliderControl1 = new SliderControl(new Rect(guiRes.rects[10].x + gdata.x, guiRes.rects[10].y + gdata.y, guiRes.rects[10].width, guiRes.rects[10].height), Control.inputManager, gdata, guiRes.rects[5].width, 0);
         sliderControl2 = new SliderControl(new Rect(guiRes.rects[16].x + gdata.x, guiRes.rects[16].y + gdata.y, guiRes.rects[16].width, guiRes.rects[16].height), Control.inputManager, gdata, guiRes.rects[5].width, 0);
   }

    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
         // gdata is nulled first; Action and Draw check it for null and stop doing anything after
         // Close.
         gdata = null;
         if (guiRes != null)
         {
             guiRes.Free();
             guiRes = null;
         }
         campRewardTasks.Clear();
         campRewardTasks = null;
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
         sliderControl1 = null;
         sliderControl2 = null;
    }

    public void Action()
    {
        if (gdata != null)
        {
            if (gdata.isShow)
            {
                // The total content heights sideHeight1 and sideHeight2 are handed to the sliders,
                // which return the vertical offsets Draw applies to the inner groups.
                sliderY1 = sliderControl1.SliderUpDown(sideHeight1, 0, false);
                sliderY2 = sliderControl2.SliderUpDown(sideHeight2, 0, false);
            }
        }
    }
    public void UpdateTaskData()
    {
        // The list is cleared before it is rebuilt, so calling this again refreshes it without
        // duplicating ids.
        campRewardTasks.Clear();
        foreach (Task task in Control.taskManager.tasks.Values)
        {
            // Only camp tasks still in the none state are kept, and of those only tasks whose
            // required camp is camp one or all camps.
            if (task.type == Task.TYPE_CAMP && task.state == Task.STATE_NONE)
            {
                if (task.xuqiu_zhenying == Task.CAMP_ONE || task.xuqiu_zhenying == Task.CAMP_ALL)
                {
                    campRewardTasks.Add(task.id);
                }
            }
        }
        // Heights are computed before a task is selected; selection then resets the detail-pane
        // measurements.
        CalcTaskListHeight();
        SelectTask();
    }
    private void CalcTaskListHeight()
    {
        // Both scroll offsets are reset to the top whenever the list is rebuilt.
        sliderY1 = 0;
        sliderY2 = 0;
        float listHeight = 0;
        // The extra row is the progress header drawn at row 0. For example, 3 tasks with a row
        // height of 60 give 240; with a 400-high panel, sideHeight1 becomes 400, the panel height.
        listHeight = (campRewardTasks.Count + 1) * item_height;
        if (listHeight < guiRes.rects[10].height)
        {
            sideHeight1 = guiRes.rects[10].height;
        }
        else
        {
            sideHeight1 = listHeight;
        }
    }
    private void SelectTask()
    {
        // The first listed task is selected by default; with an empty list the lookup uses -1, and
        // CalcContentHeight runs only if the lookup succeeds.
        taskIndicator = -1;

        if (campRewardTasks.Count > 0)
        {
            taskIndicator = campRewardTasks[0];
        }
        if (Control.taskManager.tasks.TryGetValue(taskIndicator, out showTask))
        {
            CalcContentHeight();
        }
    }

    public void Draw()
    {
        if (gdata != null)
        {
            if (gdata.isShow)
            {
                // The group origin is the window position, so guiRes rects are window-relative
                // inside it.
                GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
                Window(gdata.id);
                GUI.EndGroup();
            }
        }
    }
    private void Window(int windowID)
    {
        // Returns at once after the close event so nothing else is drawn in the same pass.
        if (GUI.Button(guiRes.rects[38], string.Empty, CommonStyle.returnButtonStyle))
        {
            GUIEvent(1);
            return;
        }
        GUI.DrawTexture(guiRes.rects[49], guiRes.images[49]);
        GUI.Label(guiRes.rects[65], Task.CAMP_TYPE_NAMES[Task.CAMP_ONE], CommonText.str24middleStyles[0]);
        GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[14]);
        GUI.BeginGroup(guiRes.rects[10]);
        // The inner group is shifted by sliderY1 and enlarged by sideHeight1, so rows beyond the
        // visible panel scroll through the clipped outer group.
        GUI.BeginGroup(new Rect(0, sliderY1, guiRes.rects[10].width, guiRes.rects[10].height + sideHeight1));
        // Row index: 0 is the progress header and tasks occupy rows 1 and up, matching the +1 in
        // CalcTaskListHeight.
        loopCount = 0;
        // The header shows accepted versus maximum camp tasks from the task manager.
        DrawTaskGroupLabel(string.Format("当前进度({0}/{1})", Control.taskManager.zhenying_accept, Control.taskManager.zhenying_max), loopCount++);
        foreach (int taskId in campRewardTasks)
        {
            DrawTaskItemBtn(taskId, loopCount++);
        }
        GUI.EndGroup();
        GUI.EndGroup();
        if (showTask != null)
        {
            GUI.BeginGroup(guiRes.rects[16]);
            GUI.BeginGroup(new Rect(0, sliderY2, guiRes.rects[16].width, guiRes.rects[16].height + sideHeight2));
            float contentY = 0;
            //任务目标
            string str_1 = "任务目标";
            // Heights are measured only on the first draw after a selection and reused on later
            // frames.
            if (flagCalc)
            {
                height_1 = segmentTitleStyle.CalcHeight(new GUIContent(str_1), contWidth);
            }
            GUI.Label(new Rect(0, contentY, contWidth, height_1), str_1, segmentTitleStyle);
            GUI.DrawTexture(new Rect(0, contentY + height_1 - rect_2.height, contWidth, rect_2.height), guiRes.images[18]);
            contentY += height_1;
            for (int i = 0; i < showTask.task_event.Length; i++)
            {
                if (flagCalc)
                {
                    height_2[i] = textInfoStyle.CalcHeight(new GUIContent(showTask.task_event[i].show_desc), contWidth);
                }
                // The colour tag is added only for display; the height was measured on the
                // untagged text.
                GUI.Label(new Rect(0, contentY, contWidth, height_2[i]), "<color=#327f91>" + showTask.task_event[i].show_desc + "</color>", textInfoStyle);
                contentY += height_2[i];
            }
            //任务奖励
            string str_3 = "任务奖励";
            if (flagCalc)
            {
                height_3 = segmentTitleStyle.CalcHeight(new GUIContent(str_3), contWidth);
            }
            GUI.Label(new Rect(0, contentY, contWidth, height_3), str_3, segmentTitleStyle);
            GUI.DrawTexture(new Rect(0, contentY + height_3 - rect_2.height, contWidth, rect_2.height), guiRes.images[18]);
            contentY += height_3;

            if (flagCalc)
            {
                // Integer division of (n + 5) by 5 gives n / 5 + 1: 7 rewards give 12 / 5 = 2
                // lines, 10 rewards give 3, and 0 rewards give 1.
                reward_lines = (showTask.jiangli_shuzhi.Length + showTask.jiangli_wupin.Length+showTask.gonghui_shuzhi.Length + showTask.gonghui_wupin.Length + REWARD_COUNT_PER_LINE) / REWARD_COUNT_PER_LINE;
            }
            int i2 = 0;
            int j = 0;
            // The cell x is cellX + j * X_92 and the y is contentY + rowGapY + i2 * X_92. Numeric
            // reward loops add X_10 to cellX per cell, but item loops do not. For example, the
            // third numeric cell on a row has x = (27 + 20 + 184) scaled = 231 scaled.
            float cellX = X_27;
            // Each wrapped row adds another Y_12, so row k sits (k + 1) * Y_12 below contentY plus
            // k cell heights.
            float rowGapY = Y_12;
            for (int i = 0; i < showTask.jiangli_shuzhi.Length; i++)
            {
                Rect rect = new Rect(cellX + j * X_92, contentY + rowGapY + i2 * X_92, X_92, X_92);
                GUI.DrawTexture(rect, CommonTexture2.PropsBGSquare);
                // The economic icon array is indexed directly by the reward id.
                GUI.DrawTexture(rect, CommonTexture2.EconomicIcon[showTask.jiangli_shuzhi[i].id]);
                GUI.Label(rect, showTask.jiangli_shuzhi[i].iNum.ToString(), CommonText.str20lowerrightStyles[0]);
                cellX += X_10;
                j++;
                // The counters j, i2, cellX and rowGapY carry across all four loops, so the reward
                // groups share one continuous grid.
                if (j >= REWARD_COUNT_PER_LINE)
                {
                    i2++;
                    j = 0;
                    cellX = X_27;
                    rowGapY += Y_12;
                }
            }
            for (int i = 0; i < showTask.jiangli_wupin.Length; i++)
            {
                Rect rect = new Rect(cellX + j * X_92, contentY + rowGapY + i2 * X_92, X_92, X_92);
                Graphics.DrawRewardInfo(rect, showTask.jiangli_wupin[i], false);
                // The item info window opens only when the button is hit and sliderControl2 also
                // reports a click.
                if (GUI.Button(rect, string.Empty, GUIStyle.none) && sliderControl2.IsClick)
                {
                    Control.guiManager.OpenGUI(new PropsInfoGUI(Control.packageManager.GetPropsByID(showTask.jiangli_wupin[i].id)));
                }
                j++;
                if (j >= REWARD_COUNT_PER_LINE)
                {
                    i2++;
                    j = 0;
                    cellX = X_27;
                    rowGapY += Y_12;
                }
            }
            // Guild numeric rewards are drawn through DrawRewardInfo rather than the economic icon
            // array, but still take the X_10 step.
            for (int i = 0; i < showTask.gonghui_shuzhi.Length; i++)
            {
                Rect rect = new Rect(cellX + j * X_92, contentY + rowGapY + i2 * X_92, X_92, X_92);
                Graphics.DrawRewardInfo(rect, showTask.gonghui_shuzhi[i], false);
                cellX += X_10;
                j++;
                if (j >= REWARD_COUNT_PER_LINE)
                {
                    i2++;
                    j = 0;
                    cellX = X_27;
                    rowGapY += Y_12;
                }
            }
            for (int i = 0; i < showTask.gonghui_wupin.Length; i++)
            {
                Rect rect = new Rect(cellX + j * X_92, contentY + rowGapY + i2 * X_92, X_92, X_92);
                Graphics.DrawRewardInfo(rect, showTask.gonghui_wupin[i], false);
                if (GUI.Button(rect, string.Empty, GUIStyle.none) && sliderControl2.IsClick)
                {
                    Control.guiManager.OpenGUI(new PropsInfoGUI(Control.packageManager.GetPropsByID(showTask.gonghui_wupin[i].id)));
                }
                j++;
                if (j >= REWARD_COUNT_PER_LINE)
                {
                    i2++;
                    j = 0;
                    cellX = X_27;
                    rowGapY += Y_12;
                }
            }

            // The scroll height is the title and goal heights above the grid plus the reward grid,
            // reward_lines times one cell height and its line spacing.
            contentY += (X_92 + Y_12) * reward_lines;
            // Runs once per selection, after every measured height and reward_lines have been set
            // in this same pass; sideHeight2 becomes the larger of the content height and the pane
            // height.
            if (flagCalc)
            {
                flagCalc = false;
                if (contentY < guiRes.rects[16].height)
                {
                    sideHeight2 = guiRes.rects[16].height;
                }
                else
                {
                    sideHeight2 = contentY;
                }
            }
            GUI.EndGroup();
            GUI.EndGroup();
            // The accept button appears only while the shown task is still in the none state.
            if (showTask.state == Task.STATE_NONE)
            {
                if (GUI.Button(guiRes.rects[25], ("接受"), CommonStyle.buttonStyle))
                {
                    GUIEvent(4);
                }
            }
            if (sliderControl2.IsNeedDrawBar)
            {
                // The slider bar rect is in window-origin coordinates, so gdata.x and gdata.y are
                // subtracted before drawing inside the window group.
                GUI.Label(new Rect(sliderControl2.SliderBarRect().x - gdata.x, sliderControl2.SliderBarRect().y - gdata.y, sliderControl2.SliderBarRect().width, sliderControl2.SliderBarRect().height), "", CommonStyle.sliderBarStyle);
            }
        }
        if (sliderControl1.IsNeedDrawBar)
        {
            GUI.Label(new Rect(sliderControl1.SliderBarRect().x - gdata.x, sliderControl1.SliderBarRect().y - gdata.y, sliderControl1.SliderBarRect().width, sliderControl1.SliderBarRect().height), "", CommonStyle.sliderBarStyle);
        }
    }
    private void CalcContentHeight()
    {
        // Resets the cached measurements and sets flagCalc, so the next Draw recomputes them for
        // the newly chosen showTask.
        flagCalc = true;
        height_1 = 0;
        // The array length matches the task's events, so the indices used in Draw stay in range
        // for this task.
        height_2 = new float[showTask.task_event.Length];
        height_3 = 0;
        reward_lines = 0;
    }

    private void DrawTaskGroupLabel(string showStr, int loopCount)
    {
        // Header art and text are offset by loopCount rows, just like the task buttons.
        GUI.DrawTexture(new Rect(rect_1.x, rect_1.y + loopCount * item_height, rect_1.width, rect_1.height), guiRes.images[17]);
        GUI.DrawTexture(new Rect(rect_2.x, rect_2.y + loopCount * item_height, rect_2.width, rect_2.height), guiRes.images[18]);
        GUI.Label(new Rect(rect_3.x, rect_3.y + loopCount * item_height, rect_3.width, rect_3.height), showStr, CommonText.str24middleStyles[4]);
    }
    private void DrawTaskItemBtn(int i, int loopCount)
    {
        Task task;
        if (Control.taskManager.tasks.TryGetValue(i, out task))
        {
            string showName = string.Empty;
            // Only business and camp types get a prefix; for any other type, showName stays empty.
            if (task.type == Task.TYPE_BUSINESS)
            {
                showName = "【商】" + task.name;
            }
            else if (task.type == Task.TYPE_CAMP)
            {
                showName = "【阵】" + task.name;
            }
            // Unselected rows raise event 2, which selects the task; the selected row raises event
            // 3, which GUIEvent ignores.
            if (taskIndicator != i)
            {
                DrawStateIcon(new Rect(rect_4.x, rect_4.y + loopCount * item_height, rect_4.width, rect_4.height), task.state);
                if (GUI.Button(new Rect(rect_5.x, rect_5.y + loopCount * item_height, rect_5.width, rect_5.height), string.Empty, taskBtnStyle_1))
                {
                    if (sliderControl1.IsClick)
                    {
                        tempCount = i;
                        GUIEvent(2);
                    }
                }
                GUI.Label(new Rect(rect_6.x, rect_6.y + loopCount * item_height, rect_6.width, rect_6.height), showName, CommonText.str22leftStyles[10]);
            }
            else
            {
                DrawStateIcon(new Rect(rect_4.x, rect_4.y + loopCount * item_height, rect_4.width, rect_4.height), task.state);
                if (GUI.Button(new Rect(rect_5.x, rect_5.y + loopCount * item_height, rect_5.width, rect_5.height), string.Empty, taskBtnStyle_2))
                {
                    if (sliderControl1.IsClick)
                    {
                        tempCount = i;
                        GUIEvent(3);
                    }
                }
                GUI.Label(new Rect(rect_6.x, rect_6.y + loopCount * item_height, rect_6.width, rect_6.height), showName, CommonText.str22leftStyles[10]);
            }
        }
    }
    /// <summary>
    /// A state other than the three listed draws no icon.
    /// </summary>
    private void DrawStateIcon(Rect rect, byte state)
    {
        if (state == Task.STATE_NONE)
        {
            GUI.DrawTexture(rect, stateNoneTex);
        }
        else if (state == Task.STATE_ACCEPTED)
        {
            GUI.DrawTexture(rect, stateAcceptedTex);
        }
        else if (state == Task.STATE_FINISHED)
        {
            GUI.DrawTexture(rect, stateFinishedTex);
        }
    }

    public int CurrentClickButton()
    {
        return currentclientbtnIndex;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }

    public void GUIEvent(int eventType)
    {
        // The event type is recorded before the focus check, so it is stored even when an
        // unfocused window ignores the event.
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus)
        {
            return;
        }
        switch (eventType)
        {
            case 1:
                Control.guiManager.CloseGUI(GUIDef.GUI_CampRewardOneGUI);
                break;
            case 2:
                // The stored id becomes the selection, showTask is looked up again, and the cached
                // heights are invalidated for the next draw.
                taskIndicator = tempCount;

                Control.taskManager.tasks.TryGetValue(taskIndicator, out showTask);
                CalcContentHeight();
                break;
            case 3:
                break;
            case 4://接受任务
                // Asks the task manager to accept the task currently shown in the detail pane.
                Control.taskManager.AcceptTask(true, showTask.id, null);
                break;
        }
    }

    public void SetFoucs(bool ok)
    {
        // Focus is passed on to both sliders so they follow this window's focus.
        gdata.isFocus = ok;
        sliderControl1.SetFoucs(ok);
        sliderControl2.SetFoucs(ok);
    }
}

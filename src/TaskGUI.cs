/*
 * Builds and runs a tabbed task window in Unity's immediate-mode GUI. Tab 0 lists TYPE_MAIN_BRANCH
 * tasks, tab 1 TYPE_DAILY, tab 2 TYPE_REWARD and tab 3 TYPE_ACHIEVEMENT, all read from
 * Control.taskManager.tasks. Init must run before Action or Draw: it loads three GUIResource
 * layouts, builds the styles and five SliderControl instances, and fills the id lists for the
 * starting tab. Action runs each update; when the tab has changed it reloads data and resets
 * scroll offsets, then reads the current offsets. Draw renders the active tab, clicks go through
 * GUIEvent as integer codes, and Close frees resources.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务界面
/// </summary>
public class TaskGUI : IGUI
{
    /// <summary>
    /// Holds the window position, size, id and show/focus flags. Init creates it and Close sets it
    /// to null, which is why Draw and Action test it for null before using it.
    /// </summary>
    private GuiData gdata;

    /// <summary>
    /// guiRes_1 is used for the window frame and tabs 0 and 2, guiRes_2 for the achievement tab and
    /// the slider step width, and guiRes_3 for the daily tab.
    /// </summary>
    private GUIResource guiRes_1;
    private GUIResource guiRes_2;
    private GUIResource guiRes_3;

    /// <summary>
    /// toolbarIndex is rewritten by the SelectionGrid in Window on every draw. lastToolbarIndex
    /// names the tab whose data is currently loaded, so Action detects a switch by comparing the
    /// two.
    /// </summary>
    private int toolbarIndex = 0;
    private int lastToolbarIndex;
    /// <summary>
    /// The length of this array bounds the indices that the constructors accept. Each label puts a
    /// newline between its two characters, so it renders on two lines inside the grid.
    /// </summary>
    private string[] toolbarStrings = new string[4] { "剧\n情", "日\n常", "赏\n金", "成\n就" };

    /// <summary>
    /// An out-of-range index is ignored, and the window then opens on tab 0.
    /// </summary>
    public TaskGUI(int index)
    {
        if (index >= 0 && index < this.toolbarStrings.Length)
        {
            this.toolbarIndex = index;
            this.lastToolbarIndex = index;
        }
    }

    /// <summary>
    /// index2 presets the achievement category as a grid index. SelectAchievementTaskList applies
    /// it once and resets it to -1, so it only matters if tab 3 is loaded, either at Init or on a
    /// later switch.
    /// </summary>
    public TaskGUI(int index, int index2)
    {
        if (index >= 0 && index < this.toolbarStrings.Length)
        {
            this.toolbarIndex = index;
            this.lastToolbarIndex = index;
        }
        this.initSelectedAchievement = index2;
    }

    /// <summary>
    /// The tab is chosen from the task's show_type, and any show_type that is not main/branch,
    /// daily or reward lands on tab 3. The task id is kept in tempTaskIndicator so SelectTask shows
    /// this task instead of the first list entry. tempIndex is always 0 to 3 here, so the range
    /// check always passes.
    /// </summary>
    public TaskGUI(Task task)
    {
        int tempIndex;
        if (task.show_type == Task.TYPE_MAIN_BRANCH)
        {
            tempIndex = 0;
        }
        else if (task.show_type == Task.TYPE_DAILY)
        {
            tempIndex = 1;
        }
        else if (task.show_type == Task.TYPE_REWARD)
        {
            tempIndex = 2;
        }
        else
        {
            tempIndex = 3;
        }
        if (tempIndex >= 0 && tempIndex < this.toolbarStrings.Length)
        {
            this.toolbarIndex = tempIndex;
            this.lastToolbarIndex = tempIndex;
        }
        this.tempTaskIndicator = task.id;
    }

    /// <summary>
    /// Adds the three layouts to the GUI manager's resource list. The fields are only assigned in
    /// Init, so this is meaningful only after Init has run.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes_1);
        Control.guiManager.guiResources.Add(guiRes_2);
        Control.guiManager.guiResources.Add(guiRes_3);
    }

    /// <summary>
    /// Spacing in design units, multiplied by Utils.scaleX or Utils.scaleY once when the object is
    /// constructed. For example, with scaleX at 1.5, X_92 is 138 and X_27 is 40.5.
    /// </summary>
    private float Y_12 = 12.0f * Utils.scaleY;
    private float Y_6 = 6.0f * Utils.scaleY;
    private float X_8 = 8.0f * Utils.scaleX;
    private float X_27 = 27.0f * Utils.scaleX;
    private float X_50 = 50.0f * Utils.scaleX;
    private float X_92 = 92.0f * Utils.scaleX;
    private float X_10 = 10.0f * Utils.scaleX;

    public void Init()
    {
        // activeAwardStr is used in the camp reward title in DrawTaskInfo. It is (activeAward + 1)
        // * 100 followed by a full-width percent sign, so an activeAward of 1 gives 200.
        Control.taskManager.activeAward = Control.hordeManager.GetHordeActiveAward();
        Control.taskManager.activeAwardStr = (Control.taskManager.activeAward + 1) * 100 + "％";

        gdata = new GuiData();
        gdata.id = GUIDef.GUI_TaskGUI;

        // gdata takes its origin and size from the first layout. Draw opens a group at that
        // origin, so every layout rect used inside Window is relative to the window.
        guiRes_1 = new GUIResource("TaskGUI_1");
        gdata.x = (int)guiRes_1.ox;
        gdata.y = (int)guiRes_1.oy;
        gdata.width = guiRes_1.width;
        gdata.height = guiRes_1.height;
        guiRes_2 = new GUIResource("TaskGUI_2");
        guiRes_3 = new GUIResource("TaskGUI_3");

        // These row parts are rebased from layout coordinates to coordinates relative to
        // rects[10], because DrawTaskList draws them inside a group that starts at rects[10]. For
        // example, if rects[17] is at (120, 200) and rects[10] is at (100, 150), rect_1 starts at
        // (20, 50).
        rect_1 = new Rect(guiRes_1.rects[17].x - guiRes_1.rects[10].x, guiRes_1.rects[17].y - guiRes_1.rects[10].y, guiRes_1.rects[17].width, guiRes_1.rects[17].height);
        rect_3 = new Rect(guiRes_1.rects[6].x - guiRes_1.rects[10].x, guiRes_1.rects[6].y - guiRes_1.rects[10].y, guiRes_1.rects[6].width, guiRes_1.rects[6].height);
        rect_4 = new Rect(guiRes_1.rects[11].x - guiRes_1.rects[10].x, guiRes_1.rects[11].y - guiRes_1.rects[10].y, guiRes_1.rects[11].width, guiRes_1.rects[11].height);
        rect_5 = new Rect(guiRes_1.rects[7].x - guiRes_1.rects[10].x, guiRes_1.rects[7].y - guiRes_1.rects[10].y, guiRes_1.rects[7].width, guiRes_1.rects[7].height);
        rect_6 = new Rect(guiRes_1.rects[29].x - guiRes_1.rects[10].x, guiRes_1.rects[29].y - guiRes_1.rects[10].y, guiRes_1.rects[29].width, guiRes_1.rects[29].height);

        // Every list row, whether a section label or a task button, is item_height tall. Row n is
        // drawn n * item_height below the first row.
        this.item_height = guiRes_1.rects[17].height;

        // The achievement row parts are rebased in the same way, relative to the scroll area
        // rects[23] of guiRes_2. achieveItemGap is the vertical stride between rows and
        // achieveRewardGap the horizontal stride between reward icons.
        achieveRect_1 = new Rect(guiRes_2.rects[9].x - guiRes_2.rects[23].x, guiRes_2.rects[9].y - guiRes_2.rects[23].y, guiRes_2.rects[9].width, guiRes_2.rects[9].height);
        achieveRect_2 = new Rect(guiRes_2.rects[27].x - guiRes_2.rects[23].x, guiRes_2.rects[27].y - guiRes_2.rects[23].y, guiRes_2.rects[27].width, guiRes_2.rects[27].height);
        achieveRect_3 = new Rect(guiRes_2.rects[28].x - guiRes_2.rects[23].x, guiRes_2.rects[28].y - guiRes_2.rects[23].y, guiRes_2.rects[28].width, guiRes_2.rects[28].height);
        achieveRect_4 = new Rect(guiRes_2.rects[10].x - guiRes_2.rects[23].x, guiRes_2.rects[10].y - guiRes_2.rects[23].y, guiRes_2.rects[10].width, guiRes_2.rects[10].height);
        achieveRect_5 = new Rect(guiRes_2.rects[17].x - guiRes_2.rects[23].x, guiRes_2.rects[17].y - guiRes_2.rects[23].y, guiRes_2.rects[17].width, guiRes_2.rects[17].height);
        achieveItemGap = guiRes_2.rects[11].height;
        achieveRewardGap = guiRes_2.rects[8].width;

        // The id lists must exist before UpdateTaskData or UpdateAchievementTaskData runs, because
        // both clear them first. They are therefore created before the data load below.
        mainTasks = new List<int>();
        branchTasks = new List<int>();
        dailyTasks = new List<int>();
        businessTasks = new List<int>();
        campTasks = new List<int>();
        achievementExperienceTasks = new List<int>();
        achievementProgressTasks = new List<int>();
        achievementUpgradeTasks = new List<int>();
        achievementInteractTasks = new List<int>();

        itemTex_2 = (Texture2D)Resources.Load("UI/ui_guangxiao8", typeof(Texture2D));

        // taskBtnStyle_1 only sets an active background, so a task button is invisible except
        // while pressed. textInfoStyle wraps words, which lets CalcHeight in the detail panels
        // return multi-line heights for long descriptions.
        taskBtnStyle_1 = new GUIStyle();
        taskBtnStyle_1.active.background = itemTex_2;
        segmentTitleStyle = new GUIStyle();
        segmentTitleStyle.normal.textColor = Color.white;
        segmentTitleStyle.font = CommonFont.commonFont;
        segmentTitleStyle.fontSize = CommonFont.Size26;
        segmentTitleStyle.alignment = TextAnchor.MiddleLeft;
        segmentTitleStyle.padding = new RectOffset((int)X_27, 0, (int)Y_12, (int)Y_6);
        textInfoStyle = new GUIStyle();
        textInfoStyle.normal.textColor = Color.gray;
        textInfoStyle.alignment = TextAnchor.MiddleLeft;
        textInfoStyle.font = CommonFont.commonFont;
        textInfoStyle.fontSize = CommonFont.Size20;
        textInfoStyle.wordWrap = true;
        textInfoStyle.padding = new RectOffset((int)X_50, (int)X_8, (int)X_8, (int)X_8);
        // Tab 3 loads the achievement lists instead of the task lists. Both paths compute heights
        // from the layouts and rects set above, so those lines must come first.
        if (toolbarIndex != 3)
        {
            UpdateTaskData();
        }
        else
        {
            UpdateAchievementTaskData();
            Control.taskManager.RefreshCompete(true);
        }

        baoxiang_dakai = (Texture2D)Resources.Load("UI/ui_baoxiang_kai", typeof(Texture2D));
        baoxiang_guanbi = (Texture2D)Resources.Load("UI/ui_baoxiang_guan", typeof(Texture2D));
        stateAcceptedTex = (Texture2D)Resources.Load("UI/ui_wenhao_hui", typeof(Texture2D));
        stateFinishedTex = (Texture2D)Resources.Load("UI/ui_wenhao-1", typeof(Texture2D));
        stateUnAccepteTex = (Texture2D)Resources.Load("UI/ui_tanhao", typeof(Texture2D));

        // contWidth, the width of the detail panel, is the wrap width for every CalcHeight call in
        // both detail panels.
        contWidth = guiRes_1.rects[16].width;

        // Each slider receives its area in screen coordinates (layout rect plus window origin),
        // unlike the group-relative rects used for drawing. The last argument is 1.0 for the two
        // list areas and the width of guiRes_2.rects[19] for the detail and achievement areas.
        sliderControl1 = new SliderControl(new Rect(guiRes_1.rects[10].x + gdata.x, guiRes_1.rects[10].y + gdata.y, guiRes_1.rects[10].width, guiRes_1.rects[10].height), Control.inputManager, gdata, 1.0f);
        sliderControl2 = new SliderControl(new Rect(guiRes_1.rects[16].x + gdata.x, guiRes_1.rects[16].y + gdata.y, guiRes_1.rects[16].width, guiRes_1.rects[16].height), Control.inputManager, gdata, guiRes_2.rects[19].width);
        sliderControl4 = new SliderControl(new Rect(guiRes_2.rects[23].x + gdata.x, guiRes_2.rects[23].y + gdata.y, guiRes_2.rects[23].width, guiRes_2.rects[23].height), Control.inputManager, gdata, guiRes_2.rects[19].width);
        sliderControl5 = new SliderControl(new Rect(guiRes_3.rects[10].x + gdata.x, guiRes_3.rects[10].y + gdata.y, guiRes_3.rects[10].width, guiRes_3.rects[10].height), Control.inputManager, gdata, 1.0f);
        sliderControl6 = new SliderControl(new Rect(guiRes_3.rects[16].x + gdata.x, guiRes_3.rects[16].y + gdata.y, guiRes_3.rects[16].width, guiRes_3.rects[16].height), Control.inputManager, gdata, guiRes_2.rects[19].width);

        // Must follow the guiRes_3 load, because shiftx is derived from its rects.
        CalcDailyRewardBtnsPosition();
    }

    /// <summary>
    /// Only sets the show flag; gdata must already have been created by Init.
    /// </summary>
    public void Open()
    {
        gdata.isShow = true;
    }

    /// <summary>
    /// Frees the three layouts, unloads textures and drops the lists and styles. Afterwards gdata
    /// is null, so Draw and Action return without doing anything.
    /// </summary>
    public void Close()
    {
        gdata = null;
        if (guiRes_1 != null)
        {
            guiRes_1.Free();
            guiRes_1 = null;
        }
        if (guiRes_2 != null)
        {
            guiRes_2.Free();
            guiRes_2 = null;
        }
        if (guiRes_3 != null)
        {
            guiRes_3.Free();
            guiRes_3 = null;
        }
        toolbarIndex = 0;
        lastToolbarIndex = 0;
        toolbarStrings = null;
        // Clear empties the list object itself, so any other reference to it, such as
        // achievementShowList before it is nulled, also sees an empty list.
        mainTasks.Clear();
        mainTasks = null;
        branchTasks.Clear();
        branchTasks = null;
        dailyTasks.Clear();
        dailyTasks = null;
        businessTasks.Clear();
        businessTasks = null;
        campTasks.Clear();
        campTasks = null;
        achievementExperienceTasks.Clear();
        achievementExperienceTasks = null;
        achievementProgressTasks.Clear();
        achievementProgressTasks = null;
        achievementUpgradeTasks.Clear();
        achievementUpgradeTasks = null;
        achievementInteractTasks.Clear();
        achievementInteractTasks = null;
        achievementShowList = null;
        Resources.UnloadAsset(itemTex_2);
        itemTex_2 = null;
        taskBtnStyle_1 = null;
        showTask = null;
        segmentTitleStyle = null;
        textInfoStyle = null;
        Resources.UnloadAsset(baoxiang_dakai);
        baoxiang_dakai = null;
        Resources.UnloadAsset(baoxiang_guanbi);
        baoxiang_guanbi = null;
        Resources.UnloadAsset(stateAcceptedTex);
        stateAcceptedTex = null;
        Resources.UnloadAsset(stateFinishedTex);
        stateFinishedTex = null;
        sliderControl1 = null;
        sliderControl2 = null;
        sliderControl4 = null;
        sliderControl5 = null;
        sliderControl6 = null;
    }

    /// <summary>
    /// Runs only while the window is shown and focused. On a tab switch it plays a sound, zeroes
    /// that tab's scroll offsets and reloads its data; tab 3 also calls RefreshCompete(true). After
    /// that, every call reads the active tab's scroll offsets, passing the content heights computed
    /// earlier as the scroll range.
    /// </summary>
    public void Action()
    {
        if (gdata != null && gdata.isShow && gdata.isFocus)
        {
            // Window changes toolbarIndex during Draw, so the reload happens on the next Action.
            // Any Draw in between renders the new tab using the data loaded for the old one.
            if (toolbarIndex != lastToolbarIndex)
            {
                Control.audioManager.PlaySound("yx_ui_tabqiehuan");
                lastToolbarIndex = toolbarIndex;
                if (toolbarIndex == 0 || toolbarIndex == 2)
                {
                    sliderY1 = 0;
                    sliderY2 = 0;
                    UpdateTaskData();
                }
                else if (toolbarIndex == 1)
                {
                    sliderY5 = 0;
                    sliderY6 = 0;
                    UpdateTaskData();
                }
                else
                {
                    sliderY4 = 0;
                    UpdateAchievementTaskData();
                    Control.taskManager.RefreshCompete(true);
                }
            }

            // The values returned by SliderUpDown become the y origin of the scrolled inner groups
            // in the draw methods.
            if (toolbarIndex == 0 || toolbarIndex == 2)
            {
                sliderY1 = this.sliderControl1.SliderUpDown(this.sideHeight1);
                sliderY2 = this.sliderControl2.SliderUpDown(this.sideHeight2);
            }
            else if (toolbarIndex == 1)
            {
                sliderY5 = this.sliderControl5.SliderUpDown(this.sideHeight5);
                sliderY6 = this.sliderControl6.SliderUpDown(this.sideHeight6);
            }
            else
            {
                sliderY4 = this.sliderControl4.SliderUpDown(this.sideHeight4);
            }
        }
    }

    /// <summary>
    /// Scroll offsets per area: 1 and 2 are the list and detail areas of tabs 0 and 2, 5 and 6 are
    /// the same areas on tab 1, and 4 is the achievement list. Each one becomes the y of an inner
    /// GUI group.
    /// </summary>
    private float sliderY1 = 0.0f;
    private float sliderY2 = 0.0f;
    private float sliderY4 = 0.0f;
    private float sliderY5 = 0.0f;
    private float sliderY6 = 0.0f;

    private SliderControl sliderControl1;
    private SliderControl sliderControl2;
    private SliderControl sliderControl4;
    private SliderControl sliderControl5;
    private SliderControl sliderControl6;

    /// <summary>
    /// Content heights, used as scroll ranges and as the extra height of the inner groups.
    /// sideHeight1, 2, 5 and 6 are raised to at least the visible area when computed; sideHeight4
    /// is simply the number of rows times achieveItemGap.
    /// </summary>
    private float sideHeight1 = 0;
    private float sideHeight2 = 0;
    private float sideHeight4 = 0;
    private float sideHeight5 = 0;
    private float sideHeight6 = 0;

    /// <summary>
    /// CalcContentHeight sets this when a new task is shown. The next DrawTaskInfo or DrawTaskInfo2
    /// pass measures the text heights and reward line count, stores them, and clears the flag, so
    /// later frames reuse the cached sizes.
    /// </summary>
    private bool flagCalc = false;
    private List<int> mainTasks;
    private List<int> branchTasks;
    private List<int> dailyTasks;
    private List<int> businessTasks;
    private List<int> campTasks;
    private List<int> achievementExperienceTasks;
    private List<int> achievementProgressTasks;
    private List<int> achievementUpgradeTasks;
    private List<int> achievementInteractTasks;
    /// <summary>
    /// achievementShowList refers to one of the four achievement lists rather than copying it. It
    /// stays null until a category with entries, or a preset category, is selected.
    /// </summary>
    private List<int> achievementShowList;

    /// <summary>
    /// selectedAchievement is a SelectionGrid index equal to an achievement type constant minus 2.
    /// lastSelectedAchievement lets DrawAchievementUI notice when the user picks another category.
    /// </summary>
    private int selectedAchievement = -1;
    private int initSelectedAchievement = -1;
    private int lastSelectedAchievement;
    private Texture2D itemTex_2;

    private GUIStyle taskBtnStyle_1;
    /// <summary>
    /// loopCount numbers the rows while a list is drawn. tempCount carries the clicked task id from
    /// DrawTaskItemBtn to GUIEvent(2).
    /// </summary>
    private int loopCount;
    private int tempCount;

    /// <summary>
    /// 当前显示任务及其描述
    /// </summary>
    private int taskIndicator = -1;
    /// <summary>
    /// tempTaskIndicator is a task id requested by the Task constructor; SelectTask prefers it once
    /// and then resets it to -1. showTask is the task drawn in the detail panel, or null when none
    /// is selected.
    /// </summary>
    private int tempTaskIndicator = -1;
    private Task showTask;
    private GUIStyle segmentTitleStyle;
    private GUIStyle textInfoStyle;
    /// <summary>
    /// These row parts are relative to the list area, as they are used: rect_1 is the section label
    /// background, rect_3 the label text, rect_4 the state icon, rect_5 the row button and rect_6
    /// the task name.
    /// </summary>
    private Rect rect_1;
    private Rect rect_3;
    private Rect rect_4;
    private Rect rect_5;
    private Rect rect_6;
    private float item_height;

    private Rect achieveRect_1;
    private Rect achieveRect_2;
    private Rect achieveRect_3;
    private Rect achieveRect_4;
    private Rect achieveRect_5;
    private float achieveItemGap;
    private float achieveRewardGap;

    /// <summary>
    /// 更新任务数据
    /// </summary>
    public void UpdateTaskData()
    {
        // All five task lists are cleared, not only the current tab's, so entries from a previous
        // tab never linger.
        mainTasks.Clear();
        branchTasks.Clear();
        dailyTasks.Clear();
        businessTasks.Clear();
        campTasks.Clear();
        byte showType = 1;
        if (toolbarIndex == 0)
        {
            showType = Task.TYPE_MAIN_BRANCH;
        }
        else if (toolbarIndex == 1)
        {
            showType = Task.TYPE_DAILY;
        }
        else if (toolbarIndex == 2)
        {
            showType = Task.TYPE_REWARD;
        }
        List<Task> firstSorted = new List<Task>();
        List<Task> secondSorted = new List<Task>();
        // Each task enters at most one working list, and only if its show_type matches the tab. On
        // the story tab, TYPE_MAIN tasks go to the first list and the rest to the second. All
        // daily tasks go to the first list. On the reward tab, TYPE_BUSINESS tasks go to the first
        // list and the rest to the second.
        foreach (Task task in Control.taskManager.tasks.Values)
        {
            if (task.show_type == Task.TYPE_MAIN_BRANCH && task.show_type == showType)
            {
                if (task.type == Task.TYPE_MAIN)
                {
                    firstSorted.Add(task);
                }
                else
                {
                    secondSorted.Add(task);
                }
            }
            else if (task.show_type == Task.TYPE_DAILY && task.show_type == showType)
            {
                firstSorted.Add(task);
            }
            else if (task.show_type == Task.TYPE_REWARD && task.show_type == showType)
            {
                if (task.type == Task.TYPE_BUSINESS)
                {
                    firstSorted.Add(task);
                }
                else
                {
                    secondSorted.Add(task);
                }
            }

        }
        // SortWithTaskState turns each working list into the matching id field list, in the order
        // it produces. Only the current tab's lists are filled; the others stay empty.
        if (toolbarIndex == 0)
        {
            Control.taskManager.SortWithTaskState(firstSorted, mainTasks);
            Control.taskManager.SortWithTaskState(secondSorted, branchTasks);
        }
        else if (toolbarIndex == 1)
        {
            Control.taskManager.SortWithTaskState(firstSorted, dailyTasks);
        }
        else if (toolbarIndex == 2)
        {
            Control.taskManager.SortWithTaskState(firstSorted, businessTasks);
            Control.taskManager.SortWithTaskState(secondSorted, campTasks);
        }
        // The list height must be known before SelectTask, and SelectTask triggers a fresh
        // measurement of the detail panel for the chosen task.
        CalcTaskListHeight();
        SelectTask();
    }

    /// <summary>
    /// Splits TYPE_ACHIEVEMENT tasks by chengjiu_type into four category lists; tasks with any
    /// other chengjiu_type are not shown. SelectAchievementTaskList then decides which category to
    /// display.
    /// </summary>
    public void UpdateAchievementTaskData()
    {
        achievementExperienceTasks.Clear();
        achievementProgressTasks.Clear();
        achievementUpgradeTasks.Clear();
        achievementInteractTasks.Clear();

        List<Task> firstSorted = new List<Task>();
        List<Task> secondSorted = new List<Task>();
        List<Task> thirdSorted = new List<Task>();
        List<Task> fourthSorted = new List<Task>();
        foreach (Task task in Control.taskManager.tasks.Values)
        {
            if (task.show_type == Task.TYPE_ACHIEVEMENT)
            {
                if (task.chengjiu_type == Task.TYPE_ACHIEVEMENT_EXPERIENCE)
                {
                    firstSorted.Add(task);
                }
                else if (task.chengjiu_type == Task.TYPE_ACHIEVEMENT_PROGRESS)
                {
                    secondSorted.Add(task);
                }
                else if (task.chengjiu_type == Task.TYPE_ACHIEVEMENT_UPGRADE)
                {
                    thirdSorted.Add(task);
                }
                else if (task.chengjiu_type == Task.TYPE_ACHIEVEMENT_INTERACT)
                {
                    fourthSorted.Add(task);
                }
            }
        }
        Control.taskManager.SortWithTaskState(firstSorted, achievementExperienceTasks);
        Control.taskManager.SortWithTaskState(secondSorted, achievementProgressTasks);
        Control.taskManager.SortWithTaskState(thirdSorted, achievementUpgradeTasks);
        Control.taskManager.SortWithTaskState(fourthSorted, achievementInteractTasks);
        firstSorted.Clear();
        firstSorted = null;
        secondSorted.Clear();
        secondSorted = null;
        thirdSorted.Clear();
        thirdSorted = null;
        fourthSorted.Clear();
        fourthSorted = null;
        SelectAchievementTaskList();

    }

    /// <summary>
    /// The list height is the row count times item_height. Tabs 0 and 2 count both lists plus 4
    /// extra rows, and tab 1 counts the daily list plus 4. The result goes to sideHeight5 for tab 1
    /// and to sideHeight1 otherwise, raised to at least the visible height.
    /// </summary>
    private void CalcTaskListHeight()
    {
        sliderY1 = 0;
        sliderY2 = 0;
        float allSumHeight = 0;
        if (toolbarIndex == 0)
        {
            // For example, 3 main and 2 branch tasks with item_height 60 give (3 + 2 + 4) * 60 =
            // 540. If rects[10] is 600 tall, sideHeight1 becomes 600.
            allSumHeight = (this.mainTasks.Count + this.branchTasks.Count + 2 + 2) * item_height;
        }
        else if (toolbarIndex == 1)
        {
            allSumHeight = (this.dailyTasks.Count + 3 + 1) * item_height;
        }
        else if (toolbarIndex == 2)
        {
            allSumHeight = (this.businessTasks.Count + this.campTasks.Count + 2 + 2) * item_height;
        }
        if (toolbarIndex == 1)
        {
            sideHeight5 = allSumHeight < guiRes_3.rects[10].height ? guiRes_3.rects[10].height : allSumHeight;
        }
        else if (allSumHeight < guiRes_1.rects[10].height)
        {
            sideHeight1 = guiRes_1.rects[10].height;
        }
        else
        {
            sideHeight1 = allSumHeight;
        }
    }

    /// <summary>
    /// 更新默认选中任务
    /// </summary>
    private void SelectTask()
    {
        // The default is the first id of the tab's first non-empty list, or -1 when the lists are
        // empty.
        taskIndicator = -1;
        if (toolbarIndex == 0)
        {
            if (this.mainTasks.Count > 0)
            {
                taskIndicator = mainTasks[0];
            }
            else if (this.branchTasks.Count > 0)
            {
                taskIndicator = branchTasks[0];
            }
        }
        else if (toolbarIndex == 1)
        {
            if (this.dailyTasks.Count > 0)
            {
                taskIndicator = dailyTasks[0];
            }
        }
        else if (toolbarIndex == 2)
        {
            if (this.businessTasks.Count > 0)
            {
                taskIndicator = businessTasks[0];
            }
            else if (this.campTasks.Count > 0)
            {
                taskIndicator = campTasks[0];
            }
        }

        // A requested id wins only if it is still present in taskManager.tasks, and it is consumed
        // either way. If the lookup fails, showTask gets TryGetValue's default out value while
        // taskIndicator keeps the list default.
        if (this.tempTaskIndicator != -1)
        {
            if (Control.taskManager.tasks.TryGetValue(this.tempTaskIndicator, out this.showTask))
            {
                taskIndicator = this.tempTaskIndicator;
                CalcContentHeight();
            }
            tempTaskIndicator = -1;
        }
        else
        {
            // CalcContentHeight runs only when a task was found, so the detail panel is measured
            // before it is drawn.
            if (Control.taskManager.tasks.TryGetValue(taskIndicator, out this.showTask))
            {
                CalcContentHeight();
            }
        }
    }

    /// <summary>
    /// Without a preset, picks the first non-empty category in the order experience, progress,
    /// upgrade, interact. If all four are empty, achievementShowList and selectedAchievement keep
    /// their previous values. A preset index is applied once; an index that matches no type leaves
    /// the shown list as it was.
    /// </summary>
    private void SelectAchievementTaskList()
    {
        if (this.initSelectedAchievement == -1)
        {
            if (this.achievementExperienceTasks.Count > 0)
            {
                this.achievementShowList = achievementExperienceTasks;
                this.selectedAchievement = Task.TYPE_ACHIEVEMENT_EXPERIENCE - 2;
            }
            else if (this.achievementProgressTasks.Count > 0)
            {
                this.achievementShowList = achievementProgressTasks;
                this.selectedAchievement = Task.TYPE_ACHIEVEMENT_PROGRESS - 2;
            }
            else if (this.achievementUpgradeTasks.Count > 0)
            {
                this.achievementShowList = achievementUpgradeTasks;
                this.selectedAchievement = Task.TYPE_ACHIEVEMENT_UPGRADE - 2;
            }
            else if (this.achievementInteractTasks.Count > 0)
            {
                this.achievementShowList = achievementInteractTasks;
                this.selectedAchievement = Task.TYPE_ACHIEVEMENT_INTERACT - 2;
            }
        }
        else
        {
            this.selectedAchievement = this.initSelectedAchievement;
            this.initSelectedAchievement = -1;
            if (this.selectedAchievement == Task.TYPE_ACHIEVEMENT_EXPERIENCE - 2)
            {
                this.achievementShowList = achievementExperienceTasks;
            }
            else if (this.selectedAchievement == Task.TYPE_ACHIEVEMENT_PROGRESS - 2)
            {
                this.achievementShowList = achievementProgressTasks;
            }
            else if (this.selectedAchievement == Task.TYPE_ACHIEVEMENT_UPGRADE - 2)
            {
                this.achievementShowList = achievementUpgradeTasks;
            }
            else if (this.selectedAchievement == Task.TYPE_ACHIEVEMENT_INTERACT - 2)
            {
                this.achievementShowList = achievementInteractTasks;
            }
        }

        // Every reselection starts at the top of the list. sideHeight4 is the row count times the
        // row stride and is not raised to the visible height.
        sliderY4 = 0;
        if (this.achievementShowList != null)
        {
            sideHeight4 = achievementShowList.Count * achieveItemGap;
        }
    }

    /// <summary>
    /// Switches achievementShowList to the category now selected in the grid without rereading task
    /// data, then resets the scroll. GUIEvent(9) calls it when the grid selection changes.
    /// </summary>
    private void UpdateAchievementTasks()
    {
        if (this.selectedAchievement == Task.TYPE_ACHIEVEMENT_EXPERIENCE - 2)
        {
            this.achievementShowList = achievementExperienceTasks;
        }
        else if (this.selectedAchievement == Task.TYPE_ACHIEVEMENT_PROGRESS - 2)
        {
            this.achievementShowList = achievementProgressTasks;
        }
        else if (this.selectedAchievement == Task.TYPE_ACHIEVEMENT_UPGRADE - 2)
        {
            this.achievementShowList = achievementUpgradeTasks;
        }
        else if (this.selectedAchievement == Task.TYPE_ACHIEVEMENT_INTERACT - 2)
        {
            this.achievementShowList = achievementInteractTasks;
        }

        sliderY4 = 0;
        if (this.achievementShowList != null)
        {
            sideHeight4 = achievementShowList.Count * achieveItemGap;
        }
    }

    /// <summary>
    /// Draws nothing until Open has set isShow.
    /// </summary>
    public void Draw()
    {
        if (gdata != null && gdata.isShow == true)
        {
            // The group puts the origin at the window position and clips drawing to the window
            // size, so the layout rects used in Window are window-relative.
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }

    private void Window(int windowID)
    {
        // 返回按钮
        if (MyGUI.Button(guiRes_1.rects[38], string.Empty, CommonStyle.returnButtonStyle))
        {
            // Return at once after the close event so nothing else of the window is drawn in this
            // pass.
            GUIEvent(1);
            return;
        }

        // 绘制医生
        GUI.DrawTexture(guiRes_1.rects[53], guiRes_1.images[53]);

        // 绘制标题
        MyGUI.Label(guiRes_1.rects[65], "任务", CommonText.str30middleStyles[4]);

        // 工具条
        toolbarIndex = MyGUI.SelectionGrid(guiRes_1.rects[39], toolbarIndex, toolbarStrings, 1, CommonStyle.buttonStyle3);
        // Badges over the tab grid: rects[76] when iChengJiuMissonCount is positive, rects[19]
        // when TaskManager.isHaveReward is set, and rects[9] when bounty accepts remain. The last
        // two reuse image 76.
        if (Control.taskManager.iChengJiuMissonCount > 0)
        {
            GUI.DrawTexture(guiRes_1.rects[76], guiRes_1.images[76]);
        }

        if (TaskManager.isHaveReward)
        {
            GUI.DrawTexture(guiRes_1.rects[19], guiRes_1.images[76]);
        }

        // A bounty kind counts only when its max minus accepted is positive and it is enabled. For
        // example, shangmeng_max 5 with shangmeng_accept 3 leaves 2, so the badge shows when
        // isShangmenEnable is true, whatever the zhenying values are.
        if ((Control.taskManager.shangmeng_max - Control.taskManager.shangmeng_accept > 0 && Control.taskManager.isShangmenEnable) || (Control.taskManager.zhenying_max - Control.taskManager.zhenying_accept > 0 && Control.taskManager.isZhenyingEnable))
        {
            GUI.DrawTexture(guiRes_1.rects[9], guiRes_1.images[76]);
        }

        // Tabs 0 and 2 share the guiRes_1 layout and sliders 1 and 2. Tab 1 uses guiRes_3, sliders
        // 5 and 6, and the daily reward bar. Any other index draws the achievement UI.
        if (toolbarIndex == 0 || toolbarIndex == 2)
        {
            // 任务列表外框
            Graphics.DrawTextureWithPixBorder(guiRes_1.rects[14], guiRes_1.images[14], 50);

            // 任务栏外框
            Graphics.DrawTextureWithPixBorder(guiRes_1.rects[2], guiRes_1.images[14], 50);

            // 绘制目录列表
            DrawTaskList();

            // 绘制任务详情
            DrawTaskInfo();

            // 绘制滑动条
            if (this.sliderControl1.IsNeedDrawBar)
            {
                // SliderBarRect is in screen coordinates, so the window origin is subtracted to
                // place the bar inside the window group.
                GUI.Label(new Rect(this.sliderControl1.SliderBarRect().x - gdata.x, this.sliderControl1.SliderBarRect().y - gdata.y, this.sliderControl1.SliderBarRect().width, this.sliderControl1.SliderBarRect().height), string.Empty, CommonStyle.sliderBarStyle);
            }
        }
        else if (toolbarIndex == 1)
        {
            // 任务列表外框
            Graphics.DrawTextureWithPixBorder(guiRes_3.rects[14], guiRes_3.images[14], 50);

            // 任务栏外框
            Graphics.DrawTextureWithPixBorder(guiRes_3.rects[2], guiRes_3.images[14], 50);

            // 绘制目录列表
            DrawTaskList2();

            // 绘制任务详情
            DrawTaskInfo2();

            // 绘制每日奖励
            DrawDailyReward();

            // 绘制滑动条
            if (this.sliderControl5.IsNeedDrawBar)
            {
                GUI.Label(new Rect(this.sliderControl5.SliderBarRect().x - gdata.x, this.sliderControl5.SliderBarRect().y - gdata.y, this.sliderControl5.SliderBarRect().width, this.sliderControl5.SliderBarRect().height), string.Empty, CommonStyle.sliderBarStyle);
            }
        }
        else
        {
            // 绘制成就UI
            DrawAchievementUI();
        }
    }

    /// <summary>
    /// 绘制目录列表
    /// </summary>
    private void DrawTaskList()
    {
        // The outer group clips to the visible list area. The inner group is shifted by sliderY1
        // and made taller by sideHeight1, so rows below the visible area can scroll into view.
        GUI.BeginGroup(guiRes_1.rects[10]);
        GUI.BeginGroup(new Rect(0, sliderY1, guiRes_1.rects[10].width, guiRes_1.rects[10].height + sideHeight1));
        // loopCount runs across both sections, so each section label uses up one row before its
        // tasks.
        loopCount = 0;
        if (toolbarIndex == 0)
        {
            DrawTaskGroupLabel("主线剧情", loopCount++);
            foreach (int a in mainTasks)
            {
                DrawTaskItemBtn(a, loopCount++);
            }
            DrawTaskGroupLabel("支线剧情", loopCount++);
            foreach (int a in branchTasks)
            {
                DrawTaskItemBtn(a, loopCount++);
            }
        }
        else if (toolbarIndex == 2)
        {
            // When there are no bounty tasks of either kind, fixed explanatory lines are drawn
            // instead of the two sections.
            if (businessTasks.Count + campTasks.Count <= 0)
            {
                MyGUI.Label(new Rect(guiRes_1.rects[12].x - guiRes_1.rects[10].x, guiRes_1.rects[12].y - guiRes_1.rects[10].y, guiRes_1.rects[12].width, guiRes_1.rects[12].height), "关于此类任务：", CommonText.str26leftStyles[0]);
                MyGUI.Label(new Rect(guiRes_1.rects[15].x - guiRes_1.rects[10].x, guiRes_1.rects[15].y - guiRes_1.rects[10].y, guiRes_1.rects[15].width, guiRes_1.rects[15].height), "1.需要手动接取", CommonText.str26leftStyles[0]);
                MyGUI.Label(new Rect(guiRes_1.rects[18].x - guiRes_1.rects[10].x, guiRes_1.rects[18].y - guiRes_1.rects[10].y, guiRes_1.rects[18].width, guiRes_1.rects[18].height), "2.每天24点后重置", CommonText.str26leftStyles[0]);
                MyGUI.Label(new Rect(guiRes_1.rects[1].x - guiRes_1.rects[10].x, guiRes_1.rects[1].y - guiRes_1.rects[10].y, guiRes_1.rects[1].width, guiRes_1.rects[1].height), "3.有接取次数限制", CommonText.str26leftStyles[0]);
                MyGUI.Label(new Rect(guiRes_1.rects[21].x - guiRes_1.rects[10].x, guiRes_1.rects[21].y - guiRes_1.rects[10].y, guiRes_1.rects[21].width, guiRes_1.rects[21].height), "请留意开放和重置的时间！", CommonText.str26leftStyles[0]);
            }
            else
            {
                // Each section label shows the accepted count over the maximum, for example 3/5.
                DrawTaskGroupLabel("武盟赏金(" + Control.taskManager.shangmeng_accept + "/" + Control.taskManager.shangmeng_max + ")", loopCount++);
                foreach (int a in businessTasks)
                {
                    DrawTaskItemBtn(a, loopCount++);
                }
                DrawTaskGroupLabel("阵营赏金(" + Control.taskManager.zhenying_accept + "/" + Control.taskManager.zhenying_max + ")", loopCount++);
                foreach (int a in campTasks)
                {
                    DrawTaskItemBtn(a, loopCount++);
                }
            }
        }

        GUI.EndGroup();
        GUI.EndGroup();
    }

    private void DrawTaskList2()
    {
        // Uses the same scrolling scheme as DrawTaskList, but with guiRes_3 and sliderY5. Rows are
        // drawn only on tab 1, and a fixed text block replaces them when the daily list is empty.
        GUI.BeginGroup(guiRes_3.rects[10]);
        GUI.BeginGroup(new Rect(0, sliderY5, guiRes_3.rects[10].width, guiRes_3.rects[10].height + sideHeight5));
        loopCount = 0;
        if (toolbarIndex == 1)
        {
            if (dailyTasks.Count <= 0)
            {
                MyGUI.Label(new Rect(guiRes_3.rects[12].x - guiRes_3.rects[10].x, guiRes_3.rects[12].y - guiRes_3.rects[10].y, guiRes_3.rects[12].width, guiRes_3.rects[12].height), "关于此类任务：", CommonText.str26leftStyles[0]);
                MyGUI.Label(new Rect(guiRes_3.rects[15].x - guiRes_3.rects[10].x, guiRes_3.rects[15].y - guiRes_3.rects[10].y, guiRes_3.rects[15].width, guiRes_3.rects[15].height), "1.自动接取", CommonText.str26leftStyles[0]);
                MyGUI.Label(new Rect(guiRes_3.rects[18].x - guiRes_3.rects[10].x, guiRes_3.rects[18].y - guiRes_3.rects[10].y, guiRes_3.rects[18].width, guiRes_3.rects[18].height), "2.每天24点后重置", CommonText.str26leftStyles[0]);
                MyGUI.Label(new Rect(guiRes_3.rects[21].x - guiRes_3.rects[10].x, guiRes_3.rects[21].y - guiRes_3.rects[10].y, guiRes_3.rects[21].width, guiRes_3.rects[21].height), "请留意开放和重置的时间！", CommonText.str26leftStyles[0]);
            }
            else
            {
                DrawTaskGroupLabel("日常任务", loopCount++);
                foreach (int a in dailyTasks)
                {
                    DrawTaskItemBtn(a, loopCount++);
                }
            }
        }

        GUI.EndGroup();
        GUI.EndGroup();
    }

    /// <summary>
    /// Places each daily reward chest along the progress bar at huo_yue / 100 of the bar width,
    /// moved left by half a chest width to center it. This runs only in Init, and only when
    /// total_huoyue is positive.
    /// </summary>
    private void CalcDailyRewardBtnsPosition()
    {
        for (int i = 0; i < Control.taskManager.taskDaily.Count; ++i)
        {
            if (Control.taskManager.total_huoyue > 0)
            {
                // For example, huo_yue 60 on a bar 500 wide with a 50-wide chest gives 0.6 * 500 -
                // 25 = 275.
                Control.taskManager.taskDaily[i].shiftx = ((Control.taskManager.taskDaily[i].huo_yue / 100.0f) * guiRes_3.rects[3].width - guiRes_3.rects[19].width / 2);
            }
        }
    }

    /// <summary>
    /// Draws the progress bar, then one chest per taskDaily entry at its precomputed shiftx. With
    /// flag 1 the chest is open, and a click shows its jiangli. Otherwise, once finish_huoyue has
    /// reached the entry's huo_yue, the chest shakes and a click claims it through GUIEvent(4).
    /// Below that threshold the chest is gray and a click only shows the reward.
    /// </summary>
    private void DrawDailyReward()
    {
        Graphics.DrawTextureWithPixBorder(guiRes_3.rects[9], guiRes_3.images[8], 50);
        // 进度条（外）
        GUI.DrawTexture(guiRes_3.rects[1], guiRes_3.images[1]);
        // 进度条（内）
        GUI.BeginGroup(new Rect(guiRes_3.rects[3].x, guiRes_3.rects[3].y, guiRes_3.rects[3].width * (Control.taskManager.finish_huoyue / 100.0f), guiRes_3.rects[3].height));
        // The texture is drawn at full width, but the enclosing group is only finish_huoyue / 100
        // of the bar wide, so clipping reveals that share without stretching. A value of 40 shows
        // the left 40 percent.
        GUI.DrawTexture(new Rect(0, 0, guiRes_3.rects[3].width, guiRes_3.rects[3].height), guiRes_3.images[3]);
        GUI.EndGroup();
        // 奖励按钮
        for (int i = 0; i < Control.taskManager.taskDaily.Count; ++i)
        {
            Rect rect = new Rect(guiRes_3.rects[19].x + Control.taskManager.taskDaily[i].shiftx, guiRes_3.rects[19].y, guiRes_3.rects[19].width, guiRes_3.rects[19].height);
            if (Control.taskManager.taskDaily[i].flag == 1)
            {
                GUI.DrawTexture(rect, baoxiang_dakai);
                if (MyGUI.Button(rect, string.Empty, GUIStyle.none))
                {
                    Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(Control.taskManager.taskDaily[i].jiangli));
                }
            }
            else
            {
                if (Control.taskManager.taskDaily[i].huo_yue <= Control.taskManager.finish_huoyue)
                {
                    Graphics.DrawShockTexture(rect, baoxiang_guanbi, 1.5f, 10);
                    if (MyGUI.Button(rect, string.Empty, GUIStyle.none))
                    {
                        // The threshold is stored in temp_huoye so GUIEvent(4) can pass it to
                        // DailyAward.
                        this.temp_huoye = Control.taskManager.taskDaily[i].huo_yue;
                        GUIEvent(4);
                    }
                }
                else
                {
                    Graphics.DrawGrayTexture(rect, baoxiang_guanbi);

                    if (MyGUI.Button(rect, string.Empty, GUIStyle.none))
                    {
                        Control.guiManager.OpenGUI(new ViewMultipleRewardGUI(Control.taskManager.taskDaily[i].jiangli));
                    }
                }
            }
        }
        GUI.Label(guiRes_3.rects[56], "完成每日任务可获得不等的活跃值", CommonText.str22middleStyles[0]);
    }

    private Texture2D baoxiang_dakai;
    private Texture2D baoxiang_guanbi;
    private Texture2D stateAcceptedTex;
    private Texture2D stateFinishedTex;
    private Texture2D stateUnAccepteTex;

    /// <summary>
    /// Cached detail-panel heights: height_1 is the goal title, height_2 holds one entry per
    /// task_event description, and height_3 is the reward title. They are valid only after a
    /// measuring pass with flagCalc set.
    /// </summary>
    private float height_1 = 0;
    private float[] height_2;
    private float height_3 = 0;

    /// <summary>
    /// Rewards per row in the detail grid. reward_lines is the ceiling of the reward count divided
    /// by this value, so 7 rewards give (7 + 4) / 5 = 2 rows.
    /// </summary>
    private static int REWARD_COUNT_PER_LINE = 5;

    private int reward_lines = 0;
    private int currentclientbtnIndex = -1;
    private float contWidth;

    /// <summary>
    /// temp_huoye holds the threshold of the chest clicked in DrawDailyReward; selectReward holds
    /// the reward icon last clicked, which GUIEvent(10) reads.
    /// </summary>
    private short temp_huoye;
    private Reward selectReward;

    /// <summary>
    /// 绘制任务详情
    /// </summary>
    private void DrawTaskInfo()
    {
        // Nothing is drawn while no task is selected.
        if (showTask != null)
        {
            // Lays out the panel from top to bottom using a running sumHeight: goal title, one
            // wrapped block per task_event, reward title, then reward icons five to a row. The
            // pass right after CalcContentHeight measures the heights and sets sideHeight2. The
            // inner group below is offset by sliderY2 for scrolling.
            GUI.BeginGroup(guiRes_1.rects[16]);
            GUI.BeginGroup(new Rect(0, sliderY2, guiRes_1.rects[16].width, guiRes_1.rects[16].height + sideHeight2));

            float sumHeight = 0;

            string title = "任务目标";
            if (flagCalc == true)
            {
                this.height_1 = this.segmentTitleStyle.CalcHeight(new GUIContent(title), contWidth);
            }
            GUI.Label(new Rect(0, sumHeight, contWidth, height_1), title, segmentTitleStyle);
            sumHeight += height_1;
            // height_2 needs one slot per task_event; CalcContentHeight sizes it for the task
            // being shown.
            for (int i = 0; i < showTask.task_event.Length; ++i)
            {
                if (flagCalc == true)
                {
                    height_2[i] = this.textInfoStyle.CalcHeight(new GUIContent(showTask.task_event[i].show_desc), contWidth);
                }
                GUI.Label(new Rect(0, sumHeight, contWidth, height_2[i]), showTask.task_event[i].show_desc, textInfoStyle);
                sumHeight += height_2[i];
            }

            string rewardTitle = "任务奖励";
            // Camp tasks add activeAwardStr, wrapped in color markup, to the reward title, but
            // only while activeAward is positive.
            if (showTask.type == Task.TYPE_CAMP && Control.taskManager.activeAward > 0)
            {
                rewardTitle = "任务奖励（阵营活跃度加成：<color=green>" + Control.taskManager.activeAwardStr + "</color>)";
            }
            if (flagCalc == true)
            {
                this.height_3 = this.segmentTitleStyle.CalcHeight(new GUIContent(rewardTitle), contWidth);
            }
            GUI.Label(new Rect(0, sumHeight, contWidth, height_3), rewardTitle, segmentTitleStyle);
            sumHeight += height_3;

            if (flagCalc == true)
            {
                // Integer ceiling division: 11 rewards give (11 + 4) / 5 = 3 rows.
                reward_lines = ((showTask.jiangli_shuzhi.Length + showTask.jiangli_wupin.Length + showTask.gonghui_shuzhi.Length + showTask.gonghui_wupin.Length) + (REWARD_COUNT_PER_LINE - 1)) / REWARD_COUNT_PER_LINE;
            }

            // k is the column and j the row of the reward grid, and each cell is X_92 square.
            // offsetY grows by Y_12 per finished row. offsetX returns to X_27 at each new row and
            // grows by X_10 per icon in the jiangli_shuzhi and gonghui_shuzhi loops.
            int j = 0;
            int k = 0;
            float offsetX = X_27;
            float offsetY = Y_12;

            for (int i = 0; i < showTask.jiangli_shuzhi.Length; ++i)
            {
                Rect rect = new Rect(offsetX + (k * X_92), sumHeight + offsetY + (j * X_92), X_92, X_92);
                Graphics.DrawRewardInfo(rect, showTask.jiangli_shuzhi[i]);
                // A press on an icon acts only when sliderControl2.IsClick is also true. It then
                // stores the reward and raises GUIEvent(10) to view it.
                if (GUI.Button(rect, string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl2.IsClick)
                {
                    this.selectReward = showTask.jiangli_shuzhi[i];
                    this.GUIEvent(10);
                }
                offsetX += X_10;
                k++;
                // The grid wraps after REWARD_COUNT_PER_LINE icons, so the sixth icon starts row 1
                // at column 0.
                if (k >= REWARD_COUNT_PER_LINE)
                {
                    j++;
                    k = 0;
                    offsetX = X_27;
                    offsetY += Y_12;
                }
            }

            // This loop and the two after it continue from the current k and j, so all four reward
            // arrays fill one continuous sequence of cells.
            for (int i = 0; i < showTask.jiangli_wupin.Length; ++i)
            {
                Rect rect = new Rect(offsetX + (k * X_92), sumHeight + offsetY + (j * X_92), X_92, X_92);
                Graphics.DrawRewardInfo(rect, showTask.jiangli_wupin[i]);
                if (GUI.Button(rect, string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl2.IsClick)
                {
                    this.selectReward = showTask.jiangli_wupin[i];
                    this.GUIEvent(10);
                }
                k++;
                if (k >= REWARD_COUNT_PER_LINE)
                {
                    j++;
                    k = 0;
                    offsetX = X_27;
                    offsetY += Y_12;
                }
            }

            for (int i = 0; i < showTask.gonghui_shuzhi.Length; ++i)
            {
                Rect rect = new Rect(offsetX + (k * X_92), sumHeight + offsetY + (j * X_92), X_92, X_92);
                Graphics.DrawRewardInfo(rect, showTask.gonghui_shuzhi[i]);
                if (GUI.Button(rect, string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl2.IsClick)
                {
                    this.selectReward = showTask.gonghui_shuzhi[i];
                    this.GUIEvent(10);
                }
                offsetX += X_10;
                k++;
                if (k >= REWARD_COUNT_PER_LINE)
                {
                    j++;
                    k = 0;
                    offsetX = X_27;
                    offsetY += Y_12;
                }
            }

            for (int i = 0; i < showTask.gonghui_wupin.Length; ++i)
            {
                Rect rect = new Rect(offsetX + (k * X_92), sumHeight + offsetY + (j * X_92), X_92, X_92);
                Graphics.DrawRewardInfo(rect, showTask.gonghui_wupin[i]);
                if (GUI.Button(rect, string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl2.IsClick)
                {
                    this.selectReward = showTask.gonghui_wupin[i];
                    this.GUIEvent(10);
                }
                k++;
                if (k >= REWARD_COUNT_PER_LINE)
                {
                    j++;
                    k = 0;
                    offsetX = X_27;
                    offsetY += Y_12;
                }
            }

            // Each reward row is counted as X_92 tall. On the measuring pass, sideHeight2 becomes
            // the larger of sumHeight and the visible height, and flagCalc is cleared so later
            // frames skip measuring.
            sumHeight += X_92 * reward_lines;
            if (flagCalc == true)
            {
                flagCalc = false;
                if (sumHeight < guiRes_1.rects[16].height)
                {
                    sideHeight2 = guiRes_1.rects[16].height;
                }
                else
                {
                    sideHeight2 = sumHeight;
                }
            }

            GUI.EndGroup();
            GUI.EndGroup();

            // 绘制底下按钮
            if (showTask.state == Task.STATE_FINISHED)
            {
                // The bottom button depends on the task state. Finished tasks get a submit button
                // that raises GUIEvent(5). Unaccepted tasks get an accept button that raises
                // GUIEvent(11). STATE_CANT_ACCEPT gets a gray track button whose result is
                // ignored. All other states get a track button that raises GUIEvent(6).
                if (MyGUI.Button(guiRes_1.rects[25], "提交", CommonStyle.buttonStyle24))
                {
                    GUIEvent(5);
                }
            }
            else if (showTask.state == Task.STATE_NONE)
            {
                if (MyGUI.Button(guiRes_1.rects[25], "接受", CommonStyle.buttonStyle))
                {
                    GUIEvent(11);
                }
            }
            else if (showTask.state == Task.STATE_CANT_ACCEPT)
            {
                MyGUI.Button(guiRes_1.rects[25], "追踪", CommonStyle.buttonGrayStyle);
            }
            else
            {
                if (MyGUI.Button(guiRes_1.rects[25], "追踪", CommonStyle.buttonStyle35))
                {
                    GUIEvent(6);
                }
            }

            // The && operators evaluate MyGUI.Button only after the first two checks pass, so the
            // quick-finish button exists only for accepted TYPE_DAILY tasks.
            if (showTask.type == Task.TYPE_DAILY && showTask.state == Task.STATE_ACCEPTED && MyGUI.Button(guiRes_1.rects[26], "快速完成", CommonStyle.buttonStyle))
            {
                GUIEvent(7);
            }

            // 绘制滑动条
            if (this.sliderControl2.IsNeedDrawBar)
            {
                // The bar rect is shifted from screen coordinates into the window group, as in
                // Window.
                GUI.Label(new Rect(this.sliderControl2.SliderBarRect().x - gdata.x, this.sliderControl2.SliderBarRect().y - gdata.y, this.sliderControl2.SliderBarRect().width, this.sliderControl2.SliderBarRect().height), string.Empty, CommonStyle.sliderBarStyle);
            }
        }
    }

    /// <summary>
    /// The daily-tab version of DrawTaskInfo, using guiRes_3, sliderY6, sideHeight6 and
    /// sliderControl6. It adds no camp bonus to the reward title and has no gray branch, so
    /// STATE_CANT_ACCEPT gets the normal track button. It shares flagCalc and the cached heights
    /// with DrawTaskInfo; only one of the two runs per frame, and that one does the measuring.
    /// </summary>
    private void DrawTaskInfo2()
    {
        if (showTask != null)
        {
            GUI.BeginGroup(guiRes_3.rects[16]);
            GUI.BeginGroup(new Rect(0, sliderY6, guiRes_3.rects[16].width, guiRes_3.rects[16].height + sideHeight6));

            float sumHeight = 0;

            string title = "任务目标";
            if (flagCalc == true)
            {
                this.height_1 = this.segmentTitleStyle.CalcHeight(new GUIContent(title), contWidth);
            }
            GUI.Label(new Rect(0, sumHeight, contWidth, height_1), title, segmentTitleStyle);
            sumHeight += height_1;
            for (int i = 0; i < showTask.task_event.Length; ++i)
            {
                if (flagCalc == true)
                {
                    height_2[i] = this.textInfoStyle.CalcHeight(new GUIContent(showTask.task_event[i].show_desc), contWidth);
                }
                GUI.Label(new Rect(0, sumHeight, contWidth, height_2[i]), showTask.task_event[i].show_desc, textInfoStyle);
                sumHeight += height_2[i];
            }
            string rewardTitle = "任务奖励";
            if (flagCalc == true)
            {
                this.height_3 = this.segmentTitleStyle.CalcHeight(new GUIContent(rewardTitle), contWidth);
            }
            GUI.Label(new Rect(0, sumHeight, contWidth, height_3), rewardTitle, segmentTitleStyle);
            sumHeight += height_3;

            if (flagCalc == true)
            {
                reward_lines = ((showTask.jiangli_shuzhi.Length + showTask.jiangli_wupin.Length + showTask.gonghui_shuzhi.Length + showTask.gonghui_wupin.Length) + (REWARD_COUNT_PER_LINE - 1)) / REWARD_COUNT_PER_LINE;
            }

            int j = 0;
            int k = 0;
            float offsetX = X_27;
            float offsetY = Y_12;

            for (int i = 0; i < showTask.jiangli_shuzhi.Length; ++i)
            {
                Rect rect = new Rect(offsetX + (k * X_92), sumHeight + offsetY + (j * X_92), X_92, X_92);
                Graphics.DrawRewardInfo(rect, showTask.jiangli_shuzhi[i]);
                if (GUI.Button(rect, string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl6.IsClick)
                {
                    this.selectReward = showTask.jiangli_shuzhi[i];
                    this.GUIEvent(10);
                }
                offsetX += X_10;
                k++;
                if (k >= REWARD_COUNT_PER_LINE)
                {
                    j++;
                    k = 0;
                    offsetX = X_27;
                    offsetY += Y_12;
                }
            }

            for (int i = 0; i < showTask.jiangli_wupin.Length; ++i)
            {
                Rect rect = new Rect(offsetX + (k * X_92), sumHeight + offsetY + (j * X_92), X_92, X_92);
                Graphics.DrawRewardInfo(rect, showTask.jiangli_wupin[i]);
                if (GUI.Button(rect, string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl6.IsClick)
                {
                    this.selectReward = showTask.jiangli_wupin[i];
                    this.GUIEvent(10);
                }
                k++;
                if (k >= REWARD_COUNT_PER_LINE)
                {
                    j++;
                    k = 0;
                    offsetX = X_27;
                    offsetY += Y_12;
                }
            }

            for (int i = 0; i < showTask.gonghui_shuzhi.Length; ++i)
            {
                Rect rect = new Rect(offsetX + (k * X_92), sumHeight + offsetY + (j * X_92), X_92, X_92);
                Graphics.DrawRewardInfo(rect, showTask.gonghui_shuzhi[i]);
                if (GUI.Button(rect, string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl6.IsClick)
                {
                    this.selectReward = showTask.gonghui_shuzhi[i];
                    this.GUIEvent(10);
                }
                offsetX += X_10;
                k++;
                if (k >= REWARD_COUNT_PER_LINE)
                {
                    j++;
                    k = 0;
                    offsetX = X_27;
                    offsetY += Y_12;
                }
            }

            for (int i = 0; i < showTask.gonghui_wupin.Length; ++i)
            {
                Rect rect = new Rect(offsetX + (k * X_92), sumHeight + offsetY + (j * X_92), X_92, X_92);
                Graphics.DrawRewardInfo(rect, showTask.gonghui_wupin[i]);
                if (GUI.Button(rect, string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl6.IsClick)
                {
                    this.selectReward = showTask.gonghui_wupin[i];
                    this.GUIEvent(10);
                }
                k++;
                if (k >= REWARD_COUNT_PER_LINE)
                {
                    j++;
                    k = 0;
                    offsetX = X_27;
                    offsetY += Y_12;
                }
            }

            sumHeight += X_92 * reward_lines;
            if (flagCalc == true)
            {
                flagCalc = false;
                // On the measuring pass, sideHeight6 takes the larger of the content height and
                // the visible height.
                if (sumHeight < guiRes_3.rects[16].height)
                {
                    sideHeight6 = guiRes_3.rects[16].height;
                }
                else
                {
                    sideHeight6 = sumHeight;
                }
            }

            GUI.EndGroup();
            GUI.EndGroup();

            // 绘制底下按钮
            if (showTask.state == Task.STATE_FINISHED)
            {
                if (MyGUI.Button(guiRes_3.rects[25], "提交", CommonStyle.buttonStyle24))
                {
                    GUIEvent(5);
                }
            }
            else if (showTask.state == Task.STATE_NONE)
            {
                if (MyGUI.Button(guiRes_3.rects[25], "接受", CommonStyle.buttonStyle))
                {
                    GUIEvent(11);
                }
            }
            else
            {
                if (MyGUI.Button(guiRes_3.rects[25], "追踪", CommonStyle.buttonStyle35))
                {
                    GUIEvent(6);
                }
            }

            if (showTask.type == Task.TYPE_DAILY && showTask.state == Task.STATE_ACCEPTED && MyGUI.Button(guiRes_3.rects[26], "快速完成", CommonStyle.buttonStyle))
            {
                GUIEvent(7);
            }

            // 绘制滑动条
            if (this.sliderControl6.IsNeedDrawBar)
            {
                GUI.Label(new Rect(this.sliderControl6.SliderBarRect().x - gdata.x, this.sliderControl6.SliderBarRect().y - gdata.y, this.sliderControl6.SliderBarRect().width, this.sliderControl6.SliderBarRect().height), string.Empty, CommonStyle.sliderBarStyle);
            }
        }
    }

    /// <summary>
    /// Draws the category grid, then one row per id in achievementShowList, each i * achieveItemGap
    /// lower. A row has a background, the name, the first task_event description, its reward icons
    /// in one line, and either a claim button when state is 2 or a label otherwise.
    /// </summary>
    private void DrawAchievementUI()
    {
        Graphics.DrawTextureWithPixBorder(guiRes_2.rects[12], guiRes_2.images[12], 15);
        Graphics.DrawTextureWithPixBorder(guiRes_2.rects[15], guiRes_2.images[15], 50);
        // The grid is one rects[3] cell wide per category name and lays all names out in a single
        // row.
        Rect achieveRect = new Rect(guiRes_2.rects[4].x, guiRes_2.rects[4].y, guiRes_2.rects[3].width * Task.ACHIEVEMENT_TYPE_NAMES.Length, guiRes_2.rects[4].height);
        this.selectedAchievement = MyGUI.SelectionGrid(achieveRect, selectedAchievement, Task.ACHIEVEMENT_TYPE_NAMES, Task.ACHIEVEMENT_TYPE_NAMES.Length, CommonStyle.selectionGridDownStyle);
        // A new grid selection raises GUIEvent(9), which swaps achievementShowList and resets the
        // scroll. When the window lacks focus the event is dropped, but lastSelectedAchievement
        // has already been updated.
        if (this.selectedAchievement != this.lastSelectedAchievement)
        {
            this.lastSelectedAchievement = this.selectedAchievement;
            GUIEvent(9);
        }

        if (this.achievementShowList != null && this.achievementShowList.Count > 0)
        {
            GUI.BeginGroup(guiRes_2.rects[23]);
            // Unlike the task lists, the inner group's height is sideHeight4 alone, not the
            // visible height plus the content.
            GUI.BeginGroup(new Rect(0, sliderY4, guiRes_2.rects[23].width, sideHeight4));
            for (int i = 0; i < achievementShowList.Count; ++i)
            {
                Task task;
                // An id missing from taskManager.tasks draws nothing but keeps its row slot,
                // because the vertical offset uses i.
                if (Control.taskManager.tasks.TryGetValue(achievementShowList[i], out task))
                {
                    // Rows with level 1 use image 14 as the background; all other levels use image
                    // 9.
                    if (task.level == 1)
                    {
                        Graphics.DrawTextureWithPixBorder(new Rect(achieveRect_1.x, achieveRect_1.y + i * achieveItemGap, achieveRect_1.width, achieveRect_1.height), guiRes_2.images[14], 10);
                    }
                    else
                    {
                        Graphics.DrawTextureWithPixBorder(new Rect(achieveRect_1.x, achieveRect_1.y + i * achieveItemGap, achieveRect_1.width, achieveRect_1.height), guiRes_2.images[9], 10);
                    }
                    GUI.Label(new Rect(achieveRect_2.x, achieveRect_2.y+ i * achieveItemGap, achieveRect_2.width, achieveRect_2.height), task.name, CommonText.str20leftStyles[4]);
                    // Only task_event[0] is shown, so every achievement task needs at least one
                    // event.
                    GUI.Label(new Rect(achieveRect_3.x, achieveRect_3.y + i * achieveItemGap, achieveRect_3.width, achieveRect_3.height), task.task_event[0].show_desc, CommonText.str20leftStyles[10]);

                    // offset counts icons across jiangli_shuzhi and then jiangli_wupin, so item
                    // rewards follow the numeric ones on the same line, spaced by
                    // achieveRewardGap.
                    int offset = 0;
                    for (int j = 0; j < task.jiangli_shuzhi.Length; ++j)
                    {
                        Rect rect = new Rect(achieveRect_4.x + offset * achieveRewardGap, achieveRect_4.y + i * achieveItemGap, achieveRect_4.width, achieveRect_4.height);
                        Graphics.DrawRewardInfo(rect, task.jiangli_shuzhi[j]);
                        if (GUI.Button(rect, string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl4.IsClick)
                        {
                            this.selectReward = task.jiangli_shuzhi[j];
                            this.GUIEvent(10);
                        }
                        offset++;
                    }

                    for (int j = 0; j < task.jiangli_wupin.Length; ++j)
                    {
                        Rect rect = new Rect(achieveRect_4.x + offset * achieveRewardGap, achieveRect_4.y + i * achieveItemGap, achieveRect_4.width, achieveRect_4.height);
                        Graphics.DrawRewardInfo(rect, task.jiangli_wupin[j]);
                        if (GUI.Button(rect, string.Empty, CommonStyle.rectEmptyButtonStyle) && this.sliderControl4.IsClick)
                        {
                            this.selectReward = task.jiangli_wupin[j];
                            this.GUIEvent(10);
                        }
                        offset++;
                    }

                    // Claiming sets taskIndicator to this row's task, so GUIEvent(5) finishes that
                    // task rather than the one selected on the task tabs.
                    if (task.state == 2)
                    {
                        if (MyGUI.Button(new Rect(achieveRect_5.x, achieveRect_5.y+ i * achieveItemGap, achieveRect_5.width, achieveRect_5.height), "领取", CommonStyle.buttonStyle))
                        {
                            this.taskIndicator = task.id;
                            this.GUIEvent(5);
                        }
                    }
                    else
                    {
                        MyGUI.Label(new Rect(achieveRect_5.x, achieveRect_5.y + i * achieveItemGap, achieveRect_5.width, achieveRect_5.height), "未完成", CommonText.str24middleStyles[9]);
                    }
                }
            }

            GUI.EndGroup();
            GUI.EndGroup();

            GUI.DrawTexture(guiRes_2.rects[18], guiRes_2.images[18]);
            // 绘制滑动条
            if (this.sliderControl4.IsNeedDrawBar)
            {
                GUI.Label(this.sliderControl4.SliderBarRect(), string.Empty, CommonStyle.sliderBarStyle);
            }
        }
    }

    /// <summary>
    /// Marks the cached detail layout as stale: it sets flagCalc, zeroes the sizes, and resizes
    /// height_2 to the event count of showTask. showTask must not be null when this runs.
    /// </summary>
    private void CalcContentHeight()
    {
        flagCalc = true;
        height_1 = 0;
        height_2 = new float[showTask.task_event.Length];
        height_3 = 0;
        reward_lines = 0;
    }

    /// <summary>
    /// 绘制一个目录篮
    /// </summary>
    /// <param name="showStr"></param>
    /// <param name="loopCount"></param>
    private void DrawTaskGroupLabel(string showStr, int loopCount)
    {
        // Row loopCount is drawn loopCount * item_height below rect_1; for example, row 3 with
        // item_height 60 sits 180 lower.
        Graphics.DrawTextureWithPixBorder(new Rect(rect_1.x, rect_1.y + loopCount * item_height, rect_1.width, rect_1.height), guiRes_1.images[17], 10);
        GUI.Label(new Rect(rect_3.x, rect_3.y + loopCount * item_height, rect_3.width, rect_3.height), showStr, CommonText.str26leftStyles[4]);
    }

    /// <summary>
    /// 绘制一个任务按钮
    /// </summary>
    /// <param name="i"></param>
    /// <param name="loopCount"></param>
    private void DrawTaskItemBtn(int i, int loopCount)
    {
        Task task;
        // An id missing from taskManager.tasks draws nothing but still uses up its row number. A
        // type outside the five handled below gets an empty name.
        if (Control.taskManager.tasks.TryGetValue(i, out task))
        {
            string taskName = string.Empty;
            if (task.type == Task.TYPE_MAIN)
            {
                taskName = "【主】" + task.name;
            }
            else if (task.type == Task.TYPE_BRANCH)
            {
                taskName = "【支】" + task.name;
            }
            else if (task.type == Task.TYPE_DAILY)
            {
                taskName = task.name;
            }
            else if (task.type == Task.TYPE_BUSINESS)
            {
                taskName = "【武】" + task.name;
            }
            else if (task.type == Task.TYPE_CAMP)
            {
                taskName = "【阵】" + task.name;
            }
            // 绘制图标
            this.DrawStateIcon(new Rect(rect_4.x, rect_4.y + loopCount * item_height, rect_4.width, rect_4.height), task.state);
            // 绘制按钮栏
            if (taskIndicator != i)
            {
                // An unselected row is an invisible button. A press counts when either list slider
                // reports IsClick; it stores the id in tempCount and raises GUIEvent(2) to show
                // that task.
                if ((MyGUI.Button(new Rect(rect_5.x, rect_5.y + loopCount * item_height, rect_5.width, rect_5.height), string.Empty, taskBtnStyle_1)))
                {
                    // 任务栏点击
                    if (sliderControl1.IsClick || sliderControl5.IsClick)
                    {
                        this.tempCount = i;
                        GUIEvent(2);
                    }
                }
            }
            else
            {
                // The selected row is highlighted with image 52. Its click raises GUIEvent(3),
                // which does nothing.
                Graphics.DrawTextureWithPixBorder(new Rect(rect_5.x, rect_5.y + loopCount * item_height, rect_5.width, rect_5.height), guiRes_1.images[52], 10);

                if ((MyGUI.Button(new Rect(rect_5.x, rect_5.y + loopCount * item_height, rect_5.width, rect_5.height), string.Empty, taskBtnStyle_1)))
                {
                    // 任务栏点击
                    if (sliderControl1.IsClick || sliderControl5.IsClick)
                    {
                        this.tempCount = i;
                        GUIEvent(3);
                    }
                }
            }
            GUI.Label(new Rect(rect_6.x, rect_6.y + loopCount * item_height, rect_6.width, rect_6.height), taskName, CommonText.str18leftStyles[10]);
        }
    }

    /// <summary>
    /// 绘制提示图标
    /// </summary>
    /// <param name="rect"></param>
    /// <param name="state"></param>
    private void DrawStateIcon(Rect rect, byte state)
    {
        // STATE_CANT_ACCEPT reuses the accepted icon drawn in gray; any state not listed draws no
        // icon.
        if (state == Task.STATE_ACCEPTED)
        {
            GUI.DrawTexture(rect, stateAcceptedTex);
        }
        else if (state == Task.STATE_FINISHED)
        {
            GUI.DrawTexture(rect, stateFinishedTex);
        }
        else if (state == Task.STATE_NONE)
        {
            GUI.DrawTexture(rect, stateUnAccepteTex);
        }
        else if (state == Task.STATE_CANT_ACCEPT)
        {
            Graphics.DrawGrayTexture(rect, stateAcceptedTex);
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

    /// <summary>
    /// Records eventType on the GUI manager before the focus check, so even ignored events are
    /// recorded; the action itself runs only while the window has focus. The codes are: 1 close, 2
    /// show tempCount, 3 nothing, 4 claim the daily chest at temp_huoye, 5 finish taskIndicator, 6
    /// track showTask and close, 7 confirm quick finish, 8 clear the selection, 9 switch
    /// achievement category, 10 view selectReward, 11 accept.
    /// </summary>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus)
        {
            return;
        }
        switch (eventType)
        {
            case 1:
                Control.guiManager.CloseGUI(gdata.id);
                break;
            case 2:
                // The newly selected task replaces showTask, and the next draw remeasures its
                // layout.
                taskIndicator = tempCount;
                Control.taskManager.tasks.TryGetValue(taskIndicator, out this.showTask);
                CalcContentHeight();
                break;
            case 3:
                // 不作任何处理
                break;
            case 4:
                // 每日任务奖励
                Control.taskManager.DailyAward(true, temp_huoye);
                break;
            case 5:
                // 完成任务
                Control.taskManager.FinishTask(true, taskIndicator);
                break;
            case 6:
                Control.taskManager.ProcessTrackTask(showTask);
                Control.guiManager.CloseGUI();
                break;
            case 7:
                Task task;
                if (Control.taskManager.tasks.TryGetValue(taskIndicator, out task))
                {
                    // finish_cost is split on commas: part 0 indexes
                    // EnumManager.strEnumEconomicValue and part 1 is the amount shown. For
                    // example, "2,50" shows 50 with the name at index 2. A string with fewer than
                    // two parts or a non-numeric part throws.
                    string[] finishCost = task.finish_cost.Split(',');
                    Control.guiManager.OpenGUI(new QuestionGUI(string.Format("是否花费<{0}{1}>快速完成该任务？", int.Parse(finishCost[1]), EnumManager.strEnumEconomicValue[int.Parse(finishCost[0])]), new FinishTaskQuestion(taskIndicator)));
                }
                break;
            case 8:
                taskIndicator = -1;
                showTask = null;
                break;
            case 9:
                UpdateAchievementTasks();
                break;
            case 10:
                // iType 1 goes to ViewReward and iType 2 to the props viewer by id; any other type
                // does nothing.
                if (selectReward.iType == 1)
                {
                    Control.packageManager.ViewReward(selectReward);
                }
                else if (selectReward.iType == 2)
                {
                    Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, selectReward.id);
                }
                break;
            case 11:
                Task item;
                if (Control.taskManager.tasks.TryGetValue(taskIndicator, out item))
                {
                    // Below player level 35, accepting a TYPE_REWARD task first asks for
                    // confirmation through QuestionGUI with an AcceptTaskQuestion. Otherwise
                    // AcceptTask runs immediately for taskIndicator.
                    if (PlayerManager.player.iLevel < 35 && item.show_type == Task.TYPE_REWARD)
                    {
                        Control.guiManager.OpenGUI(new QuestionGUI("此类任务限制接受次数，请确认能完成后再接取！", new AcceptTaskQuestion(taskIndicator), true));
                    }
                    else
                    {
                        Control.taskManager.AcceptTask(true, taskIndicator);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Passes focus only to the sliders of the current tab. Sliders of other tabs keep their
    /// previous focus until SetFoucs runs while their tab is active.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
        if (toolbarIndex == 0 || toolbarIndex == 2)
        {
            this.sliderControl1.SetFoucs(ok);
            this.sliderControl2.SetFoucs(ok);
        }
        else if(toolbarIndex == 1)
        {
            this.sliderControl5.SetFoucs(ok);
            this.sliderControl6.SetFoucs(ok);
        }
        else
        {
            this.sliderControl4.SetFoucs(ok);
        }
    }
}

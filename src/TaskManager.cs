/*
 * Keeps the client's copy of the player's tasks and drives the task panel, new-player guidance and
 * server exchanges built on them. InitTask parses the full task list from a server reply into
 * tasks and taskDaily. UpdateTasksStates then prunes and advances each task, TaskSelect orders the
 * visible ids into taskIndicator, and any open task GUIs and the notice badge are refreshed.
 * AcceptTask, TaskEventState, FinishTask, DailyAward and RefreshCompete each send a request when
 * isReq is true and parse the matching reply when it is false, and SyncTaskEvent applies event
 * progress from a server message. Event progress is held in strings whose layout depends on the
 * event type, and GenerateEventInfoString, IsTaskEventFinished and GenerateCurCountString all
 * parse that same layout.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class TaskManager
{
    public string activeAwardStr = string.Empty;

    // 所有任务信息
    public Dictionary<int, Task> tasks;
    // 是否允许领取门派赏金任务
    public bool isShangmenEnable;
    /// <summary>
    /// Limit and accepted count for business reward tasks, both set from the init reply. AcceptTask
    /// increments shangmeng_accept, and UpdateMisionSystemNotice adds max minus accepted to the
    /// badge while isShangmenEnable is set.
    /// </summary>
    public short shangmeng_max;
    public short shangmeng_accept;
    // 是否允许领取阵营赏金任务
    public bool isZhenyingEnable;
    /// <summary>
    /// Same pair for camp reward tasks: AcceptTask increments zhenying_accept, and the badge counts
    /// the remainder only while isZhenyingEnable is set.
    /// </summary>
    public short zhenying_max;
    public short zhenying_accept;
    // 日常活跃度信息
    public short total_huoyue;
    /// <summary>
    /// finish_huoyue grows by each finished daily task's huo_yue in FinishTask and is compared
    /// against the thresholds in taskDaily.
    /// </summary>
    public short finish_huoyue;
    // 日常活跃度奖励信息
    public List<TaskDaily> taskDaily;
    // 所有限时任务信息
    public Dictionary<int, TaskTimeEvent> timeEvents;
    // 成就任务数量
    public short iChengJiuMissonCount;
    // 显示任务与成就数量
    public List<int> taskIndicator;
    // 副本任务追踪
    public List<int> fuBenTaskTrackList;

    public float activeAward;

    // <是否有日常活跃度可领取奖励>
    public static bool isHaveReward = false;

    /// <summary>
    /// Prefixes for the tip SyncTaskEvent shows when an event's progress first appears; one is
    /// picked at random for each tip.
    /// </summary>
    private static string[] CONTINUE_STRINGS = new string[] { "接下来，", "新的命令：", "别停下！", "继续冒险：" };

    // <自动选择任务编号>
    private int autoSelectedIndicator;
    // <标记是否第一次获取信息>
    private bool isFirstInit = true;

    /// <summary>
    /// All collections are created here, so the other methods can enumerate or clear them without
    /// null checks; Clear empties them but never replaces them.
    /// </summary>
    public TaskManager()
    {
        tasks = new Dictionary<int, Task>();
        timeEvents = new Dictionary<int, TaskTimeEvent>(); ;
        taskDaily = new List<TaskDaily>();

        taskIndicator = new List<int>();
        fuBenTaskTrackList = new List<int>();
    }

    /// <summary>
    /// Rebuilds taskIndicator, the ordered list of task ids for the side panel, and re-evaluates
    /// new-player guidance whenever the first listed task changes. Called after every change to
    /// tasks in this class, including from DelTask.
    /// </summary>
    public void TaskSelect()
    {
        // Holds the previous first task id so the guidance block below runs only when the
        // selection actually moves.
        int memorydemo = autoSelectedIndicator;
        List<Task> canNotAcceptList = new List<Task>();
        List<Task> finishedList = new List<Task>();
        List<Task> onGoingList = new List<Task>();
        List<Task> normalList = new List<Task>();
        //  获取并排序任务信息
        foreach (Task task in tasks.Values)
        {
            if (task.type == Task.TYPE_DAILY)
            {
                continue;
            }
            if (task.type == Task.TYPE_ACHIEVEMENT)
            {
                continue;
            }
            // Reward tasks (business or camp) stay hidden until their state leaves STATE_NONE;
            // daily and achievement tasks are never listed here.
            if (task.show_type == Task.TYPE_REWARD && task.state == Task.STATE_NONE)
            {
                continue;
            }
            if (task.state == Task.STATE_CANT_ACCEPT)
            {
                canNotAcceptList.Add(task);
            }
            else if (task.state == Task.STATE_FINISHED)
            {
                finishedList.Add(task);
            }
            else if (task.state == Task.STATE_ACCEPTED)
            {
                onGoingList.Add(task);
            }
            else
            {
                normalList.Add(task);
            }

        }
        // Panel order is: tasks that can't be accepted, then finished, then accepted, then all
        // others, each group sorted with Task's default comparison. For example, an accepted task
        // always lists after a finished one, whatever their ids.
        taskIndicator.Clear();
        canNotAcceptList.Sort();
        foreach (Task task in canNotAcceptList)
        {
            taskIndicator.Add(task.id);
        }
        finishedList.Sort();
        foreach (Task task in finishedList)
        {
            taskIndicator.Add(task.id);
        }
        onGoingList.Sort();
        foreach (Task task in onGoingList)
        {
            taskIndicator.Add(task.id);
        }
        normalList.Sort();
        foreach (Task task in normalList)
        {
            taskIndicator.Add(task.id);
        }
        canNotAcceptList = null;
        finishedList = null;
        onGoingList = null;
        normalList = null;
        // The scroll height grows with the number of rows, and the scroll position goes back to
        // the top on every rebuild.
        Control.fightGUI.sideHeight = taskIndicator.Count * FightGUI.taskItemHeight;
        Control.fightGUI.sliderY = 0.0f;
        // With an empty list autoSelectedIndicator keeps its old id, so memorydemo equals it and
        // the guidance block below is skipped.
        if (taskIndicator.Count > 0)
        {
            if (PlayerManager.isInScene)
            {
                Control.fightGUI.OpenMenu_2();
            }
            autoSelectedIndicator = taskIndicator[0];
        }
        Task selectedTask;
        if (memorydemo != autoSelectedIndicator)
        {
            if (tasks.TryGetValue(autoSelectedIndicator, out selectedTask))
            {
                // Guidance applies only to a guide-flagged main task that is still open (not
                // cant-accept and not finished); any other newly selected task resets guidance.
                if (IsNewPlayerGuideTask(selectedTask) && selectedTask.type == Task.TYPE_MAIN && selectedTask.state != Task.STATE_CANT_ACCEPT && selectedTask.state != Task.STATE_FINISHED)
                {
                    // Outside a scene, or while some GUI is open, the check is deferred through a
                    // guiManager flag instead of starting the guide now; only the in-scene case
                    // with no open GUI starts it at once.
                    if (!PlayerManager.isInScene)
                    {
                        Control.guiManager.isNeedCheckGuide2 = true;
                    }
                    else
                    {
                        if (Control.guiManager.GetGUICount() != 0)
                        {
                            Control.guiManager.isNeedCheckGuide = true;
                        }
                        else
                        {
                            CheckGuideTask(selectedTask);
                        }
                    }
                }
                else
                {
                    Control.guideManager.ResetGuide();
                }
            }
        }
    }

    private bool IsNewPlayerGuideTask(Task task)
    {
        // Any positive xinshou_yindao marks a guide task; zero or a negative value does not.
        if (task.xinshou_yindao > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Starts guidance for the task at its first unfinished event, passing the task id as a string.
    /// With events [finished, accepted, none] the index is 1; if every event is finished, or the
    /// task has none, the index stays 0.
    /// </summary>
    private void CheckGuideTask(Task task)
    {
        int index = 0;
        for (int i = 0; i < task.task_event.Length; i++)
        {
            if (task.task_event[i].state == TaskEvent.STATE_FINISHED)
            {
                continue;
            }
            index = i;
            break;
        }
        Control.guideManager.StartGuide(task.id.ToString(), index);
    }

    /// <summary>
    /// Deferred counterpart of the guidance start in TaskSelect, using the currently selected id.
    /// Unlike TaskSelect, it does not test xinshou_yindao; it only requires an open main task.
    /// </summary>
    public void CheckGuideTask2()
    {
        Task selectedTask;
        if (tasks.TryGetValue(autoSelectedIndicator, out selectedTask))
        {
            if (selectedTask.type == Task.TYPE_MAIN && selectedTask.state != Task.STATE_CANT_ACCEPT && selectedTask.state != Task.STATE_FINISHED)
            {
                CheckGuideTask(selectedTask);
            }
        }
    }

    // <所有任务进行排序>
    public void SortWithTaskState(List<Task> taskList, List<int> returnTaskList)
    {
        // Uses the same four-group order as TaskSelect but applies no type or reward filtering. It
        // appends ids to returnTaskList without clearing it, so callers pass an empty list when
        // they want only this ordering.
        List<Task> canNotAcceptList = new List<Task>();
        List<Task> finishedList = new List<Task>();
        List<Task> onGoingList = new List<Task>();
        List<Task> normalList = new List<Task>();
        foreach (Task task in taskList)
        {
            if (task.state == Task.STATE_CANT_ACCEPT)
            {
                canNotAcceptList.Add(task);
            }
            else if (task.state == Task.STATE_FINISHED)
            {
                finishedList.Add(task);
            }
            else if (task.state == Task.STATE_ACCEPTED)
            {
                onGoingList.Add(task);
            }
            else
            {
                normalList.Add(task);
            }
        }
        canNotAcceptList.Sort();
        foreach (Task task in canNotAcceptList)
        {
            returnTaskList.Add(task.id);
        }
        finishedList.Sort();
        foreach (Task task in finishedList)
        {
            returnTaskList.Add(task.id);
        }
        onGoingList.Sort();
        foreach (Task task in onGoingList)
        {
            returnTaskList.Add(task.id);
        }
        normalList.Sort();
        foreach (Task task in normalList)
        {
            returnTaskList.Add(task.id);
        }
        canNotAcceptList = null;
        finishedList = null;
        onGoingList = null;
        normalList = null;
    }

    // <清除任务系统所有信息>
    public void Clear()
    {
        // Resetting isFirstInit makes the next InitTask reply run the first-init path again, which
        // forces fully completed tasks to FINISHED and recomputes isHaveReward. The scalar
        // counters are not reset here; the next init reply overwrites them.
        isFirstInit = true;
        tasks.Clear();
        taskDaily.Clear();
        timeEvents.Clear();
        taskIndicator.Clear();
        fuBenTaskTrackList.Clear();
    }

    /// <summary>
    /// Any timer for the task is cancelled and its timeEvents entry removed; the panel is rebuilt
    /// only if the task was present.
    /// </summary>
    public void DelTask(int taskid)
    {
        if (timeEvents.ContainsKey(taskid))
        {
            Control.eventTimerManager.Del(timeEvents[taskid]);
            timeEvents.Remove(taskid);
        }
        if (tasks.ContainsKey(taskid))
        {
            tasks.Remove(taskid);
            // InitTask calls DelTask before each Add, so re-sending a task that is already known
            // also rebuilds the panel at that point of parsing.
            TaskSelect();
        }
    }

    // <请求返回任务系统信息>
    public void InitTask(bool isReq, Message msg)
    {
        // The request carries no payload. The reply branch must read fields in exactly the order
        // the server writes them, because every Get call advances the message, and a single
        // misread shifts all later fields.
        if (isReq)
        {
            Message sendMsg = new Message(1420);
            sendMsg.Send();
            sendMsg = null;
        }
        else
        {
            // Only 0 carries data. -1 and -2 show a tip, and any other value is ignored without
            // touching existing state.
            short result = msg.GetShort();
            if (result == 0)
            {
                shangmeng_max = msg.GetShort();
                shangmeng_accept = msg.GetShort();
                zhenying_max = msg.GetShort();
                zhenying_accept = msg.GetShort();
                total_huoyue = msg.GetShort();
                finish_huoyue = msg.GetShort();

                // Tasks arrive as a counted list. Each one is read in full, including its reward
                // and event arrays, before the next one starts.
                short task_count = msg.GetShort();
                for (int i = 0; i < task_count; ++i)
                {
                    Task task = new Task();
                    task.id = msg.GetInt();
                    task.name = msg.GetString();
                    task.type = msg.GetByte();
                    // show_type groups raw types for display: main and branch share one group, and
                    // business and camp both count as reward tasks. Seeing either reward type
                    // enables the matching badge count. A type outside these branches leaves
                    // show_type at its default.
                    if (task.type == Task.TYPE_MAIN || task.type == Task.TYPE_BRANCH)
                    {
                        task.show_type = Task.TYPE_MAIN_BRANCH;
                    }
                    else if (task.type == Task.TYPE_BUSINESS)
                    {
                        task.show_type = Task.TYPE_REWARD;
                        isShangmenEnable = true;
                    }
                    else if (task.type == Task.TYPE_CAMP)
                    {
                        task.show_type = Task.TYPE_REWARD;
                        isZhenyingEnable = true;
                    }
                    else if (task.type == Task.TYPE_DAILY)
                    {
                        task.show_type = Task.TYPE_DAILY;
                    }
                    else if (task.type == Task.TYPE_ACHIEVEMENT)
                    {
                        task.show_type = Task.TYPE_ACHIEVEMENT;
                    }
                    task.level = msg.GetByte();
                    task.chengjiu_type = msg.GetByte();
                    task.state = msg.GetByte();
                    task.fenlei_paixu = msg.GetInt();
                    task.xinshou_yindao = msg.GetByte();
                    task.min_dengji = msg.GetShort();
                    task.max_dengji = msg.GetShort();
                    task.xuqiu_zhenying = msg.GetShort();
                    task.xian_shi = msg.GetInt();
                    task.max_count = msg.GetShort();
                    task.finish_count = msg.GetShort();
                    task.finish_cost = msg.GetString();
                    task.huo_yue = msg.GetShort();

                    // Item rewards (iType 2) carry an int id, name, count, icon and quality, and
                    // the icon texture is loaded immediately. Numeric rewards (iType 1) carry only
                    // a byte id and an amount; FinishTask and GetRewardStr use that id as an
                    // economic-value index.
                    short jiangli_wupin_count = msg.GetShort();
                    task.jiangli_wupin = new Reward[jiangli_wupin_count];
                    for (int k = 0; k < jiangli_wupin_count; ++k)
                    {
                        Reward reward = new Reward();
                        reward.iType = 2;
                        reward.id = msg.GetInt();
                        reward.strName = msg.GetString();
                        reward.iNum = msg.GetInt();
                        reward.strIcon = msg.GetString();
                        reward.iQuality = msg.GetByte();
                        reward.texIcon = Resource.GetIcon(reward.strIcon, 92, 92, false, false);
                        task.jiangli_wupin[k] = reward;
                    }
                    short jiangli_shuzhi_count = msg.GetShort();
                    task.jiangli_shuzhi = new Reward[jiangli_shuzhi_count];
                    for (int k = 0; k < jiangli_shuzhi_count; ++k)
                    {
                        Reward reward = new Reward();
                        reward.iType = 1;
                        reward.id = msg.GetByte();
                        reward.iNum = msg.GetInt();
                        task.jiangli_shuzhi[k] = reward;
                    }

                    // The gonghui reward arrays repeat the same two layouts as the jiangli arrays
                    // above.
                    short gonghui_wupin_count = msg.GetShort();
                    task.gonghui_wupin = new Reward[gonghui_wupin_count];
                    for (int k = 0; k < gonghui_wupin_count; ++k)
                    {
                        Reward reward = new Reward();
                        reward.iType = 2;
                        reward.id = msg.GetInt();
                        reward.strName = msg.GetString();
                        reward.iNum = msg.GetInt();
                        reward.strIcon = msg.GetString();
                        reward.iQuality = msg.GetByte();
                        reward.texIcon = Resource.GetIcon(reward.strIcon, 92, 92, false, false);
                        task.gonghui_wupin[k] = reward;
                    }
                    short gonghui_shuzhi_count = msg.GetShort();
                    task.gonghui_shuzhi = new Reward[gonghui_shuzhi_count];
                    for (int k = 0; k < gonghui_shuzhi_count; ++k)
                    {
                        Reward reward = new Reward();
                        reward.iType = 1;
                        reward.id = msg.GetByte();
                        reward.iNum = msg.GetInt();
                        task.gonghui_shuzhi[k] = reward;
                    }

                    // Each event carries its type, state, guide string, description and required
                    // items, then the total and current counts as raw strings whose format depends
                    // on the event type (see IsTaskEventFinished).
                    short task_event_count = msg.GetShort();
                    task.task_event = new TaskEvent[task_event_count];
                    for (int k = 0; k < task_event_count; ++k)
                    {
                        TaskEvent taskEvent = new TaskEvent();
                        taskEvent.type = msg.GetShort();
                        taskEvent.state = msg.GetByte();
                        taskEvent.guide = msg.GetString();
                        taskEvent.desc = msg.GetString();
                        // Required items carry a delete byte in place of the icon that task
                        // rewards carry, so their field layout differs from the reward items
                        // above.
                        short xuqiu_wupin_count = msg.GetShort();
                        taskEvent.xuqiu_wupin = new Reward[xuqiu_wupin_count];
                        for (int l = 0; l < xuqiu_wupin_count; ++l)
                        {
                            Reward xuqiu_wupin = new Reward();
                            xuqiu_wupin.iType = 2;
                            xuqiu_wupin.id = msg.GetInt();
                            xuqiu_wupin.strName = msg.GetString();
                            xuqiu_wupin.iNum = msg.GetInt();
                            xuqiu_wupin.iQuality = msg.GetByte();
                            xuqiu_wupin.delete = msg.GetByte();
                            taskEvent.xuqiu_wupin[l] = xuqiu_wupin;
                        }
                        taskEvent.total_count = msg.GetString();
                        taskEvent.cur_count = msg.GetString();
                        task.task_event[k] = taskEvent;
                    }

                    // Dictionary.Add throws on a duplicate key, so any existing entry is removed
                    // first; this also cancels that task's old timer before a new one may be
                    // registered below.
                    DelTask(task.id);
                    tasks.Add(task.id, task);
                    // A positive xian_shi registers a countdown and records it in timeEvents, so
                    // DelTask can cancel it later. A value of 0 makes UpdateTaskState remove the
                    // task, and a negative value keeps the task with no timer.
                    if (task.xian_shi > 0)
                    {
                        TaskTimeEvent taskTimeEvent = new TaskTimeEvent(task.xian_shi, true, task.id);
                        Control.eventTimerManager.Add(taskTimeEvent);
                        timeEvents.Add(task.id, taskTimeEvent);
                    }
                    if (task.state == Task.STATE_ACCEPTED)
                    {
                        Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.EAcceptMission, task.id.ToString());
                    }
                }

                // Daily reward tiers are replaced wholesale on each init. FinishTask reads the
                // first three entries as the low, middle and high thresholds.
                short daily_task_count = msg.GetShort();
                taskDaily.Clear();
                for (int i = 0; i < daily_task_count; ++i)
                {
                    TaskDaily daily = new TaskDaily();
                    daily.huo_yue = msg.GetShort();
                    daily.flag = msg.GetByte();
                    short jiangli_count = msg.GetShort();
                    daily.jiangli = new Reward[jiangli_count];
                    for (int k = 0; k < jiangli_count; ++k)
                    {
                        Reward jiangli = new Reward();
                        jiangli.iType = msg.GetByte();
                        jiangli.id = msg.GetInt();
                        jiangli.iNum = msg.GetInt();
                        jiangli.strName = msg.GetString();
                        jiangli.strIcon = msg.GetString();
                        jiangli.texIcon = Resource.GetIcon(jiangli.strIcon, 92, 92, false, false);
                        jiangli.iQuality = msg.GetByte();
                        jiangli.iPlayerLevel = msg.GetShort();
                        jiangli.strDes = msg.GetString();
                        daily.jiangli[k] = jiangli;
                    }
                    taskDaily.Add(daily);
                }

                // States are updated before TaskSelect because UpdateTaskState may delete tasks or
                // mark them FINISHED, and TaskSelect groups by state.
                UpdateTasksStates(isFirstInit);
                TaskSelect();

                UpdateTaskGUI();
                // The daily reward flag is recomputed from the reply only on the first init; on
                // later inits FinishTask and DailyAward keep it current.
                if (isFirstInit)
                {
                    isFirstInit = false;
                    UpdateTaskDailyRewardState();
                }
                // The dungeon tracking list is rebuilt only when PlayerManager.isInScene is false,
                // and it uses the current scene's iBaseId.
                if (!PlayerManager.isInScene)
                {
                    UpdateFubenTaskTrackList(SceneManager.sceneCore.iBaseId);
                }
                UpdateMisionSystemNotice();
            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "任务初始化请求失败！（错误码：-1）", Color.red, false));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "任务初始化服务器错误！（错误码：-2）", Color.red, false));
            }
        }
    }


    // <更新副本内的任务追踪列表>
    public void UpdateFubenTaskTrackList(int sceneId)
    {
        // Lists active tasks whose first accepted event points at sceneId. The guide string is
        // "kind,rest": kind 1 looks up the scene of the NPC in the first rest field, kind 2 uses
        // rest as the scene id, and kind 8 uses the first rest field. For example, "8,1005,1,2,3"
        // gives scene 1005.
        fuBenTaskTrackList.Clear();
        foreach (Task task in tasks.Values)
        {
            // Achievements, finished tasks and tasks never accepted are never tracked.
            if (task.type == Task.TYPE_ACHIEVEMENT || task.state == Task.STATE_FINISHED || task.state == Task.STATE_NONE)
            {
                continue;
            }
            for (int i = 0; i < task.task_event.Length; ++i)
            {
                // For any other guide kind, or a guide with no comma, guideSceneId stays 0, so
                // such events match only when sceneId is 0.
                int guideSceneId = 0;
                if (task.task_event[i].state == TaskEvent.STATE_ACCEPTED)
                {
                    int index = task.task_event[i].guide.IndexOf(',');
                    if (index != -1)
                    {
                        string indexStr = task.task_event[i].guide.Substring(0, index);
                        string restStr = task.task_event[i].guide.Substring(index + 1);
                        if (indexStr.Equals("1"))
                        {
                            guideSceneId = NPCManager.GetSceneIDFromNPC(int.Parse(restStr.Split(',')[0]));
                        }
                        else if (indexStr.Equals("2"))
                        {
                            guideSceneId = int.Parse(restStr);
                        }
                        else if (indexStr.Equals("8"))
                        {
                            string[] guideArgs = restStr.Split(',');
                            guideSceneId = int.Parse(guideArgs[0]);
                        }
                    }
                    if (sceneId == guideSceneId)
                    {
                        fuBenTaskTrackList.Add(task.id);
                    }
                    // Only the first event in STATE_ACCEPTED is considered; the loop stops there
                    // whether or not the scene matched.
                    break;
                }
            }
        }
        // Sets the second panel's height from the row count and scrolls it back to the top,
        // mirroring what TaskSelect does for the main panel.
        Control.fightGUI.sideHeight2 = fuBenTaskTrackList.Count * FightGUI.taskItemHeight;
        Control.fightGUI.sliderY2 = 0.0f;
    }

    // <直接请求返回刷新>
    private void UpdateTaskGUI()
    {
        // Each of these refreshers updates its GUI only if that GUI is currently open, and does
        // nothing otherwise.
        TaskGUI gui = (TaskGUI)Control.guiManager.FindGUI(GUIDef.GUI_TaskGUI);
        if (gui != null)
        {
            gui.UpdateTaskData();
        }
    }

    private void UpdateBusinessRewardGUI()
    {
        BusinessRewardGUI gui = (BusinessRewardGUI)Control.guiManager.FindGUI(GUIDef.GUI_BusinessRewardGUI);
        if (gui != null)
        {
            gui.UpdateTaskData();
        }
    }

    private void UpdateCampRewardTwoGUI()
    {
        CampRewardTwoGUI gui = (CampRewardTwoGUI)Control.guiManager.FindGUI(GUIDef.GUI_CampRewardTwoGUI);
        if (gui != null)
        {
            gui.UpdateTaskData();
        }
    }

    private void UpdateCampRewardOneGUI()
    {
        CampRewardOneGUI gui = (CampRewardOneGUI)Control.guiManager.FindGUI(GUIDef.GUI_CampRewardOneGUI);
        if (gui != null)
        {
            gui.UpdateTaskData();
        }
    }


    // <更新所有任务状态>
    public void UpdateTasksStates(bool isFirstInit = false)
    {
        Task task;
        // Keys are copied first because UpdateTaskState can call DelTask, and removing from a
        // Dictionary while enumerating its Keys would throw. The TryGetValue check skips ids
        // already removed earlier in the same pass.
        List<int> taskIds = new List<int>(tasks.Keys);
        foreach (int id in taskIds)
        {
            if (tasks.TryGetValue(id, out task))
            {
                UpdateTaskState(task, isFirstInit);
            }
        }
    }
    // <更新单个任务状态>
    public void UpdateTaskState(Task task, bool isFirstInit)
    {
        // Removal checks run in order, and the first match deletes the task and stops: xian_shi of
        // 0, an unaccepted task outside its [min_dengji, max_dengji] level range, a camp
        // requirement (anything but -1) that differs from the player's camp, and an unaccepted
        // reward task whose finish_count exceeds max_count. For example, 6 of 5 is removed while 5
        // of 5 is kept.
        if (task.xian_shi == 0)
        {
            DelTask(task.id);
            return;
        }
        if (task.state == Task.STATE_NONE)
        {
            if (PlayerManager.player.iLevel < task.min_dengji || PlayerManager.player.iLevel > task.max_dengji)
            {
                DelTask(task.id);
                return;
            }
        }
        if (task.xuqiu_zhenying != -1 && task.xuqiu_zhenying != PlayerManager.player.bCamp)
        {
            DelTask(task.id);
            return;
        }
        if (task.show_type == Task.TYPE_REWARD && task.state == Task.STATE_NONE && task.finish_count > task.max_count)
        {
            DelTask(task.id);
            return;
        }
        //  如果是第一次初始化则强制转FINISHED
        if (isFirstInit)
        {
            bool isFinish = true;
            for (int i = 0; i < task.task_event.Length; ++i)
            {
                if (task.task_event[i].state != TaskEvent.STATE_FINISHED)
                {
                    isFinish = false;
                }
            }
            if (isFinish)
            {
                task.state = Task.STATE_FINISHED;
                GenerateTaskInfoString(task);
                UpdateMiniShow(task);
                return;
            }
        }
        // Non-achievement tasks advance one step at a time: the scan stops at the first event that
        // is not finished. Achievement tasks check every event, so several event requests can go
        // out in one call.
        if (task.state != Task.STATE_FINISHED && task.state != Task.STATE_CANT_ACCEPT)
        {
            if (task.type != Task.TYPE_ACHIEVEMENT)
            {
                for (int i = 0; i < task.task_event.Length; ++i)
                {
                    // For a not-yet-started event of a non-reward task, holding enough required
                    // items either opens the submit dialog or, during first init, sends the event
                    // request with flag 0 directly. Event indexes sent to the server are 1-based,
                    // which is why i + 1 is used.
                    if (task.task_event[i].state == TaskEvent.STATE_NONE)
                    {
                        if (task.show_type != Task.TYPE_REWARD)
                        {
                            if (CheckRequiredGoods(task.task_event[i]))
                            {
                                if (!isFirstInit)
                                {
                                    Control.guiManager.OpenGUI(new TaskSubmitGoodsGUI(task, i));
                                }
                                else
                                {
                                    TaskEventState(true, task.id, (byte)(i + 1), 0, null);
                                }
                            }
                        }
                        break;
                    }
                    else if (task.task_event[i].state == TaskEvent.STATE_ACCEPTED)
                    {
                        // An accepted event that has met its target is reported with flag 1,
                        // except type 112. That type compares player level, and SyncTaskEvent also
                        // excludes it from progress tips.
                        if (IsTaskEventFinished(task.task_event[i]))
                        {
                            if (task.task_event[i].type != 112)
                            {
                                TaskEventState(true, task.id, (byte)(i + 1), 1, null);
                            }
                        }
                        break;
                    }
                    else
                    {
                        // A reward task whose final event is reached in the finished state is
                        // marked FINISHED locally, with no request sent.
                        if (i == task.task_event.Length - 1 && task.show_type == Task.TYPE_REWARD)
                        {
                            task.state = Task.STATE_FINISHED;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < task.task_event.Length; ++i)
                {
                    if (task.task_event[i].state == TaskEvent.STATE_NONE)
                    {
                        if (CheckRequiredGoods(task.task_event[i]))
                        {
                            TaskEventState(true, task.id, (byte)(i + 1), 0, null);
                        }
                    }
                    else if (task.task_event[i].state == TaskEvent.STATE_ACCEPTED)
                    {
                        if (IsTaskEventFinished(task.task_event[i]) && task.task_event[i].type != 112)
                        {
                            TaskEventState(true, task.id, (byte)(i + 1), 1, null);
                        }
                    }
                }
            }

        }
        // Descriptions and the mini panel text are rebuilt for every task that was not deleted
        // above.
        GenerateTaskInfoString(task);
        UpdateMiniShow(task);
    }

    // <检查提交物品>
    public bool CheckRequiredGoods(TaskEvent te)
    {
        // Returns true only when the package holds at least iNum of every required item. An event
        // with no required items returns true.
        bool ret = true;
        for (int i = 0; i < te.xuqiu_wupin.Length; ++i)
        {
            if (Control.packageManager.GetPropsNumByID(te.xuqiu_wupin[i].id, 1) < te.xuqiu_wupin[i].iNum)
            {
                ret = false;
                break;
            }
        }
        return ret;
    }

    // <根据当前与总数判断事件状态>
    public bool IsTaskEventFinished(TaskEvent te)
    {
        // Counts are strings parsed with int.Parse, so for the plain numeric types both strings
        // must hold integers. Multi-entry types use "|" between entries: total entries are
        // "id,name,required", and current entries are "id,count".
        bool isFinished = false;
        switch (te.type)
        {
            case 1:
                if (int.Parse(te.cur_count) >= int.Parse(te.total_count))
                {
                    isFinished = true;
                }
                break;
            case 2:
            case 3:
            case 5:
            case 10:
            case 100:
                if (int.Parse(te.cur_count) >= int.Parse(te.total_count))
                {
                    isFinished = true;
                }
                break;
            // Types 4 and 9 compare each total entry's required field with the matching current
            // entry's count. For example, total "11,A,5|12,B,3" with current "11,5|12,2" is
            // unfinished because 3 > 2. An empty current string is always unfinished.
            case 4:
                if (te.cur_count.Equals(string.Empty))
                {
                    isFinished = false;
                }
                else
                {
                    string[] totalArray = te.total_count.Split('|');
                    string[] curArray = te.cur_count.Split('|');
                    isFinished = true;
                    for (int i = 0; i < totalArray.Length; ++i)
                    {
                        if (int.Parse(totalArray[i].Split(',')[2]) > int.Parse(curArray[i].Split(',')[1]))
                        {
                            isFinished = false;
                            break;
                        }
                    }
                }
                break;
            // Types 6 and 7 ignore cur_count and check the live package count of each entry's id
            // against its required amount. Type 8 does the same for a single entry with no "|".
            case 6:
            case 7:
                string[] totalCounts = te.total_count.Split('|');
                isFinished = true;
                for (int i = 0; i < totalCounts.Length; ++i)
                {
                    if (int.Parse(totalCounts[i].Split(',')[2]) > Control.packageManager.GetPropsNumByID(int.Parse(totalCounts[i].Split(',')[0]), 1))
                    {
                        isFinished = false;
                        break;
                    }
                }
                break;
            case 8:
                string[] kidTotalCounts = te.total_count.Split(',');
                isFinished = true;
                if (int.Parse(kidTotalCounts[2]) > Control.packageManager.GetPropsNumByID(int.Parse(kidTotalCounts[0]), 1))
                {
                    isFinished = false;
                }
                break;
            case 9:
                if (te.cur_count.Equals(string.Empty))
                {
                    isFinished = false;
                }
                else
                {
                    string[] totalArray = te.total_count.Split('|');
                    string[] curArray = te.cur_count.Split('|');
                    isFinished = true;
                    for (int i = 0; i < totalArray.Length; ++i)
                    {
                        if (int.Parse(totalArray[i].Split(',')[2]) > int.Parse(curArray[i].Split(',')[1]))
                        {
                            isFinished = false;
                            break;
                        }
                    }
                }
                break;
            // Type 112 finishes once the player's level reaches total_count; for example, total
            // "30" is met at level 30.
            case 112:
                if (PlayerManager.player.iLevel >= int.Parse(te.total_count))
                {
                    isFinished = true;
                }
                break;
            case 113:
                if (int.Parse(te.cur_count) >= int.Parse(te.total_count))
                {
                    isFinished = true;
                }
                break;
            default:
                if (int.Parse(te.cur_count) >= int.Parse(te.total_count))
                {
                    isFinished = true;
                }
                break;
        }
        return isFinished;
    }


    // <处理追踪事件>
    public void ProcessTrackTaskEvent(Task task, TaskEvent te, int eventIndex)
    {
        // The guide string is "kind,rest". A null, empty or "~" guide shows the can't-track tip,
        // and a guide with no comma shows the bad-identifier tip. The kind must parse as an
        // integer.
        if (te.guide == null || te.guide.Equals(string.Empty) || te.guide.Equals("~"))
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "无法追踪，请自行摸索！", Color.red, false));
            return;
        }
        int index = te.guide.IndexOf(',');
        if (index != -1)
        {
            string indexStr = te.guide.Substring(0, index);
            string restStr = te.guide.Substring(index + 1);
            switch (int.Parse(indexStr))
            {
                // Kind 0 tracks the NPC without a task id (-1), while kind 1 passes the task's id.
                // Both hand rest and the event index through unchanged.
                case 0:
                    Control.npcManager.TrackNPCFromTask(-1, eventIndex, restStr);
                    break;
                case 1:
                    Control.npcManager.TrackNPCFromTask(task.id, eventIndex, restStr);
                    break;
                case 2:
                    int crossingId = int.Parse(restStr);
                    FubenManager.OpenCrossingGUI(crossingId);
                    break;
                case 3:
                    int chapterId = int.Parse(restStr);
                    FubenManager.OpenChapterGUI(chapterId);
                    break;
                case 4:
                    Control.fightGUI.SwitchModule((int)FightGUI.Module.eTreasure);
                    break;
                case 5:
                    Control.fightGUI.SwitchModule((int)FightGUI.Module.eActivity);
                    break;
                case 6:
                    Control.fightGUI.SwitchModule((int)FightGUI.Module.eMall);
                    break;
                case 7:
                    Control.fightGUI.SwitchModule((int)FightGUI.Module.eFuliChongzhi);
                    break;
                // Kind 8 expects rest as "scene,x,y,z"; for example, "1005,1.5,0,2" sends the
                // player toward position (1.5, 0, 2) in scene 1005.
                case 8:
                    string[] sceneInfo = restStr.Split(',');
                    int sceneID = int.Parse(sceneInfo[0]);
                    float posX = float.Parse(sceneInfo[1]);
                    float posY = float.Parse(sceneInfo[2]);
                    float posZ = float.Parse(sceneInfo[3]);
                    TransmitManager.TrackWildWorld(sceneID, new Vector3(posX, posY, posZ));
                    break;
                case 9:
                    Control.npcManager.TrackNPC(int.Parse(restStr), true);
                    break;
                case 10:
                    Control.guiManager.OpenGUI(new AuctionMainGUI(restStr));
                    break;
                case 11:
                    Control.guiManager.OpenGUI(new StoreBusinessGUI((BusinessManager.EnumStoreType)(byte)(int.Parse(restStr))));
                    break;
                // Kinds 12 and 18 compare rest with fixed codes and open the matching entrance or
                // task tab, so any other rest value opens nothing. Kinds without a branch, and the
                // empty ones, do nothing.
                case 12:
                    if (restStr.Equals(Convert.ToString(101)))
                    {
                        Control.guiManager.OpenGUI(new PlayEntranceGUI(101));
                    }
                    if (restStr.Equals(Convert.ToString(102)))
                    {
                        Control.guiManager.OpenGUI(new PlayEntranceGUI(102));
                    }
                    if (restStr.Equals(Convert.ToString(103)))
                    {
                        Control.guiManager.OpenGUI(new PlayEntranceGUI(103));
                    }
                    if (restStr.Equals(Convert.ToString(104)))
                    {
                        Control.guiManager.OpenGUI(new PlayEntranceGUI(104));
                    }
                    if (restStr.Equals(Convert.ToString(105)))
                    {
                        Control.guiManager.OpenGUI(new PlayEntranceGUI(105));
                    }
                    if (restStr.Equals(Convert.ToString(106)))
                    {
                        Control.guiManager.OpenGUI(new PlayEntranceGUI(106));
                    }
                    if (restStr.Equals(Convert.ToString(107)))
                    {
                        Control.guiManager.OpenGUI(new PlayEntranceGUI(107));
                    }
                    break;
                case 13:
                    break;
                case 14:
                    break;
                case 15:
                    break;
                case 16:
                    break;
                case 17:
                    break;
                case 18:
                    if (restStr.Equals(Convert.ToString(101)))
                    {
                        Control.guiManager.OpenGUI(new TaskGUI(0));
                    }
                    if (restStr.Equals(Convert.ToString(102)))
                    {
                        Control.guiManager.OpenGUI(new TaskGUI(1));
                    }
                    if (restStr.Equals(Convert.ToString(103)))
                    {
                        Control.guiManager.OpenGUI(new TaskGUI(2));
                    }
                    if (restStr.Equals(Convert.ToString(104)))
                    {
                        Control.guiManager.OpenGUI(new TaskGUI(3, 1));
                    }
                    if (restStr.Equals(Convert.ToString(105)))
                    {
                        Control.guiManager.OpenGUI(new TaskGUI(3, 2));
                    }
                    if (restStr.Equals(Convert.ToString(106)))
                    {
                        Control.guiManager.OpenGUI(new TaskGUI(3, 3));
                    }
                    if (restStr.Equals(Convert.ToString(107)))
                    {
                        Control.guiManager.OpenGUI(new TaskGUI(3, 4));
                    }
                    if (restStr.Equals(Convert.ToString(108)))
                    {
                        Control.guiManager.OpenGUI(new TaskGUI(3, 0));
                    }
                    break;
                case 19:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, restStr, Color.green, false));
                    break;

                case 104:
                    break;
                case 107:
                    break;
                case 108:
                    break;
                // Kinds 109 to 111 open the equipment screen with different mode strings; a null
                // result from GetGUIFromID shows the no-equipment tip instead.
                case 109:
                    IGUI tempGUI1 = Control.guiManager.GetGUIFromID(GUIDef.GUI_EquipStrengthenGUI, "3", null);
                    if (tempGUI1 != null)
                    {
                        Control.guiManager.OpenGUI(tempGUI1);
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "没有身着装备", Color.red, false));
                    }
                    break;
                case 110:
                    IGUI tempGUI2 = Control.guiManager.GetGUIFromID(GUIDef.GUI_EquipStrengthenGUI, "2", null);
                    if (tempGUI2 != null)
                    {
                        Control.guiManager.OpenGUI(tempGUI2);
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "没有身着装备", Color.red, false));
                    }
                    break;
                case 111:
                    IGUI tempGUI3 = Control.guiManager.GetGUIFromID(GUIDef.GUI_EquipStrengthenGUI, "1", null);
                    if (tempGUI3 != null)
                    {
                        Control.guiManager.OpenGUI(tempGUI3);
                    }
                    else
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "没有身着装备", Color.red, false));
                    }
                    break;
                case 113:
                    Control.guiManager.OpenGUI(Control.guiManager.GetGUIFromID(GUIDef.GUI_MapGUI, "0", null));
                    break;
                case 105:
                    break;
                case 106:
                    break;
                case 112:
                    break;
            }
        }
        else
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "引导标识错误！", Color.red, false));
            return;
        }
    }

    // <处理追踪任务>
    public void ProcessTrackTask(Task task)
    {
        // Tracks a task by its first unfinished event, or opens the task window when none remain.
        // A task that can't be accepted only gets a level tip naming min_dengji.
        if (task.state == Task.STATE_CANT_ACCEPT)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, string.Format("等级不足，请先提升到【{0}】级！", task.min_dengji), Color.green, false));
            return;
        }
        TaskEvent unfinishedEvent = null;
        int index = 0;
        foreach (TaskEvent te in task.task_event)
        {
            // index is incremented before the state test, so it ends as the 1-based position of
            // the chosen event. For example, events [finished, accepted] give index 2.
            index += 1;
            if (te.state == TaskEvent.STATE_FINISHED)
            {
                continue;
            }
            else
            {
                unfinishedEvent = te;
                break;
            }
        }
        if (unfinishedEvent == null)
        {
            // If no event is unfinished, including a task with no events, a TaskGUI for this task
            // opens unless the task window is already open.
            if (Control.guiManager.FindGUI(GUIDef.GUI_TaskGUI) == null)
            {
                Control.guiManager.OpenGUI(new TaskGUI(task));
            }
        }
        else
        {
            ProcessTrackTaskEvent(task, unfinishedEvent, index);
        }
    }

    // <接任务与返回任务提交结果>
    public void AcceptTask(bool isReq, int task_id, Message msg = null)
    {
        if (isReq)
        {
            // The request carries only the task id. The reply sets the task to accepted and takes
            // the first event's state from the server.
            Message sendMsg = new Message(1421);
            sendMsg.PutInt(task_id);
            sendMsg.Send();
            sendMsg = null;
            MessageHandler.EnableSendingStatus(11421);
        }
        else
        {
            short result = msg.GetShort();
            if (result == 0)
            {
                int task_id1 = msg.GetInt();
                byte event1_state = msg.GetByte();
                Task task;
                // A reply for a task id not in tasks is ignored completely: no state change, tip
                // or reselection.
                if (tasks.TryGetValue(task_id1, out task))
                {
                    task.state = Task.STATE_ACCEPTED;
                    // Reply handling assumes the task has at least one event. UpdateTaskState then
                    // runs with isFirstInit false, so an event already satisfied can immediately
                    // send its request or open the submit dialog.
                    task.task_event[0].state = event1_state;
                    UpdateTaskState(task, false);

                    // Accepting a business or camp reward task increments its accepted count, so
                    // the badge computed from max minus accepted shrinks.
                    if (task.type == Task.TYPE_BUSINESS)
                    {
                        shangmeng_accept++;
                        UpdateBusinessRewardGUI();
                    }
                    else if (task.type == Task.TYPE_CAMP)
                    {
                        zhenying_accept++;
                        UpdateCampRewardOneGUI();
                        UpdateCampRewardTwoGUI();
                    }
                    string str = string.Format("接受任务【{0}】", task.name);
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, str, Color.green, false));
                    ChatSystemManager.HandleLoaclMessage(str, ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                    TaskSelect();

                    Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.EAcceptMission, task.id.ToString());
                }
            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "接任务请求失败！（错误码：-1）", Color.red, false));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "接任务服务器错误！（错误码：-2）", Color.red, false));
            }
            else if (result == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "该类任务接取次数已达到上限！", Color.red, false));
            }
        }
    }

    // <请求返回任务事件状态>
    public void TaskEventState(bool isReq, int task_id, byte event_index, byte flag, Message msg)
    {
        if (isReq)
        {
            // event_index is 1-based, matching the i + 1 used by UpdateTaskState and the
            // task_event_id - 1 used in SyncTaskEvent.
            Message sendMsg = new Message(1422);
            sendMsg.PutInt(task_id);
            sendMsg.PutByte(event_index);
            sendMsg.PutByte(flag);    //flag：0表示状态为进行中，1表示状态为完成
            sendMsg.Send();
            sendMsg = null;
        }
        else
        {
            // This reply branch only reports errors; a result of 0, or -4, changes no local state
            // here.
            short result = msg.GetShort();
            if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "任务事件请求失败！（错误码：-1）", Color.red, false));
                int failed_task_id;
                byte event1_state;
                failed_task_id = msg.GetInt();
                event1_state = msg.GetByte();
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "任务事件服务器错误！（错误码：-2）", Color.red, false));
            }
            else if (result == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "任务事件已领取！（错误码：-3）", Color.red, false));
            }
            else if (result == -4)
            {

            }
            else if (result == -5)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "任务事件未领取！（错误码：-5）", Color.red, false));
            }
        }
    }

    // <同步任务事件>
    public void SyncTaskEvent(Message msg)
    {
        // Each entry carries a 1-based event id, a new state and a count string. All three fields
        // are read before any skip, so the message stays aligned even when an entry is ignored.
        short result = msg.GetShort();
        if (result == 0)
        {
            int task_id = msg.GetInt();
            Task task;
            if (tasks.TryGetValue(task_id, out task))
            {
                short len = msg.GetShort();
                for (int i = 0; i < len; ++i)
                {
                    byte task_event_id = msg.GetByte();
                    byte task_event_state = msg.GetByte();
                    string task_event_count = msg.GetString();
                    // For guide tasks, an entry after the first with an empty count advances the
                    // guide step to that entry's position.
                    if (i > 0 && (task_event_count.Equals(string.Empty)) && IsNewPlayerGuideTask(task))
                    {
                        Control.guideManager.ChangeStatusStep(i);
                    }

                    TaskEvent task_event = task.task_event[task_event_id - 1];
                    if (task_event != null)
                    {
                        int old_state = task_event.state;
                        // A finished event never changes again. A new state of NONE or FINISHED is
                        // stored, but the count and description are left as they were.
                        if (old_state == TaskEvent.STATE_FINISHED)
                        {
                            continue;
                        }

                        task_event.state = task_event_state;
                        if (task_event.state == TaskEvent.STATE_NONE || task_event.state == TaskEvent.STATE_FINISHED)
                        {
                            continue;
                        }

                        task_event.cur_count = task_event_count;
                        // GenerateEventInfoString runs before isNewGet is checked, and it clears
                        // isNewGet once the count is non-zero. So the random "continue" tip
                        // appears only while the progress still reads zero, and later updates go
                        // to the progress display instead.
                        task_event.show_desc = GenerateEventInfoString(task_event);
                        if (task.type != Task.TYPE_ACHIEVEMENT && task_event.type != 112)
                        {
                            if (task_event.isNewGet)
                            {
                                // The int overload of Random.Range excludes its upper bound, so
                                // the index is always within CONTINUE_STRINGS.
                                int value = UnityEngine.Random.Range(0, CONTINUE_STRINGS.Length);
                                string message = string.Format("<color=yellow>{0}</color>{1}", CONTINUE_STRINGS[value], task_event.show_desc);
                                Control.guiManager.OpenGUI(new TipsInfoGUI(3.0f, message, Color.green, false));
                            }
                            else
                            {
                                Graphics.SetMissonProgress(task_event.show_desc);
                            }
                        }
                    }
                }

                GenerateTaskInfoString(task);
                UpdateMiniShow(task);
                TaskSelect();
                Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.ESyncMission, task.id.ToString());
            }
        }
        else if (result == -1)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "任务事件同步请求失败！（错误码：-1）", Color.red, false));
        }
        else if (result == -2)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "任务事件同步服务器错误！（错误码：-2）", Color.red, false));
        }
    }

    // <完成任务返回结果确认>
    public void FinishTask(bool isReq, int task_id, byte pay = 0, Message msg = null)
    {
        if (isReq)
        {
            // pay is sent as given and echoed in the reply. When the echoed value is 1 for a daily
            // task, finish_cost is charged locally.
            Message sendMsg = new Message(1424);
            sendMsg.PutInt(task_id);
            sendMsg.PutByte(pay);
            sendMsg.Send();
            sendMsg = null;
            MessageHandler.EnableSendingStatus(11424);
        }
        else
        {
            short result = msg.GetShort();
            if (result == 0)
            {
                int task_id1 = msg.GetInt();
                byte pay1 = msg.GetByte();
                // Numeric rewards are read before the task lookup, so the message is fully
                // consumed even for an unknown id; the rewards are applied to the player only when
                // the task is known.
                short reward_sv_count = msg.GetShort();
                Reward[] rewards = new Reward[reward_sv_count];
                for (int i = 0; i < reward_sv_count; ++i)
                {
                    Reward reward = new Reward();
                    reward.iType = 1;
                    reward.id = msg.GetByte();
                    reward.iNum = msg.GetInt();
                    rewards[i] = reward;
                }
                Task task;
                if (tasks.TryGetValue(task_id1, out task))
                {
                    for (int i = 0; i < rewards.Length; ++i)
                    {
                        PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)rewards[i].id, rewards[i].iNum, (byte)EnumManager.EnumEconomicValueChange.TASK);
                    }
                    string topMessage = "完成任务【";
                    if (task.type == Task.TYPE_MAIN)
                    {
                        topMessage = "完成主线任务【";
                    }
                    else if (task.type == Task.TYPE_BRANCH)
                    {
                        topMessage = "完成支线任务【";
                    }
                    else if (task.type == Task.TYPE_DAILY)
                    {
                        topMessage = "完成日常任务【";
                    }
                    else if (task.type == Task.TYPE_BUSINESS)
                    {
                        topMessage = "完成武盟赏金任务【";  //门派
                    }
                    else if (task.type == Task.TYPE_CAMP)
                    {
                        topMessage = "完成阵营赏金任务【";
                    }
                    else if (task.type == Task.TYPE_ACHIEVEMENT)
                    {
                        topMessage = "完成成就任务【";
                    }
                    ChatSystemManager.HandleLoaclMessage(string.Format("{0}{1}】", topMessage, task.name), ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                    Graphics.SetMissionComplete();
                    if (task.type == Task.TYPE_MAIN)
                    {
                        Statistics.OnMission(2, task.name, string.Empty);
                    }
                    // Reward tasks repeat: each completion increments finish_count, and the task
                    // is removed once the count reaches max_count; otherwise its events are reset
                    // for another run. For example, with max_count 3, the third completion removes
                    // it.
                    if (task.show_type == Task.TYPE_REWARD)
                    {
                        task.finish_count++;
                        if (task.finish_count >= task.max_count)
                        {
                            DelTask(task_id1);
                        }
                        else
                        {
                            ResetTask(task);
                            TaskSelect();
                        }
                    }
                    else if (task.show_type == Task.TYPE_DAILY)
                    {
                        // finish_cost is "valueId,amount", and the amount is subtracted. For
                        // example, "2,50" takes 50 from economic value 2.
                        if (pay1 == 1)
                        {
                            string[] payCost = task.finish_cost.Split(',');
                            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)(int.Parse(payCost[0])), -int.Parse(payCost[1]), (byte)EnumManager.EnumEconomicValueChange.FINISH_DAILY);
                        }
                        finish_huoyue += task.huo_yue;
                        string achieveTip = string.Empty;
                        // The tip names the first of the first three taskDaily thresholds that is
                        // still above the new total. For example, with thresholds 30, 60 and 100
                        // and a total of 45, it reports 15 short of the middle tier; at 100 or
                        // more there is no tip.
                        if (finish_huoyue < taskDaily[0].huo_yue)
                        {
                            achieveTip = string.Format("获得日常活跃度【{0}】，距离初级活跃度奖励还差【{1}】", task.huo_yue, taskDaily[0].huo_yue - finish_huoyue);
                        }
                        else if (finish_huoyue < taskDaily[1].huo_yue)
                        {
                            achieveTip = string.Format("获得日常活跃度【{0}】，距离中级活跃度奖励还差【{1}】", task.huo_yue, taskDaily[1].huo_yue - finish_huoyue);
                        }
                        else if (finish_huoyue < taskDaily[2].huo_yue)
                        {
                            achieveTip = string.Format("获得日常活跃度【{0}】，距离高级活跃度奖励还差【{1}】", task.huo_yue, taskDaily[2].huo_yue - finish_huoyue);
                        }
                        if (achieveTip != string.Empty)
                        {
                            ChatSystemManager.HandleLoaclMessage(achieveTip, ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                        }
                        UpdateTaskDailyRewardState();
                        if (isHaveReward)
                        {
                            ChatSystemManager.HandleLoaclMessage("您有未领取的日常活跃度奖励！", ChatMessageChannel.EMSGTYPE_SYSTEM, 0);
                        }
                        DelTask(task_id1);
                    }
                    else
                    {
                        DelTask(task_id1);
                    }
                    UpdateTaskGUI();

                    Control.myGuideManager.TriggerGuide(MyGuide.ETrigger.EFinishMission, task.id.ToString());
                }
                // Tracking refresh, badge update and completion sound run for every success reply,
                // even when the task id was unknown.
                if (!PlayerManager.isInScene)
                {
                    UpdateFubenTaskTrackList(SceneManager.sceneCore.iBaseId);
                }
                UpdateMisionSystemNotice();
                Control.audioManager.PlaySound("yx_ui_xx_wcrenwu", 0f, 0f);
            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "完成任务请求失败！（错误码：-1）", Color.red, false));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "完成任务服务器错误！（错误码：-2）", Color.red, false));
            }
            else if (result == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "背包空间不足，无法提交任务！", Color.red, false));
            }
            else if (result == -4)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "货币不足，无法自动完成！", Color.red, false));
            }
        }
    }

    // <更新日常活跃度状态>
    public void UpdateTaskDailyRewardState()
    {
        // A reward is pending when any tier has not been claimed (flag other than 1) and its
        // threshold is within finish_huoyue. For example, tiers 30 claimed and 60 unclaimed with a
        // total of 70 set the flag. isHaveReward is static, so it is shared across instances.
        bool isDone = false;
        for (int i = 0; i < taskDaily.Count; ++i)
        {
            if (taskDaily[i].flag != 1 && taskDaily[i].huo_yue <= finish_huoyue)
            {
                isDone = true;
                break;
            }
        }
        isHaveReward = isDone;
    }

    //更新任务系统提示消息
    public void UpdateMisionSystemNotice()
    {
        // The badge number is 1 for a pending daily reward, plus the remaining accepts of each
        // enabled reward category, plus the number of achievement tasks. For example, a pending
        // reward, 5 max with 2 accepted business, no camp and 2 achievements give 6.
        int noticeCount = 0;
        //日常活跃度奖励
        if (isHaveReward)
        {
            noticeCount += 1;
        }
        //门派武盟赏金
        if ((shangmeng_max - shangmeng_accept) > 0 && isShangmenEnable)
        {
            noticeCount += (shangmeng_max - shangmeng_accept);
        }
        if ((zhenying_max - zhenying_accept) > 0 && isZhenyingEnable)
        {
            noticeCount += (zhenying_max - zhenying_accept);
        }

        //成就任务
        iChengJiuMissonCount = 0;
        if (tasks != null)
        {
            foreach (KeyValuePair<int, Task> element in tasks)
            {
                if (element.Value != null && element.Value.type == Task.TYPE_ACHIEVEMENT)
                {
                    iChengJiuMissonCount += 1;
                }
            }
        }
        noticeCount += iChengJiuMissonCount;
        Control.fightGUI.SetNotifyNum(BtnFunc.renwu, 0, noticeCount);
    }

    /// <summary>
    /// Returns a repeatable reward task to its unaccepted state: every event goes back to
    /// STATE_NONE with its display text cleared and its count zeroed through
    /// GenerateCurCountString. The descriptions are then rebuilt from those zeroed counts.
    /// </summary>
    private void ResetTask(Task task)
    {
        for (int i = 0; i < task.task_event.Length; ++i)
        {
            task.task_event[i].state = TaskEvent.STATE_NONE;
            task.task_event[i].show_desc = string.Empty;
            task.task_event[i].mini_count = string.Empty;
            task.task_event[i].cur_count = GenerateCurCountString(task.task_event[i]);
        }
        task.state = Task.STATE_NONE;
        GenerateTaskInfoString(task);
        UpdateMiniShow(task);
    }

    // <请求返回日常活跃度奖励领取>
    public void DailyAward(bool isReq, short huoyue, Message msg = null)
    {
        if (isReq)
        {
            // The request sends the tier's threshold value, and the reply echoes it; that echo is
            // how the claimed tier is found below.
            Message sendMsg = new Message(1426);
            sendMsg.PutShort(huoyue);
            sendMsg.Send();
            sendMsg = null;
            MessageHandler.EnableSendingStatus(11426);
        }
        else
        {
            short result = msg.GetShort();
            if (result == 0)
            {
                short hou_yue_du = msg.GetShort();
                short shuzhi_count = msg.GetShort();
                Reward[] shuzhis = new Reward[shuzhi_count];
                // Numeric rewards are applied to the player as they are read. Item rewards are
                // read only to keep the message aligned and are not applied here.
                for (int i = 0; i < shuzhi_count; ++i)
                {
                    Reward reward = new Reward();
                    reward.iType = 1;
                    reward.id = msg.GetByte();
                    reward.iNum = msg.GetInt();
                    shuzhis[i] = reward;
                    PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)reward.id, reward.iNum, (byte)EnumManager.EnumEconomicValueChange.TASK);
                }
                short wupin_count = msg.GetShort();
                Reward[] wupins = new Reward[wupin_count];
                for (int i = 0; i < wupin_count; ++i)
                {
                    Reward reward = new Reward();
                    reward.id = msg.GetInt();
                    reward.strName = msg.GetString();
                    reward.strIcon = msg.GetString();
                    reward.iQuality = msg.GetByte();
                    reward.iNum = msg.GetShort();
                    wupins[i] = reward;
                }
                // Every tier whose threshold equals the echoed value is marked claimed, then the
                // pending flag and badge are recomputed.
                for (int i = 0; i < taskDaily.Count; ++i)
                {
                    if (taskDaily[i].huo_yue == hou_yue_du)
                    {
                        taskDaily[i].flag = 1;
                    }
                }
                UpdateTaskDailyRewardState();
                Control.audioManager.PlaySound("yx_ui_jianglilq", 0f, 0f);
                UpdateMisionSystemNotice();
            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "领取活跃奖励请求失败！（错误码：-1）", Color.red, false));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "领取活跃奖励服务器错误！（错误码：-2）", Color.red, false));
            }
            else if (result == -3)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "背包空间不足，无法领取！", Color.red, false));
            }
            else if (result == -4)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "该奖励已经领取！", Color.red, false));
            }
            else if (result == -5)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "该奖励不可领取！", Color.red, false));
            }
        }
    }

    // <请求返回刷新竞争任务次数>
    public void RefreshCompete(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            Message sendMsg = new Message(1427);
            sendMsg.Send();
            sendMsg = null;
            MessageHandler.EnableSendingStatus(11427);
        }
        else
        {
            short result = msg.GetShort();
            if (result == 0)
            {
                // Unknown task ids are still read in full and skipped, so later entries stay
                // aligned.
                short task_count = msg.GetShort();
                for (int i = 0; i < task_count; ++i)
                {
                    int task_id = msg.GetInt();
                    short total_count = msg.GetShort();
                    short cur_count = msg.GetShort();
                    Task task;
                    if (tasks.TryGetValue(task_id, out task))
                    {
                        task.compete_total_count = total_count;
                        task.compete_cur_count = cur_count;
                    }
                }
            }
            else if (result == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "刷新竞争任务请求失败！（错误码：-1）", Color.red, false));
            }
            else if (result == -2)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "刷新竞争任务服务器错误！（错误码：-2）", Color.red, false));
            }
        }
    }

    // <根据事件标记获取当前次数字串>
    private string GenerateCurCountString(TaskEvent te)
    {
        // Produces the zeroed current-count string that ResetTask stores. Simple types become "0".
        // For multi-entry types, the text after the last comma of each "|" entry is passed to
        // Replace with "0"; for example, "11,3|12,2" becomes "11,0|12,0". An empty string stays
        // empty, except for type 8, which has no empty check.
        string str = string.Empty;
        switch (te.type)
        {
            case 1:
            case 2:
            case 3:
            case 5:
            case 10:
            case 100:
            case 112:
                str = "0";
                break;
            case 4:
                if (!te.cur_count.Equals(string.Empty))
                {
                    string[] curArray = te.cur_count.Split('|');
                    for (int i = 0; i < curArray.Length; ++i)
                    {
                        curArray[i] = curArray[i].Replace(curArray[i].Substring(curArray[i].LastIndexOf(',') + 1), "0");
                    }
                    str = string.Join("|", curArray);
                }
                break;
            case 6:
            case 7:
                if (!te.cur_count.Equals(string.Empty))
                {
                    string[] curArray = te.cur_count.Split('|');
                    for (int i = 0; i < curArray.Length; ++i)
                    {
                        curArray[i] = curArray[i].Replace(curArray[i].Substring(curArray[i].LastIndexOf(',') + 1), "0");
                    }
                    str = string.Join("|", curArray);
                }
                break;
            case 8:
                str = te.cur_count.Replace(te.cur_count.Substring(te.cur_count.LastIndexOf(',') + 1), "0");
                break;
            case 9:
                if (!te.cur_count.Equals(string.Empty))
                {
                    string[] curArray = te.cur_count.Split('|');
                    for (int i = 0; i < curArray.Length; ++i)
                    {
                        curArray[i] = curArray[i].Replace(curArray[i].Substring(curArray[i].LastIndexOf(',') + 1), "0");
                    }
                    str = string.Join("|", curArray);
                }
                break;
            default:
                str = "0";
                break;
        }
        return str;
    }

    // <根据事件信息生成每行描述>
    private string GenerateEventInfoString(TaskEvent te)
    {
        // Builds an event's display line and also mutates the event: it fills an empty cur_count
        // with a default, sets mini_count, and clears isNewGet once progress is non-zero. Callers
        // therefore see normalised counts afterwards.
        string str = string.Empty;
        switch (te.type)
        {
            // Type 1 shows only the description. An empty count becomes "1" when finished and "0"
            // otherwise, and mini_count stays empty.
            case 1:
                if (te.cur_count.Equals(string.Empty))
                {
                    if (te.state == TaskEvent.STATE_FINISHED)
                    {
                        te.cur_count = "1";
                    }
                    else
                    {
                        te.cur_count = "0";
                    }
                }
                else if (!te.cur_count.Equals("0"))
                {
                    te.isNewGet = false;
                }
                te.mini_count = string.Empty;
                str = te.desc;
                break;
            case 2:
            case 3:
            case 5:
            case 10:
            case 100:
                // An empty count becomes total_count when finished and "0" otherwise, so a
                // finished event reads, for example, "(10/10)".
                if (te.cur_count.Equals(string.Empty))
                {
                    if (te.state != TaskEvent.STATE_FINISHED)
                    {
                        te.cur_count = "0";
                    }
                    else
                    {
                        te.cur_count = te.total_count;
                    }
                }
                else if (!te.cur_count.Equals("0"))
                {
                    te.isNewGet = false;
                }
                te.mini_count = "(" + te.cur_count + "/" + te.total_count + ")";
                str = te.desc + ": (" + te.cur_count + "/" + te.total_count + ")";
                break;
            case 4:
                // Each entry of type 4 adds an indented line with its name and progress. With no
                // current data, progress shows full when finished and zero otherwise. Once current
                // data exists, isNewGet is always cleared.
                str = te.desc + ":";
                string[] totalArray = te.total_count.Split('|');
                if (te.cur_count.Equals(string.Empty))
                {
                    for (int i = 0; i < totalArray.Length; ++i)
                    {
                        if (te.state == TaskEvent.STATE_FINISHED)
                        {
                            str += "\n    " + totalArray[i].Split(',')[1] + " (" + totalArray[i].Split(',')[2] + "/" + totalArray[i].Split(',')[2] + ")";
                        }
                        else
                        {
                            str += "\n    " + totalArray[i].Split(',')[1] + " (0/" + totalArray[i].Split(',')[2] + ")";
                        }
                    }
                }
                else
                {
                    string[] curArray = te.cur_count.Split('|');
                    for (int i = 0; i < totalArray.Length; ++i)
                    {
                        str += "\n    " + totalArray[i].Split(',')[1] + " (" + curArray[i].Split(',')[1] + "/" + totalArray[i].Split(',')[2] + ")";
                        if (!curArray[i].Split(',')[1].Equals("0"))
                        {
                            te.isNewGet = false;
                        }
                    }
                    te.isNewGet = false;
                }
                te.mini_count = string.Empty;
                break;
            case 6:
            case 7:
                str = te.desc + ":";
                string[] countArray = te.total_count.Split('|');
                for (int i = 0; i < countArray.Length; ++i)
                {
                    string strName = countArray[i].Split(',')[1];
                    int totalCount = int.Parse(countArray[i].Split(',')[2]);
                    // Types 6 and 7 show live package counts capped at the required amount; for
                    // example, holding 7 of a required 5 shows "(5/5)". A finished event always
                    // shows full.
                    if (te.state == TaskEvent.STATE_FINISHED)
                    {
                        str += "\n    " + strName + " (" + totalCount + "/" + totalCount + ")";
                    }
                    else
                    {
                        int realCount = Control.packageManager.GetPropsNumByID(int.Parse(countArray[i].Split(',')[0]), 1);
                        str += "\n    " + strName + " (" + (realCount > totalCount ? totalCount : realCount) + "/" + totalCount + ")";
                        if (realCount > 0)
                        {
                            te.isNewGet = false;
                        }
                    }
                }
                te.mini_count = string.Empty;
                break;
            case 8:
                str = te.desc + ":";
                string[] totalParts = te.total_count.Split(',');
                string strName1 = totalParts[1];
                int totalCount1 = int.Parse(totalParts[2]);
                if (te.state == TaskEvent.STATE_FINISHED)
                {
                    str += "\n    " + strName1 + " (" + totalCount1 + "/" + totalCount1 + ")";
                }
                else
                {
                    int realCount1 = Control.packageManager.GetPropsNumByID(int.Parse(totalParts[0]), 1);
                    str += "\n    " + strName1 + " (" + (realCount1 > totalCount1 ? totalCount1 : realCount1) + "/" + totalCount1 + ")";
                    if (realCount1 > 0)
                    {
                        te.isNewGet = false;
                    }
                }
                te.mini_count = string.Empty;
                break;
            case 9:
                str = te.desc + ":";
                string[] totalArray1 = te.total_count.Split('|');
                // Type 9 shows zero progress for every entry when there is no current data, even
                // if the event is finished, and clears isNewGet only for non-zero entries.
                if (te.cur_count.Equals(string.Empty))
                {
                    for (int i = 0; i < totalArray1.Length; ++i)
                    {
                        str += "\n    " + totalArray1[i].Split(',')[1] + " (0/" + totalArray1[i].Split(',')[2] + ")";
                    }
                }
                else
                {
                    string[] curArray = te.cur_count.Split('|');
                    for (int i = 0; i < totalArray1.Length; ++i)
                    {
                        str += "\n    " + totalArray1[i].Split(',')[1] + " (" + curArray[i].Split(',')[1] + "/" + totalArray1[i].Split(',')[2] + ")";
                        if (!curArray[i].Split(',')[1].Equals("0"))
                        {
                            te.isNewGet = false;
                        }
                    }
                }
                te.mini_count = string.Empty;
                break;
            case 112:
                if (te.cur_count.Equals(string.Empty))
                {
                    if (te.state == TaskEvent.STATE_FINISHED)
                    {
                        te.cur_count = "1";
                    }
                    else
                    {
                        te.cur_count = "0";
                    }
                }
                else if (!te.cur_count.Equals("0"))
                {
                    te.isNewGet = false;
                }
                te.mini_count = "(" + te.cur_count + "/" + te.total_count + ")";
                str = te.desc + ": (" + te.cur_count + "/" + te.total_count + ")";
                break;
            default:
                if (te.cur_count.Equals(string.Empty))
                {
                    if (te.state != TaskEvent.STATE_FINISHED)
                    {
                        te.cur_count = "0";
                    }
                    else
                    {
                        te.cur_count = te.total_count;
                    }
                }
                else if (!te.cur_count.Equals("0"))
                {
                    te.isNewGet = false;
                }
                te.mini_count = "(" + te.cur_count + "/" + te.total_count + ")";
                // The line caps the shown count at the total, but mini_count does not. For
                // example, a count of 12 with a total of 10 shows "(10/10)" in the line and
                // "(12/10)" in the mini panel.
                str = te.desc + ": (" + (int.Parse(te.cur_count) > int.Parse(te.total_count) ? te.total_count : te.cur_count) + "/" + te.total_count + ")";
                break;
        }
        return str;
    }

    // <根据信息生成描述字符串>
    private void GenerateTaskInfoString(Task task)
    {
        for (int i = 0; i < task.task_event.Length; ++i)
        {
            task.task_event[i].show_desc = GenerateEventInfoString(task.task_event[i]);
        }
    }

    // <根据信息生成奖励字符串>
    private string GetRewardStr(Task task)
    {
        // Lists the numeric rewards as one line each, using the economic-value names indexed by
        // reward id. The jiangli and gonghui groups are separated by a line break.
        string str = string.Empty;
        for (int i = 0; i < task.jiangli_shuzhi.Length; i++)
        {
            str += "获得：" + EnumManager.strEnumEconomicValue[task.jiangli_shuzhi[i].id] + " x " + task.jiangli_shuzhi[i].iNum;
            if (i + 1 < task.jiangli_shuzhi.Length)
            {
                str += "\n";
            }
        }
        str += "\n";
        for (int i = 0; i < task.gonghui_shuzhi.Length; ++i)
        {
            str += "获得：" + EnumManager.strEnumEconomicValue[task.gonghui_shuzhi[i].id] + " x " + task.gonghui_shuzhi[i].iNum;
            if (i + 1 < task.gonghui_shuzhi.Length)
            {
                str += "\n";
            }
        }
        return str;
    }

    // <根据信息生成迷你窗字符串>
    private void UpdateMiniShow(Task task)
    {

        // Walks the events from last to first and overwrites the mini text at each unfinished one,
        // so the lowest-index unfinished event wins. For example, with [finished, accepted, none],
        // event 1 is shown. If all events are finished, mini_desc and mini_count keep their old
        // values.
        for (int i = 0; i < task.task_event.Length; ++i)
        {
            if (task.task_event[task.task_event.Length - 1 - i].state == TaskEvent.STATE_FINISHED)
            {
                continue;
            }
            task.mini_desc = ChatSystemGUI.CutStringEN(task.task_event[task.task_event.Length - 1 - i].desc, 22);
            task.mini_count = task.task_event[task.task_event.Length - 1 - i].mini_count;
        }
    }

    // <领取任务时根据编号检查任务事件>
    public bool CheckEventStatus(int taskId, int eventIndex)
    {
        // eventIndex is 0-based here and limited to 0 to 2. The result is true only for a known,
        // unfinished task whose event at that index exists and is accepted; an unknown task
        // returns false.
        bool rst = false;
        Task task;
        if (tasks.TryGetValue(taskId, out task))
        {
            if (task.state == Task.STATE_FINISHED || eventIndex > 2 || eventIndex < 0 || task.task_event.Length <= eventIndex)
            {
                rst = false;
            }
            else
            {
                if (task.task_event[eventIndex].state == TaskEvent.STATE_ACCEPTED)
                {
                    rst = true;
                }
            }
        }
        return rst;
    }
}

/*
 * Keeps the client-side cache of dungeon chapters, checkpoints and per-checkpoint detail data, and
 * handles the request and reply messages that fill and update it. A chapter-list reply is parsed
 * in a fixed order (regional checkpoints, then main checkpoints, then chapters), so each chapter
 * can look up its checkpoints by id in allCheckpoint and stamp them with chapter index, chapter id
 * and main-stage index. Detail data is fetched per checkpoint on demand through GetCheckpoint and
 * lands in allCheckpointData. A checkpoint's appraisal doubles as its state: negative is locked,
 * zero is open but unfinished, and a positive value is the star rating earned. The other handlers
 * send requests under numeric message ids and turn the listed failure codes in replies into tip
 * popups.
 */
using ComponentEngine;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every member used from outside is static, so the cache is shared by all callers; LoadAllChapters
/// appends to allChapters without clearing it, which is why ClearFubenInfo has to run before a
/// second chapter-list reply is parsed.
/// </summary>
public class FubenManager
{
    /// <summary>
    /// Difficulty labels indexed by Checkpoint.bdifficulty; both checkpoint loaders clamp that byte
    /// into 0..3, so the lookup in HandleGetCheckpointData stays inside this four-entry array.
    /// </summary>
    public static string[] strDiffcult = new string[]
    {
        "普通",
        "困难",
        "精英",
        "极限"
    };
    /// <summary>
    /// Chapters in the order the server sent them; a checkpoint's iChapterIndex is its position in
    /// this list, not the chapter id.
    /// </summary>
    public static List<Chapter> allChapters = new List<Chapter>();
    /// <summary>
    /// Position in allChapters that GetCurrChapterInfo falls back to when no valid index is passed;
    /// ClearFubenInfo resets it to 0.
    /// </summary>
    public static int iSelectedIndex = 0;
    /// <summary>
    /// Chapter position of the player's current progress, set while chapters load and raised by
    /// HandleOpenCheckpoint when a later chapter opens.
    /// </summary>
    public static int iMaxIndex;
    /// <summary>
    /// Summary of every main and regional checkpoint, keyed by checkpoint id; a repeated id
    /// replaces the earlier entry.
    /// </summary>
    private static Dictionary<int, Checkpoint> allCheckpoint = new Dictionary<int, Checkpoint>();
    /// <summary>
    /// Detail records keyed by checkpoint id, added one at a time by HandleGetCheckpointData
    /// replies.
    /// </summary>
    private static Dictionary<int, CheckpointData> allCheckpointData = new Dictionary<int, CheckpointData>();
    /// <summary>
    /// Layout rects copied from a GUIResource by InitGUIRects and handed to each
    /// Checkpoint.ComputeRect; most are stored as offsets from the icon's top-left corner.
    /// </summary>
    private static Rect iconRect;
    private static Rect[] appRects;
    private static Rect typeRect;
    private static Rect nameRect;
    private static Rect nameBgRect;
    private static Rect linkRect;
    /// <summary>
    /// Makes InitGUIRects run once, so the icon offset is not subtracted twice; ClearFubenInfo
    /// clears it.
    /// </summary>
    private static bool hadInitRects;

    /// <summary>
    /// Linear search by chapter id; returns an empty string when no chapter matches or the list is
    /// empty.
    /// </summary>
    public static string GetChapterName(int chapterId)
    {
        if (allChapters != null)
        {
            foreach (Chapter chapter in allChapters)
            {
                if (chapter.iChapterID == chapterId)
                {
                    return chapter.strName;
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Unknown ids give an empty string rather than an exception.
    /// </summary>
    public static string GetCheckpointName(int checkpointId)
    {
        if (allCheckpoint != null && allCheckpoint.ContainsKey(checkpointId))
        {
            return allCheckpoint[checkpointId].strName;
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the chapter id stamped by LoadAllChapters, or -1 for an unknown checkpoint.
    /// </summary>
    public static int GetCheckpointChapter(int checkpointId)
    {
        if (allCheckpoint != null && allCheckpoint.ContainsKey(checkpointId))
        {
            return allCheckpoint[checkpointId].iChapterId;
        }
        return -1;
    }

    /// <summary>
    /// Applies an entry locally: charges stamina of iSpentTili times time and records that amount
    /// in Statistics, then updates the counters. Example: total 5, bought 1, entered 2 and time 1
    /// gives entered 3 and remaining 5 + 1 - 3 = 3. Nothing happens when no detail record is cached
    /// for the id.
    /// </summary>
    public static void ReduceEnterTime(int crossingID, int time = 1)
    {
        if (allCheckpointData.ContainsKey(crossingID))
        {
            PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.TiLi, -allCheckpointData[crossingID].iSpentTili * time, 3);
            Statistics.UseItem("体力消耗", allCheckpointData[crossingID].iSpentTili * time);
            // A total of -1 marks unlimited entries, so stamina is still charged but the entry
            // counters stay untouched.
            if (allCheckpointData[crossingID].iTotalEnterTime == -1)
            {
                return;
            }
            allCheckpointData[crossingID].iHadEnterTime += time;
            allCheckpointData[crossingID].iSurpTime = allCheckpointData[crossingID].iTotalEnterTime + allCheckpointData[crossingID].iHadBuyTime - allCheckpointData[crossingID].iHadEnterTime;
        }
    }

    /// <summary>
    /// Records one purchased entry on a cached detail record and lets the record recompute its own
    /// derived counts; ids without a record are ignored.
    /// </summary>
    public static void ModifyEnterTime(int crossing, int surTime, int surBuyTime)
    {
        if (allCheckpointData.ContainsKey(crossing))
        {
            allCheckpointData[crossing].iHadBuyTime++;
            allCheckpointData[crossing].ModifyEnterTime();
        }
    }

    /// <summary>
    /// Only raises a rating: an app equal to or below the stored value leaves both caches alone.
    /// When the summary rises, the chapter's star total and award tiers are recomputed and the
    /// team-dungeon view gets the new rating; the detail record is raised separately and only if it
    /// exists.
    /// </summary>
    public static void ModifyCrossingState(int crossingID, byte app)
    {
        if (allCheckpoint != null && allCheckpoint.ContainsKey(crossingID) && allCheckpoint[crossingID].iAppraisal < app)
        {
            allCheckpoint[crossingID].iAppraisal = app;
            ModifyChapterAppAward(allCheckpoint[crossingID].iChapterIndex);
            TeamFubenGUI.ModifyCrossingState(crossingID, (byte)allCheckpoint[crossingID].iAppraisal);
        }
        if (allCheckpointData != null && allCheckpointData.ContainsKey(crossingID) && allCheckpointData[crossingID].iAppraisal < app)
        {
            allCheckpointData[crossingID].iAppraisal = app;
        }
    }

    /// <summary>
    /// Copies layout once from the GUI resource. Rects 4, 5 and 6 (stars), 3 (name) and 26 (name
    /// background) become offsets from rect 1, the icon; the type rect takes the icon's size at
    /// 0,0; rect 13 is kept as is. Example: icon at (100,50) and a star at (130,80) give a star
    /// offset of (30,30). A null resource is ignored without setting the flag.
    /// </summary>
    public static void InitGUIRects(GUIResource guiRes)
    {
        if (guiRes == null || hadInitRects)
        {
            return;
        }
        iconRect = guiRes.rects[1];
        appRects = new Rect[3];
        appRects[0] = guiRes.rects[4];
        appRects[0].x = appRects[0].x - iconRect.x;
        appRects[0].y = appRects[0].y - iconRect.y;
        appRects[1] = guiRes.rects[5];
        appRects[1].x = appRects[1].x - iconRect.x;
        appRects[1].y = appRects[1].y - iconRect.y;
        appRects[2] = guiRes.rects[6];
        appRects[2].x = appRects[2].x - iconRect.x;
        appRects[2].y = appRects[2].y - iconRect.y;
        typeRect = guiRes.rects[1];
        typeRect.x = 0f;
        typeRect.y = 0f;
        nameRect = guiRes.rects[3];
        nameRect.x = guiRes.rects[3].x - iconRect.x;
        nameRect.y = nameRect.y - iconRect.y;
        nameBgRect = guiRes.rects[26];
        nameBgRect.x = nameBgRect.x - iconRect.x;
        nameBgRect.y = nameBgRect.y - iconRect.y;
        // The icon origin is zeroed last because every offset above still needs its original x and
        // y.
        iconRect.x = 0f;
        iconRect.y = 0f;
        linkRect = guiRes.rects[13];
        hadInitRects = true;
    }

    /// <summary>
    /// Returns the chapter at chapterIndex when it is in range and remembers it as selected,
    /// otherwise the last selected chapter. With nothing loaded it sends the chapter-list request
    /// and returns null, so the caller has to ask again after HandleInitChapterInfo reports the
    /// data.
    /// </summary>
    public static Chapter GetCurrChapterInfo(Chapter lastChapter, int chapterIndex = -1)
    {
        if (allChapters.Count <= 0)
        {
            HandleInitChapterInfo(true, null);
            return null;
        }
        Chapter chapter = null;
        if (chapterIndex >= 0 && chapterIndex < allChapters.Count)
        {
            chapter = allChapters[chapterIndex];
            iSelectedIndex = chapterIndex;
        }
        else
        {
            chapter = allChapters[iSelectedIndex];
        }
        LoadChapterResource(chapter);
        return chapter;
    }

    /// <summary>
    /// Lays out every checkpoint of a chapter the first time it is shown, using the rects from
    /// InitGUIRects; if that has not run yet the rects are still at their defaults. The
    /// hadComputeRect flag stops later calls from repeating the work.
    /// </summary>
    private static void LoadChapterResource(Chapter chapter)
    {
        if (chapter == null)
        {
            return;
        }
        if (!chapter.hadComputeRect)
        {
            foreach (Checkpoint checkpoint in chapter.checkpoints)
            {
                checkpoint.ComputeRect(iconRect, typeRect, nameRect, nameBgRect, appRects, linkRect);
            }
            chapter.hadComputeRect = true;
        }
    }

    /// <summary>
    /// Recomputes the chapter's current stars from main checkpoints only, counting locked (-1) and
    /// unfinished (0) stages as zero. Tiers only ever become available here: a tier already marked
    /// canGet is never cleared. Example: main ratings 3, 2 and -1 give 5, which unlocks every tier
    /// needing 5 stars or fewer.
    /// </summary>
    private static void ModifyChapterAppAward(int index)
    {
        if (allChapters == null)
        {
            return;
        }
        if (index < 0 || index >= allChapters.Count)
        {
            return;
        }
        Chapter chapter = allChapters[index];
        if (chapter == null || chapter.checkpoints == null)
        {
            return;
        }
        chapter.iCurrApp = 0;
        foreach (Checkpoint checkpoint in chapter.checkpoints)
        {
            if (checkpoint.isMain)
            {
                chapter.iCurrApp += ((checkpoint.iAppraisal <= 0) ? 0 : checkpoint.iAppraisal);
            }
        }
        if (chapter.appAwards != null)
        {
            for (int i = 0; i < chapter.appAwards.Length; i++)
            {
                if (!chapter.appAwards[i].canGet)
                {
                    chapter.appAwards[i].canGet = (chapter.appAwards[i].iNeedApp <= chapter.iCurrApp);
                }
            }
        }
    }

    /// <summary>
    /// Empties all three caches and resets selection, the rect flag and team zone info, so the next
    /// GetCurrChapterInfo sends a fresh chapter request and InitGUIRects copies rects again.
    /// </summary>
    public static void ClearFubenInfo()
    {
        allChapters.Clear();
        allCheckpoint.Clear();
        allCheckpointData.Clear();
        hadInitRects = false;
        iMaxIndex = 0;
        iSelectedIndex = 0;
        TeamFubenGUI.ClearTeamZoneInfo();
    }

    /// <summary>
    /// Entry is refused in any scene type other than normal or wild, with an optional tip. A
    /// checkpoint in allCheckpoint is refused only while its appraisal is negative.
    /// </summary>
    public static bool CanEnterCrossing(int crossing, bool showWrongTip)
    {
        if (SceneManager.sceneCore.eSceneType != ESceneType.EScene && SceneManager.sceneCore.eSceneType != ESceneType.EWild)
        {
            if (showWrongTip)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "请先离开当前副本再进行操作!", false));
            }
            return false;
        }
        if (allCheckpoint.ContainsKey(crossing))
        {
            Checkpoint checkpoint = allCheckpoint[crossing];
            if (checkpoint != null && checkpoint.iAppraisal < 0)
            {
                if (showWrongTip)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "该关卡还未开启!", false));
                }
                return false;
            }
            return true;
        }
        else
        {
            // Ids not in allCheckpoint go to the tower check, then the team-dungeon check, each
            // getting the same tip flag.
            if (TowerGUI.CanEnterCrossing(crossing, showWrongTip))
            {
                return true;
            }
            if (TeamFubenGUI.CanEnterCrossing(crossing, showWrongTip))
            {
                return true;
            }
            return true;
        }
    }

    /// <summary>
    /// Stamina cost from cached detail data, or 0 when the detail has not been fetched yet.
    /// </summary>
    public static int CrossingSpentTili(int crossing)
    {
        if (allCheckpointData.ContainsKey(crossing))
        {
            return allCheckpointData[crossing].iSpentTili;
        }
        return 0;
    }

    /// <summary>
    /// Open means appraisal 0 or more; finished, below, means above 0, at least one star.
    /// </summary>
    public static bool IsCrossingOpen(int crossing)
    {
        return allCheckpoint.ContainsKey(crossing) && allCheckpoint[crossing].iAppraisal >= 0;
    }

    /// <summary>
    /// Unknown ids count as neither open nor finished.
    /// </summary>
    public static bool IsCrossingFinish(int crossing)
    {
        return allCheckpoint.ContainsKey(crossing) && allCheckpoint[crossing].iAppraisal > 0;
    }

    /// <summary>
    /// Returns the cached detail after refreshing its derived entry counts. On a miss it sends the
    /// detail request and returns null; the reply handler stores the record and pushes it to an
    /// open FubenInfoGUI.
    /// </summary>
    public static CheckpointData GetCheckpoint(int id)
    {
        if (allCheckpointData.ContainsKey(id))
        {
            allCheckpointData[id].ModifyEnterTime();
            return allCheckpointData[id];
        }
        HandleGetCheckpointData(true, id, null);
        return null;
    }

    /// <summary>
    /// Star rating with -1 for locked; unknown ids give 0, the same value as an open but unfinished
    /// stage.
    /// </summary>
    public static int GetCrossingApp(int crossing)
    {
        if (allCheckpoint.ContainsKey(crossing))
        {
            return allCheckpoint[crossing].iAppraisal;
        }
        return 0;
    }

    /// <summary>
    /// For a team dungeon bound to a known checkpoint, sets state 0 once that checkpoint has at
    /// least one star and 2 otherwise, and builds the unlock hint naming it. Records bound to an
    /// unknown id are left unchanged.
    /// </summary>
    public static void CheckTeamFubenState(ref CheckpointData cro)
    {
        if (allCheckpoint.ContainsKey(cro.iBlindFuben))
        {
            cro.state = ((allCheckpoint[cro.iBlindFuben].iAppraisal > 0) ?  (byte)0 : (byte)2);
            cro.strOpen = string.Format("通关<color=yellow>{0}</color>开启", allCheckpoint[cro.iBlindFuben].strName);
        }
    }

    /// <summary>
    /// Sweeping is allowed unless the task is bound to a known checkpoint whose stars fall short of
    /// guangqia_score. Example: 2 stars against a score of 3 disables sweeping and fills
    /// strSweepTips with the stage name and 3.
    /// </summary>
    public static void CheckCanTrialCanSweep(ref TaskData td)
    {
        td.CanSweep = true;
        if (allCheckpoint.ContainsKey(td.banding_guangqia))
        {
            td.CanSweep = (allCheckpoint[td.banding_guangqia].iAppraisal >= td.guangqia_score);
            if (!td.CanSweep)
            {
                td.strSweepTips = string.Format("通关主线副本{0}未达到{1}星,无法扫荡", allCheckpoint[td.banding_guangqia].strName, td.guangqia_score);
            }
        }
    }

    /// <summary>
    /// Finds the chapter by id and sums its stars; 0 when no chapter matches.
    /// </summary>
    private static int GetChapterApp(int id)
    {
        foreach (Chapter chapter in allChapters)
        {
            if (chapter != null)
            {
                if (chapter.iChapterID == id)
                {
                    return FubenManager.GetChapterApp(chapter);
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Unlike ModifyChapterAppAward, this sum includes regional checkpoints too, skipping null
    /// entries and ratings of 0 or below.
    /// </summary>
    private static int GetChapterApp(Chapter ch)
    {
        if (ch == null || ch.checkpoints == null)
        {
            return 0;
        }
        int totalApp = 0;
        foreach (Checkpoint checkpoint in ch.checkpoints)
        {
            if (checkpoint != null && checkpoint.iAppraisal > 0)
            {
                totalApp += checkpoint.iAppraisal;
            }
        }
        return totalApp;
    }

    /// <summary>
    /// Opens the chapter picker at the list position of the chapter with this id; an unknown id
    /// opens nothing.
    /// </summary>
    public static void OpenChapterGUI(int chapter)
    {
        if (allChapters == null)
        {
            return;
        }
        for (int i = 0; i < allChapters.Count; i++)
        {
            if (allChapters[i].iChapterID == chapter)
            {
                Control.guiManager.OpenGUI(ChooseFubenGUI.Instance(i));
                break;
            }
        }
    }

    /// <summary>
    /// For a known checkpoint the chapter picker opens first, then the detail window; the detail
    /// window opens even when the id is not in allCheckpoint.
    /// </summary>
    public static void OpenCrossingGUI(int crossing)
    {
        if (allCheckpoint != null && allCheckpoint.ContainsKey(crossing) && allCheckpoint[crossing] != null)
        {
            Control.guiManager.OpenGUI(ChooseFubenGUI.Instance(allCheckpoint[crossing].iChapterIndex));
        }
        Control.guiManager.OpenGUI(FubenInfoGUI.Instance(crossing));
    }

    private void FreeAllIcons()
    {
    }

    /// <summary>
    /// Server push that locks or unlocks main progression at a checkpoint; a null message or a
    /// nonzero leading short is ignored. State 0 relocks this stage, the stages after it in its
    /// chapter list and every stage of later chapters. Any other state opens the stage and gives
    /// every earlier stage at least one star. Ids not in allCheckpoint go to TowerGUI, with true
    /// only for state 1.
    /// </summary>
    public static void HandleOpenCheckpoint(Message reMsg)
    {
        if (reMsg == null)
        {
            return;
        }
        if (reMsg.GetShort() != 0)
        {
            return;
        }
        int crossingId = reMsg.GetInt();
        byte openState = reMsg.GetByte();
        if (allCheckpoint.ContainsKey(crossingId))
        {
            Checkpoint checkpoint = allCheckpoint[crossingId];
            List<Checkpoint> list = allChapters[checkpoint.iChapterIndex].checkpoints;
            if (openState == 0)
            {
                for (int i = checkpoint.iChapterIndex + 1; i < allChapters.Count; i++)
                {
                    List<Checkpoint> list2 = allChapters[i].checkpoints;
                    foreach (Checkpoint checkpoint2 in list2)
                    {
                        checkpoint2.iAppraisal = -1;
                    }
                }
                // Starts at the stage's own iIndex, so the stage itself is relocked along with the
                // rest of its chapter list.
                for (int j = checkpoint.iIndex; j < list.Count; j++)
                {
                    list[j].iAppraisal = -1;
                }
            }
            else
            {
                // Only a locked stage is moved to open (0); a stage that already has stars keeps
                // them. Opening it also raises iMaxIndex to this chapter when that lies further
                // on.
                if (checkpoint.iAppraisal < 0)
                {
                    checkpoint.iAppraisal = 0;
                    if (FubenManager.iMaxIndex < checkpoint.iChapterIndex)
                    {
                        FubenManager.iMaxIndex = checkpoint.iChapterIndex;
                    }
                }
                // Earlier chapters count as cleared: any rating of 0 or below becomes 1 star,
                // higher ratings are kept.
                for (int k = 0; k < checkpoint.iChapterIndex; k++)
                {
                    List<Checkpoint> list3 = allChapters[k].checkpoints;
                    foreach (Checkpoint checkpoint3 in list3)
                    {
                        if (checkpoint3.iAppraisal <= 0)
                        {
                            checkpoint3.iAppraisal = 1;
                        }
                    }
                }
                // The count check ends the loop if iIndex reaches past the end of the chapter's
                // list.
                for (int l = 0; l < checkpoint.iIndex; l++)
                {
                    if (l >= list.Count)
                    {
                        break;
                    }
                    if (list[l].iAppraisal <= 0)
                    {
                        list[l].iAppraisal = 1;
                    }
                }
            }
        }
        else
        {
            TowerGUI.ChangeCrossingState(crossingId, openState == 1);
        }
    }

    /// <summary>
    /// With isReq it sends the team-dungeon list request; otherwise reMsg must be a reply, and on
    /// result 0 TeamFubenGUI parses it and an open team-dungeon window reloads its info. Other
    /// results are only logged.
    /// </summary>
    public static void HandleInitTeamzoneInfo(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message message = new Message(2016);
            message.Send();
            message = null;
            Debuger.Log("获取所有组队副本数据");
        }
        else
        {
            short result = reMsg.GetShort();
            Debuger.Log("获取所有组队副本数据 result = " + (int)result);
            if (result == 0)
            {
                TeamFubenGUI.InitTeamZoneInfo(reMsg);
                IGUI gui = Control.guiManager.FindGUI(GUIDef.GUI_TeamFubenGUI);
                if (gui != null)
                {
                    TeamFubenGUI teamFubenGUI = (TeamFubenGUI)gui;
                    teamFubenGUI.InitInfo();
                }
            }
        }
    }

    /// <summary>
    /// With isReq it sends the chapter-list request; otherwise reMsg must be the reply, and on
    /// result 0 the data is loaded and an open chapter picker is told loading finished.
    /// </summary>
    public static void HandleInitChapterInfo(bool isReq, Message reMsg)
    {
        if (isReq)
        {
            Message message = new Message(2013);
            message.Send();
            message = null;
            Debuger.Log("获取所有篇章数据");
        }
        else
        {
            short result = reMsg.GetShort();
            Debuger.Log("获取所有篇章数据 result = " + (int)result);
            if (result == 0)
            {
                // The reply holds three blocks in this order and they must be read in it: chapters
                // resolve their stage ids through allCheckpoint, and main stages list the regional
                // ids a chapter appends after them.
                FubenManager.LoadRegionalCheckpoint(reMsg);
                FubenManager.LoadMainCheckpoint(reMsg);
                FubenManager.LoadAllChapters(reMsg);
                IGUI gui = Control.guiManager.FindGUI(GUIDef.GUI_ChooseFubenGUI);
                if (gui != null)
                {
                    ChooseFubenGUI chooseFubenGUI = (ChooseFubenGUI)gui;
                    chooseFubenGUI.FinishLoadAllChapterData();
                }
            }
        }
    }

    /// <summary>
    /// Claims a chapter star award. On success the reply repeats the chapter id and star threshold,
    /// then a count of economic type and amount pairs that are credited; the tier with that
    /// threshold is marked claimed and currAward moves to the next tier.
    /// </summary>
    public static void HandleGetChapterAward(bool isReq, int chapter, short star, Message reMsg = null)
    {
        if (isReq)
        {
            Message message = new Message(2412);
            message.PutInt(chapter);
            message.PutShort(star);
            message.Send();
            message = null;
            Debuger.Log("获取篇章奖励");
        }
        else
        {
            short result = reMsg.GetShort();
            Debuger.Log("获取篇章奖励 result = " + (int)result);
            string text = string.Empty;
            switch (result)
            {
                case 0:
                    chapter = reMsg.GetInt();
                    star = reMsg.GetShort();
                    int count = reMsg.GetShort();
                    for (int i = 0; i < count; i++)
                    {
                        byte valueType = reMsg.GetByte();
                        int value = reMsg.GetInt();
                        // Types outside the known economic value list are still read, keeping
                        // later fields in place, but not credited.
                        if (valueType < EnumManager.strEnumEconomicValue.Count)
                        {
                            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)valueType, value, 3);
                        }
                    }
                    if (allChapters != null)
                    {
                        foreach (Chapter chapter2 in allChapters)
                        {
                            if (chapter2.iChapterID == chapter)
                            {
                                if (chapter2.appAwards != null)
                                {
                                    for (int j = 0; j < chapter2.appAwards.Length; j++)
                                    {
                                        // Tiers are matched by star threshold; when the claimed
                                        // tier is the last one, currAward stays where it was.
                                        if (chapter2.appAwards[j].iNeedApp == star)
                                        {
                                            chapter2.appAwards[j].hadGet = true;
                                            if (j + 1 < chapter2.appAwards.Length)
                                            {
                                                chapter2.currAward = chapter2.appAwards[j + 1];
                                            }
                                            break;
                                        }
                                    }
                                }
                                break;
                            }
                        }
                    }
                    break;
                case -1:
                    text = "获取篇章奖励失败（错误代码:-1）";
                    break;
                case -2:
                   text = "获取篇章奖励服务器错误（错误代码:-2）";
                    break;
                case -3:
                    text = "已领取过该奖励";
                    break;
                case -4:
                    text = "该奖励暂不可领取";
                    break;
                case -5:
                    text = "背包已满";
                    break;
            }
            // Only the listed failure codes set text, so success and any other code show no tip.
            if (text != string.Empty)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, false));
            }
        }
    }

    /// <summary>
    /// Reads the regional block: a count, then per entry name, id, icon, one string read only to
    /// advance the stream, difficulty, a '|'-separated draw position and appraisal. Regional stages
    /// get no regional list of their own and are flagged Regional.
    /// </summary>
    private static void LoadRegionalCheckpoint(Message reMsg)
    {
        int count = reMsg.GetShort();
        for (int i = 0; i < count; i++)
        {
            Checkpoint checkpoint = new Checkpoint();
            checkpoint.strName = reMsg.GetString();
            checkpoint.iCheckpointId = reMsg.GetInt();
            checkpoint.strIcon = reMsg.GetString();
            reMsg.GetString();
            // An empty icon name falls back to the "_icon" default.
            if (checkpoint.strIcon == string.Empty)
            {
                checkpoint.strIcon = "_icon";
            }
            checkpoint.bdifficulty = reMsg.GetByte();
            // Clamping keeps bdifficulty inside strDiffcult; a byte of 7 becomes 3.
            checkpoint.bdifficulty = (byte)Mathf.Clamp(checkpoint.bdifficulty, 0, FubenManager.strDiffcult.Length - 1);
            checkpoint.InitDrawPos(reMsg.GetString().Split(new char[]
            {
                '|'
            }));
            checkpoint.iAppraisal = reMsg.GetInt();
            checkpoint.regional = null;
            checkpoint.Regional = true;
            if (!FubenManager.allCheckpoint.ContainsKey(checkpoint.iCheckpointId))
            {
                FubenManager.allCheckpoint.Add(checkpoint.iCheckpointId, checkpoint);
            }
            else
            {
                FubenManager.allCheckpoint[checkpoint.iCheckpointId] = checkpoint;
            }
        }
    }

    /// <summary>
    /// Reads main stages in the same layout as regional ones plus a trailing '|'-separated list of
    /// regional ids tied to the stage. These entries are flagged isMain, which
    /// ModifyChapterAppAward relies on when totalling chapter stars.
    /// </summary>
    private static void LoadMainCheckpoint(Message reMsg)
    {
        int count = reMsg.GetShort();
        for (int i = 0; i < count; i++)
        {
            Checkpoint checkpoint = new Checkpoint();
            checkpoint.isMain = true;
            checkpoint.strName = reMsg.GetString();
            checkpoint.iCheckpointId = reMsg.GetInt();
            checkpoint.strIcon = reMsg.GetString();
            reMsg.GetString();
            if (checkpoint.strIcon == string.Empty)
            {
                checkpoint.strIcon = "_icon";
            }
            checkpoint.bdifficulty = reMsg.GetByte();
            checkpoint.bdifficulty = (byte)Mathf.Clamp(checkpoint.bdifficulty, 0, FubenManager.strDiffcult.Length - 1);
            checkpoint.InitDrawPos(reMsg.GetString().Split(new char[]
            {
                '|'
            }));
            checkpoint.iAppraisal = reMsg.GetInt();
            string[] regionalIds = reMsg.GetString().Split(new char[]
            {
                '|'
            });
            // String.Split returns at least one element, so this branch builds a list; an empty
            // string yields one empty part that fails to parse and is dropped by the catch,
            // leaving an empty list.
            if (regionalIds == null || regionalIds.Length <= 0)
            {
                checkpoint.regional = null;
            }
            else
            {
                checkpoint.regional = new List<int>();
                string[] array2 = regionalIds;
                for (int j = 0; j < array2.Length; j++)
                {
                    string s = array2[j];
                    // Parts that are not integers are skipped silently.
                    try
                    {
                        checkpoint.regional.Add(int.Parse(s));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            if (!FubenManager.allCheckpoint.ContainsKey(checkpoint.iCheckpointId))
            {
                FubenManager.allCheckpoint.Add(checkpoint.iCheckpointId, checkpoint);
            }
            else
            {
                FubenManager.allCheckpoint[checkpoint.iCheckpointId] = checkpoint;
            }
        }
    }

    /// <summary>
    /// Builds chapters from the last block: id, name, description, scene, level, a string read only
    /// to advance, '|'-separated main stage ids, then award tiers. Each main stage found in
    /// allCheckpoint is followed in the chapter list by its known regional stages; unknown or
    /// unparsable ids are skipped.
    /// </summary>
    private static void LoadAllChapters(Message reMsg)
    {
        bool foundCurrent = false;
        int count = reMsg.GetShort();
        for (int i = 0; i < count; i++)
        {
            Chapter chapter = new Chapter();
            chapter.iChapterID = reMsg.GetInt();
            chapter.strName = reMsg.GetString();
            chapter.strDes = reMsg.GetString();
            chapter.iScene = reMsg.GetInt();
            chapter.iLevel = reMsg.GetByte();
            reMsg.GetString();
            string[] checkpointIds = reMsg.GetString().Split(new char[]
            {
                '|'
            });
            chapter.checkpoints = new List<Checkpoint>();
            if (checkpointIds != null)
            {
                int mainIndex = 0;
                string[] array2 = checkpointIds;
                for (int j = 0; j < array2.Length; j++)
                {
                    string s = array2[j];
                    try
                    {
                        int key = int.Parse(s);
                        if (FubenManager.allCheckpoint.ContainsKey(key))
                        {
                            Checkpoint checkpoint = FubenManager.allCheckpoint[key];
                            chapter.checkpoints.Add(checkpoint);
                            // Each listed main stage can earn up to 3 stars, so a chapter with two
                            // found stages has a maximum of 6.
                            chapter.iMaxApp += 3;
                            int iAppraisal = checkpoint.iAppraisal;
                            chapter.iCurrApp += ((iAppraisal <= 0) ? 0 : iAppraisal);
                            checkpoint.iChapterIndex = i;
                            checkpoint.iChapterId = chapter.iChapterID;
                            // Only main checkpoints get an iIndex and advance mainIndex. Regional ones
                            // are appended after their main stage and keep whatever index they
                            // had.
                            checkpoint.iIndex = mainIndex;
                            // iMaxIndex ends on the last chapter holding an open but unfinished
                            // stage, or, if none has one, the last chapter with any unlocked
                            // stage. Example: chapters 0 and 1 fully rated, chapter 2 with a 0
                            // stage and chapter 3 all locked gives 2. With nothing unlocked it
                            // keeps its earlier value.
                            if (checkpoint.iAppraisal >= 0)
                            {
                                if (!foundCurrent)
                                {
                                    FubenManager.iMaxIndex = i;
                                }
                                if (checkpoint.iAppraisal == 0)
                                {
                                    FubenManager.iMaxIndex = i;
                                    foundCurrent = true;
                                }
                            }
                            mainIndex++;
                            List<int> regional = checkpoint.regional;
                            if (regional != null && regional.Count > 0)
                            {
                                foreach (int key2 in regional)
                                {
                                    if (FubenManager.allCheckpoint.ContainsKey(key2))
                                    {
                                        chapter.checkpoints.Add(FubenManager.allCheckpoint[key2]);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // A tier is claimable once the chapter's current stars reach its threshold; each
                // tier carries its own list of rewards.
                int awardCount = reMsg.GetShort();
                chapter.appAwards = new Chapter.AppAward[awardCount];
                int num3 = 0;
                for (int k = 0; k < awardCount; k++)
                {
                    chapter.appAwards[k] = new Chapter.AppAward();
                    chapter.appAwards[k].iNeedApp = reMsg.GetInt();
                    if (chapter.iCurrApp >= chapter.appAwards[k].iNeedApp)
                    {
                        chapter.appAwards[k].canGet = true;
                    }
                    int rewardCount = reMsg.GetShort();
                    chapter.appAwards[k].allAwards = new Reward[rewardCount];
                    for (int l = 0; l < rewardCount; l++)
                    {
                        chapter.appAwards[k].allAwards[l] = new Reward();
                        chapter.appAwards[k].allAwards[l].iType = reMsg.GetByte();
                        chapter.appAwards[k].allAwards[l].id = reMsg.GetInt();
                        chapter.appAwards[k].allAwards[l].iNum = reMsg.GetInt();
                        chapter.appAwards[k].allAwards[l].strName = reMsg.GetString();
                        chapter.appAwards[k].allAwards[l].strIcon = reMsg.GetString();
                        chapter.appAwards[k].allAwards[l].iQuality = reMsg.GetByte();
                        chapter.appAwards[k].allAwards[l].iPlayerLevel = reMsg.GetShort();
                        chapter.appAwards[k].allAwards[l].strDes = reMsg.GetString();
                        // A type 1 reward sent with a count of 0 is stored with a count of 1.
                        if (chapter.appAwards[k].allAwards[l].iType == 1 && chapter.appAwards[k].allAwards[l].iNum == 0)
                        {
                            chapter.appAwards[k].allAwards[l].iNum = 1;
                        }
                    }
                    chapter.appAwards[k].hadGet = (reMsg.GetByte() == 1);
                    // currAward becomes the first unclaimed tier; when every tier is claimed, the
                    // last tier sets it instead.
                    if (chapter.currAward == null)
                    {
                        if (!chapter.appAwards[k].hadGet)
                        {
                            chapter.currAward = chapter.appAwards[k];
                        }
                        if (k == chapter.appAwards.Length - 1)
                        {
                            chapter.currAward = chapter.appAwards[k];
                        }
                    }
                }
                if (chapter.iMaxApp < num3)
                {
                    chapter.iMaxApp = num3;
                }
            }
            FubenManager.allChapters.Add(chapter);
        }
    }

    /// <summary>
    /// With isReq it sends the detail request for one id; otherwise it reads the reply into a new
    /// CheckpointData, merges in the cached summary, stores it (replacing any earlier record),
    /// passes it to an open FubenInfoGUI and refreshes its entry counts.
    /// </summary>
    public static void HandleGetCheckpointData(bool isReq, int id, Message reMsg)
    {
        if (isReq)
        {
            Message message = new Message(2015);
            message.PutInt(id);
            message.Send();
            message = null;
            Debuger.Log("获取副本数据" + id);
        }
        else
        {
            short result = reMsg.GetShort();
            Debuger.Log("获取副本数据 result = " + (int)result);
            if (result == 0)
            {
                int checkpointId = reMsg.GetInt();
                // When TeamFubenGUI accepts the id, handling stops here and nothing is cached in
                // allCheckpointData.
                if (TeamFubenGUI.InitCheckpointIndetailInfoData(checkpointId, reMsg))
                {
                    return;
                }
                CheckpointData checkpointData = new CheckpointData();
                checkpointData.iCheckPointId = checkpointId;
                checkpointData.iFighting = reMsg.GetInt();
                checkpointData.iSpentTili = reMsg.GetShort();
                checkpointData.LimitTime = reMsg.GetShort();
                // A byte of 0 means teaming is allowed.
                checkpointData.isCanTeam = (reMsg.GetByte() == 0);
                checkpointData.iMopUpApp = reMsg.GetByte();
                checkpointData.strFinish = reMsg.GetString();
                checkpointData.strDes = reMsg.GetString();
                checkpointData.bTyprForBuy = reMsg.GetByte();
                checkpointData.iValueForBuy = reMsg.GetInt();
                int firstAwardCount = reMsg.GetShort();
                checkpointData.firstFinishAward = new Reward[firstAwardCount];
                for (int i = 0; i < firstAwardCount; i++)
                {
                    checkpointData.firstFinishAward[i] = new Reward();
                    checkpointData.firstFinishAward[i].iType = reMsg.GetByte();
                    checkpointData.firstFinishAward[i].id = reMsg.GetInt();
                    checkpointData.firstFinishAward[i].iNum = reMsg.GetInt();
                    checkpointData.firstFinishAward[i].strName = reMsg.GetString();
                    checkpointData.firstFinishAward[i].strIcon = reMsg.GetString();
                    checkpointData.firstFinishAward[i].iQuality = reMsg.GetByte();
                    checkpointData.firstFinishAward[i].iPlayerLevel = reMsg.GetShort();
                    checkpointData.firstFinishAward[i].strDes = reMsg.GetString();
                }
                int awardCount = reMsg.GetShort();
                checkpointData.finishAward = new Reward[awardCount];
                for (int j = 0; j < awardCount; j++)
                {
                    checkpointData.finishAward[j] = new Reward();
                    checkpointData.finishAward[j].iType = reMsg.GetByte();
                    checkpointData.finishAward[j].id = reMsg.GetInt();
                    checkpointData.finishAward[j].iNum = reMsg.GetInt();
                    checkpointData.finishAward[j].strName = reMsg.GetString();
                    checkpointData.finishAward[j].strIcon = reMsg.GetString();
                    checkpointData.finishAward[j].iQuality = reMsg.GetByte();
                    checkpointData.finishAward[j].iPlayerLevel = reMsg.GetShort();
                    checkpointData.finishAward[j].strDes = reMsg.GetString();
                }
                checkpointData.iTotalEnterTime = reMsg.GetShort();
                checkpointData.iHadEnterTime = reMsg.GetShort();
                checkpointData.iHadBuyTime = reMsg.GetByte();
                checkpointData.fFinishTime = reMsg.GetInt();
                // The first condition is plain clearing, worth 3 stars; each extra condition takes
                // one star from it and is worth 1 itself. Example: two extra conditions leave
                // clearing at 1 star, 3 in total.
                checkpointData.listCompleteNeed = new List<CompleteFubenNeed>();
                CompleteFubenNeed completeFubenNeed = new CompleteFubenNeed();
                completeFubenNeed.strComplete = "通关副本";
                completeFubenNeed.iStar = 3;
                checkpointData.listCompleteNeed.Add(completeFubenNeed);
                int needCount = reMsg.GetShort();
                for (int k = 0; k < needCount; k++)
                {
                    CompleteFubenNeed completeFubenNeed2 = new CompleteFubenNeed();
                    completeFubenNeed2.type = reMsg.GetByte();
                    completeFubenNeed2.value = reMsg.GetInt();
                    completeFubenNeed2.iStar = 1;
                    completeFubenNeed2.strComplete = string.Format("通关耗时少于{0}秒", completeFubenNeed2.value);
                    // Type 2 uses the health-percentage text; every other type keeps the
                    // time-limit text built just above.
                    if (completeFubenNeed2.type == 2)
                    {
                        completeFubenNeed2.strComplete = string.Format("血量不曾低于{0}%", completeFubenNeed2.value);
                    }
                    checkpointData.listCompleteNeed[0].iStar--;
                    checkpointData.listCompleteNeed.Add(completeFubenNeed2);
                }
                // Name, rating, difficulty label and icon come from the summary; without a summary
                // entry they keep their defaults.
                if (FubenManager.allCheckpoint.ContainsKey(checkpointData.iCheckPointId))
                {
                    Checkpoint checkpoint = FubenManager.allCheckpoint[checkpointData.iCheckPointId];
                    checkpointData.strName = checkpoint.strName;
                    checkpointData.iAppraisal = checkpoint.iAppraisal;
                    checkpointData.strDifficult = FubenManager.strDiffcult[checkpoint.bdifficulty];
                    checkpointData.strFubenIcon = checkpoint.strIcon;
                }
                if (!FubenManager.allCheckpointData.ContainsKey(checkpointData.iCheckPointId))
                {
                    FubenManager.allCheckpointData.Add(checkpointData.iCheckPointId, checkpointData);
                }
                else
                {
                    FubenManager.allCheckpointData[checkpointData.iCheckPointId] = checkpointData;
                }
                FubenInfoGUI fubenInfoGUI = (FubenInfoGUI)Control.guiManager.FindGUI(GUIDef.GUI_FubenInfoGUI);
                if (fubenInfoGUI != null)
                {
                    fubenInfoGUI.SetCheckpointData(checkpointData);
                }
                // Recomputes remaining entries on the stored record, the same object just handed
                // to the window.
                FubenManager.allCheckpointData[checkpointData.iCheckPointId].ModifyEnterTime();
            }
        }
    }

    /// <summary>
    /// On a successful clear it sets PackageManager.isNextPackChangeNotPost, lets the completion
    /// window read the rest of the reply, marks the scene complete and starts slow motion; other
    /// results are only logged.
    /// </summary>
    public static void HandleClearCheckpoint(Message reMsg)
    {
        int result = reMsg.GetShort();
        Debuger.LogError("副本通关result= " + result);
        if (result == 0)
        {
            PackageManager.isNextPackChangeNotPost = true;
            CompleteFubenGUI.Instance().InitAttribute(reMsg);
            SceneManager.isCompleteFuBen = true;
            Control.sceneManager.DisplaySlowMotion(true);
        }
    }

    /// <summary>
    /// With isReq it sends a card flip with type and slot; otherwise success hands the reply to an
    /// open FlopGUI and the listed failures show a tip.
    /// </summary>
    public static void HandleFlop(bool isReq, byte type, byte pos, Message reMsg = null)
    {
        if (isReq)
        {
            Message message = new Message(8103);
            message.PutByte(type);
            message.PutByte(pos);
            message.Send();
            Debuger.LogError("------------翻牌--- " + pos);
            return;
        }
        short result = reMsg.GetShort();
        string text = string.Empty;
        switch (result)
        {
            case 0:
                {
                    FlopGUI flopGUI = (FlopGUI)Control.guiManager.FindGUI(GUIDef.GUI_FlopGUI);
                    if (flopGUI != null)
                    {
                        flopGUI.Flop(reMsg);
                    }
                    break;
                }
            case -1:
                text = "通关翻牌,操作失败(错误代码:-1)";
                break;
            case -2:
                text = "通关翻牌,服务器错误(错误代码:-2)";
                break;
            case -3:
                text = "翻牌次数已用完！";
                break;
            case -4:
                text = "翻牌需要的代币不足！";
                break;
            case -5:
                text = "背包空间不足！";
                break;
        }
        if (text != string.Empty)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, false));
        }
    }

    /// <summary>
    /// Checks skill data before sending the enter request and then turns on MessageHandler's
    /// sending status; the reply is passed whole to the scene manager.
    /// </summary>
    public static void HandleLoginCheckpoint(bool isReq, int id, Message reMsg = null)
    {
        if (isReq)
        {
            Control.playerManager.CheckSkillData();
            Message message = new Message(2001);
            message.PutInt(id);
            message.Send();
            Debuger.Log("登录副本 " + id);
            MessageHandler.EnableSendingStatus(12001);
        }
        else
        {
            Control.sceneManager.LoginFuben(reMsg);
        }
    }

    /// <summary>
    /// Maps enter-failure codes to tips; any code not listed, including 0 and -2, gets the generic
    /// server-error text.
    /// </summary>
    public static void HandleLoginCheckpointFailed(Message reMsg)
    {
        if (reMsg == null)
        {
            return;
        }
        int result = reMsg.GetShort();
        Debuger.Log("登录副本错误回复 result = " + result);
        string text = string.Empty;
        switch (result)
        {
            case -1:
                text = "登录副本,操作失败(错误代码:-1)";
                break;
            case -3:
                text = "登录副本失败,体力不足";
                break;
            case -4:
                text = "登录副本失败,剩余次数不足";
                break;
            case -5:
                text = "登录副本失败,需求任务事件未接";
                break;
            case -6:
                text = "登录副本失败,前置关卡未通关";
                break;
            case -7:
                text = "登录副本失败,绑定的主线关卡未通关";
                break;
            case -8:
                text = "登录副本失败,需求等级不足";
                break;
            case -9:
                text = "登录副本失败,没有加入阵营";
                break;
            default:
                text = "登录副本,服务器错误(错误代码:-2)";
                break;
        }
        if (text != string.Empty)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, false));
        }
    }

    /// <summary>
    /// Only sends the leave request; a call with isReq false does nothing.
    /// </summary>
    public static void HandleExitCheckpoint(bool isReq = true, Message reMsg = null)
    {
        if (isReq)
        {
            Message message = new Message(2011);
            message.Send();
            Debuger.Log("退出副本 ");
        }
    }

    /// <summary>
    /// Type 0 sends the item revive request and any other value the diamond one. On success both
    /// revive counters go up, the matching cost is taken locally (one prop by guid, or the diamond
    /// amount), the player revives, the revive window closes and avatar status ends.
    /// </summary>
    public static void HandleRelive(bool isReq, byte type, Message reMsg = null)
    {
        if (isReq)
        {
            if (type == 0)
            {
                Message message = new Message(2204);
                message.Send();
            }
            else
            {
                Message message2 = new Message(2205);
                message2.Send();
            }
            Debuger.Log("复活请求 ");
            return;
        }
        int result = reMsg.GetShort();
        Debuger.Log("复活请求result = " + result);
        string text = string.Empty;
        switch (result)
        {
            case 0:
                {
                    ReliveGUI.iCurrReliveTime++;
                    HangUpGUI.iAlreadyReliveTime++;
                    // Both cost fields are read whichever revive type was used; only the one
                    // matching type is applied.
                    int diamondCost = reMsg.GetInt();
                    long propGuid = reMsg.GetLong();
                    if (type == 0)
                    {
                        Control.packageManager.DeleteOnePropsByGuid(propGuid, 1, 1);
                    }
                    else
                    {
                        PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.Diamond, -diamondCost, 1);
                    }
                    PlayerManager.playerState.Relive();
                    Control.guiManager.CloseGUI(GUIDef.GUI_ReliveGUI);
                    Control.playerManager.ExitAvatarStatus();
                    break;
                }
            case -1:
                text = "复活失败,错误代码（错误码：-1）";
                break;
            case -2:
                text = "复活失败,错误代码（错误码：-2）";
                break;
            case -100:
                text = "道具不足，无法复活！";
                break;
            case -101:
                // A diamond shortage goes to the player manager's handler instead of a tip.
                Control.playerManager.HandleDiamondNotEnough();
                break;
            case -102:
                text = "复活次数已用完，无法复活！";
                break;
            // The positive code 103 revives only if the player is still dead and closes the window
            // without charging anything.
            case 103:
                if (PlayerManager.playerState.IsDead)
                {
                    PlayerManager.playerState.Relive();
                }
                Control.guiManager.CloseGUI(GUIDef.GUI_ReliveGUI);
                break;
        }
        if (text != string.Empty)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, false));
        }
    }

    /// <summary>
    /// Sweeps a checkpoint: the request sends type then id and sets isNextPackChangeNotPost; a
    /// failure tip clears that flag again, while success hands the reply to the open sweep window.
    /// </summary>
    public static void HandleMopUp(bool isReq, int checkpoint, byte type = 1, Message reMsg = null)
    {
        if (isReq)
        {
            Message message = new Message(1405);
            message.PutByte(type);
            message.PutInt(checkpoint);
            message.Send();
            Debuger.Log("扫荡 " + type);
            MessageHandler.EnableSendingStatus(11405);
            PackageManager.isNextPackChangeNotPost = true;
            return;
        }
        short result = reMsg.GetShort();
        Debuger.Log("扫荡回复 " + result);
        string text = string.Empty;
        switch (result)
        {
            case 0:
                {
                    MopUpGUI mopUpGUI = (MopUpGUI)Control.guiManager.FindGUI(GUIDef.GUI_OnHookGUI);
                    if (mopUpGUI != null)
                    {
                        mopUpGUI.ModifyData(reMsg);
                    }
                    break;
                }
            case -1:
                text = "扫荡失败！（错误代码:-1）";
                break;
            case -2:
                text = "副本扫荡，服务器错误！（错误代码:-2）";
                break;
            case -3:
                text = "关卡评分不足，无法进行扫荡";
                break;
            case -4:
                text = "扫荡失败,没有此任务";
                break;
            case -5:
                // A stamina shortage also starts the stamina top-up flow alongside the tip.
                text = "体力不足，无法进行扫荡！\n<color=green>Tips:公会温泉也可以恢复体力哦~</color>";
                Control.playerManager.HandleAddTiLi();
                break;
            case -6:
                text = "进入次数不足，无法进行扫荡";
                break;
            case -7:
                text = "背包空间不足，无法进行扫荡";
                break;
        }
        if (text != string.Empty)
        {
            PackageManager.isNextPackChangeNotPost = false;
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, false));
        }
    }

    /// <summary>
    /// Buys an extra entry for a scene type. On success type and scene are taken from the reply,
    /// not the arguments, the matching counter is updated, and the cost is deducted in the currency
    /// the reply names.
    /// </summary>
    public static void HandleBuyEnterTime(bool isReq, ESceneType type, int scene, Message reMsg)
    {
        if (isReq)
        {
            Message message = new Message(1021);
            message.PutByte((byte)type);
            message.PutInt(scene);
            message.Send();
            Debuger.LogError("------------购买次数--- ");
            return;
        }
        short result = reMsg.GetShort();
        string text = string.Empty;
        switch (result)
        {
            case 0:
                {
                    type = (ESceneType)reMsg.GetByte();
                    scene = reMsg.GetInt();
                    int surTime = reMsg.GetByte();
                    int surBuyTime = reMsg.GetByte();
                    byte costType = reMsg.GetByte();
                    int cost = reMsg.GetInt();
                    // Scene types other than these four get no counter update, but the cost is
                    // still deducted.
                    switch (type)
                    {
                        case ESceneType.ECheckpoint:
                            FubenManager.ModifyEnterTime(scene, surTime, surBuyTime);
                            break;
                        case ESceneType.ETower:
                            TowerGUI.ModifyEnterTime(surTime, surBuyTime);
                            break;
                        case ESceneType.ETrial:
                            TrialsGUI.ModifyEnterTime(surTime, surBuyTime);
                            break;
                        case ESceneType.ETeamFuben:
                            TeamFubenGUI.ModifyEnterTime(surTime, surBuyTime);
                            break;
                    }
                    PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)costType, -cost, 3);
                    break;
                }
            case -1:
                text = "购买次数,操作失败(错误代码:-1)";
                break;
            case -2:
                text = "购买次数,服务器错误(错误代码:-2)";
                break;
            case -3:
                text = "需要的代币不足";
                break;
            case -4:
                text = "可购买次数为0";
                break;
        }
        if (text != string.Empty)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, text, false));
        }
    }
}

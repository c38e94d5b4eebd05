/*
 * Keeps the client's registry of spawned NPC states and drives tracking toward an NPC, for tasks
 * or for direct requests. States are keyed by a long id, and a second map points from each refid
 * to that id. TrackNPC compares the scene id derived from the NPC id with the current scene. In
 * another scene it stores the id and can open the map; in the same scene it either activates a
 * nearby NPC or starts pathfinding and records the NPC in targetNPC. Talk messages look up text
 * loaded once from ti_npc_xianhua.dat, and HandleFunctionEvent runs the guild checks behind the
 * Event-type buttons built at construction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class NPCManager
{
    /// <summary>
    /// GetSceneIDFromNPC scales the value read at position 4 by this, which puts that value in the
    /// tens place of the scene id.
    /// </summary>
    public const int NPC_TALK_SHOW_TIME = 10;
    /// <summary>
    /// GetSceneIDFromNPC scales the value read at position 5 by this, which puts that value in the
    /// hundreds place.
    /// </summary>
    public const int NPC_PLAYER_INTERACT_RANGE = 100;
    public const int NPC_SHOW_RANGE = 400;
    public const int NPC_TURN_AROUND_RANGE = 9;//旋转的距离

    public const int TASK_CHECK_DIST = 900; //npc同任务相关的显示距离


    /// <summary>
    /// Set by TrackNPC when the NPC is in another scene; -1 means none, and nothing in this class
    /// sets it back.
    /// </summary>
    public int targetNPCID = -1;
    /// <summary>
    /// Function buttons keyed by their string id "1" to "10", filled once by InitBtnDic; ids 7 to
    /// 10 are Event buttons whose functionId 1 to 4 matches the cases of HandleFunctionEvent.
    /// </summary>
    public Dictionary<string, FunctionBtn> btnDic;


    //追踪NPC的taskid
    public int taskid = -1;
    /// <summary>
    /// Set together with taskid and taskTalkid by TrackNPCFromTask, and reset together to -1 by
    /// ResetTrackNPCFromTask.
    /// </summary>
    public int taskEventIndex = -1;
    public int taskTalkid = -1;

    /// <summary>
    /// 是否已经加载过NPC—talk数据
    /// </summary>
    private static bool isHadNpcTalks = false;

    /// <summary>
    /// Spawned NPC states keyed by long id; allNSRefid maps each refid to one of these ids, and
    /// AddNPC, DelNPC and DelAllNPC update both maps together so they stay in step.
    /// </summary>
    public Dictionary<long, NPCState> allNS;
    public Dictionary<int, long> allNSRefid;

    /// <summary>
    /// Set only when TrackNPC starts pathfinding to an NPC in the current scene; ResetTargetNPC
    /// clears it together with that NPC's checkFindroad flag.
    /// </summary>
    public NPC targetNPC;

    /// <summary>
    /// Every map, including npcTalks declared further down, is created before InitBtnDic because
    /// that method adds straight into btnDic.
    /// </summary>
    public NPCManager()
    {
        btnDic = new Dictionary<string, FunctionBtn>();
        allNS = new Dictionary<long, NPCState>();
        allNSRefid = new Dictionary<int, long>();
        npcTalks = new Dictionary<int, string>();
        InitBtnDic();
    }

    /// <summary>
    /// Each id must stay unique, because Dictionary.Add throws on a duplicate key. UI buttons carry
    /// numbers such as 802 or 601, while Event buttons carry 1 to 4, the eventIds that
    /// HandleFunctionEvent handles.
    /// </summary>
    private void InitBtnDic()
    {
        //可以接任务    
        FunctionBtn shangMengTaskBtn = new FunctionBtn();
        shangMengTaskBtn.id = "1";
        shangMengTaskBtn.name = "商盟任务发放";
        shangMengTaskBtn.type = FunctionBtnType.UI;
        shangMengTaskBtn.functionId = 802;
        btnDic.Add(shangMengTaskBtn.id, shangMengTaskBtn);

        FunctionBtn camp1TaskBtn = new FunctionBtn();
        camp1TaskBtn.id = "2";
        camp1TaskBtn.name = "阵营1任务发放";
        camp1TaskBtn.type = FunctionBtnType.UI;
        camp1TaskBtn.functionId = 803;
        btnDic.Add(camp1TaskBtn.id, camp1TaskBtn);


        FunctionBtn camp2TaskBtn = new FunctionBtn();
        camp2TaskBtn.id = "3";
        camp2TaskBtn.name = "阵营2任务发放";
        camp2TaskBtn.type = FunctionBtnType.UI;
        camp2TaskBtn.functionId = 804;
        btnDic.Add(camp2TaskBtn.id, camp2TaskBtn);


        //商店
        FunctionBtn shopBtn = new FunctionBtn();
        shopBtn.id = "4";
        shopBtn.name = "商店";
        shopBtn.type = FunctionBtnType.UI;
        shopBtn.functionId = 601;
        btnDic.Add(shopBtn.id, shopBtn);

        //户籍官
        FunctionBtn registrarBtn = new FunctionBtn();
        registrarBtn.id = "5";
        registrarBtn.name = "户籍官";
        registrarBtn.type = FunctionBtnType.UI;
        registrarBtn.functionId = 601;
        btnDic.Add(registrarBtn.id, registrarBtn);

        //传送
        FunctionBtn teleportBtn = new FunctionBtn();
        teleportBtn.id = "6";
        teleportBtn.name = "传送";
        teleportBtn.type = FunctionBtnType.UI;
        teleportBtn.functionId = 1351;
        btnDic.Add(teleportBtn.id, teleportBtn);

        FunctionBtn guildTreasuryBtn = new FunctionBtn();
        guildTreasuryBtn.id = "7";
        guildTreasuryBtn.name = "公会宝库";
        guildTreasuryBtn.type = FunctionBtnType.Event;
        guildTreasuryBtn.functionId = 1;
        btnDic.Add(guildTreasuryBtn.id, guildTreasuryBtn);

        FunctionBtn guildShopBtn = new FunctionBtn();
        guildShopBtn.id = "8";
        guildShopBtn.name = "公会商店";
        guildShopBtn.type = FunctionBtnType.Event;
        guildShopBtn.functionId = 2;
        btnDic.Add(guildShopBtn.id, guildShopBtn);

        FunctionBtn hotSpringBtn = new FunctionBtn();
        hotSpringBtn.id = "9";
        hotSpringBtn.name = "温泉池";
        hotSpringBtn.type = FunctionBtnType.Event;
        hotSpringBtn.functionId = 3;
        btnDic.Add(hotSpringBtn.id, hotSpringBtn);

        FunctionBtn homeBuildBtn = new FunctionBtn();
        homeBuildBtn.id = "10";
        homeBuildBtn.name = "家园建设";
        homeBuildBtn.type = FunctionBtnType.Event;
        homeBuildBtn.functionId = 4;
        btnDic.Add(homeBuildBtn.id, homeBuildBtn);


    }

    /// <summary>
    /// Clears only the task link; targetNPC and targetNPCID keep their values.
    /// </summary>
    public void ResetTrackNPCFromTask()
    {
        taskid = -1;
        taskEventIndex = -1;
        taskTalkid = -1;
    }

    /// <summary>
    /// Drops the target reference without clearing its checkFindroad flag, then empties both NPC
    /// maps; btnDic, npcTalks and the task fields are kept.
    /// </summary>
    public void Reset()
    {
        targetNPC = null;
        DelAllNPC();
    }


    /// <summary>
    /// Looks up by refid, not by the long id that keys allNS.
    /// </summary>
    public bool ExistNPC(int refid)
    {
        return allNSRefid.ContainsKey(refid);
    }

    /// <summary>
    /// On a duplicate long id, the GameObject of the new state is destroyed and false is returned.
    /// The refid must not be mapped yet: Dictionary.Add throws on a duplicate key, and at that
    /// point allNS already holds the state.
    /// </summary>
    public bool AddNPC(int refid, long id, NPCState state)
    {
        if (allNS.ContainsKey(id))
        {
            GameObject.Destroy(state.gameObject);
            return false;
        }
        allNS.Add(id, state);
        allNSRefid.Add(refid, id);
        return true;
    }

    /// <summary>
    /// Removes the NPC from allNS and drops the refid entry that points to it.
    /// </summary>
    public void DelNPC(long id)
    {
        if (allNS.ContainsKey(id))
            allNS.Remove(id);
        // Scans for the refid that points at id. The break right after Remove is needed because
        // changing a Dictionary invalidates its enumerator, so only the first matching refid is
        // removed.
        foreach (KeyValuePair<int, long> kv in allNSRefid)
        {
            if (kv.Value == id)
            {
                allNSRefid.Remove(kv.Key);
                break;
            }
        }
    }

    public void DelAllNPC()
    {
        // Only forgets the states; no GameObject is destroyed here.
        allNS.Clear();
        allNSRefid.Clear();
    }

    public string GetNPCName(long id)
    {
        if (allNS.ContainsKey(id))
            return allNS[id].name;
        return null;
    }

    public NPCState GetNPC(long id)
    {
        if (allNS.ContainsKey(id))
            return allNS[id];
        return null;
    }


    /// <summary>
    /// Only raises needCheckHeadStatus on every loaded NPC; the head status is recomputed wherever
    /// that flag is read.
    /// </summary>
    public void UpdateTaskHeadStatus()
    {
        foreach (NPCState ns in allNS.Values)
        {
            if (ns != null && ns.npc != null)
            {
                ns.npc.needCheckHeadStatus = true;
            }
        }
    }

    /// <summary>
    /// Reads npcid and then talkid from the message, in that order. An unknown talkid yields null
    /// text, which is still assigned. The task flag is hidden and the start time is stamped with
    /// Time.realtimeSinceStartup.
    /// </summary>
    public void AcceptNPCTalk(Message msg)
    {
        int npcid = msg.GetInt();
        int talkid = msg.GetInt();


        string talk = GetNPCTalk(talkid);
        if (allNS.ContainsKey(npcid))
        {
            NPCState state = allNS[npcid];
            if (state != null)
            {
                NPC npc = state.npc;
                npc.boardcastTak = talk;
                state.taskFlag.SetActive(false);
                npc.isShowBoardcastTalk = true;
                npc.showStartTime = Time.realtimeSinceStartup;
            }
        }
    }

    /// <summary>
    /// Talk text by talk id, filled by LoadNPCTalksFromDat and empty until that method has run.
    /// </summary>
    private Dictionary<int, string> npcTalks;

    /// <summary>
    /// Returns null when the id is missing, including before the talks are loaded.
    /// </summary>
    public string GetNPCTalk(int talkId)
    {
        if (npcTalks.ContainsKey(talkId))
        {
            return npcTalks[talkId];
        }
        return null;
    }

    /// <summary>
    /// Clears the pathfinding flag that TrackNPC set on the old target before forgetting it.
    /// </summary>
    public void ResetTargetNPC()
    {
        if (targetNPC != null)
        {
            targetNPC.checkFindroad = false;
            targetNPC = null;
        }
    }


    /// <summary>
    /// Builds the scene id from six values that Utils.GetDecimal takes from npcId at positions 3 to
    /// 8, weighted 1, 10, 100, 1000, 10000 and 100000. If those values were 1, 2, 3, 4, 5 and 6,
    /// the result would be 1 + 20 + 300 + 4000 + 50000 + 600000 = 654321. A value of 10 or more
    /// would carry into the next place.
    /// </summary>
    public static int GetSceneIDFromNPC(int npcId)
    {
        int sceneId = 0;

        int caiji = Utils.GetDecimal(npcId, 3);
        int talkTime = Utils.GetDecimal(npcId, 4) * NPC_TALK_SHOW_TIME;
        int iRange = Utils.GetDecimal(npcId, 5) * NPC_PLAYER_INTERACT_RANGE;
        int huoqu = Utils.GetDecimal(npcId, 6) * 1000;
        int task = Utils.GetDecimal(npcId, 7) * 10000;
        int ntype = Utils.GetDecimal(npcId, 8) * 100000;
        sceneId += caiji;
        sceneId += talkTime;
        sceneId += iRange;
        sceneId += huoqu;
        sceneId += task;
        sceneId += ntype;
        return sceneId;
    }

    /// <summary>
    /// Only stores the id; no map or pathfinding is started here.
    /// </summary>
    public void SetTargetNPC(int id)
    {
        targetNPCID = id;
    }


    public NPC currentNPC;

    public void SetCurrentNPC(NPC npc)
    {
        currentNPC = npc;
    }

    /// <summary>
    /// Does nothing unless the task is in Control.taskManager.tasks. guide_value takes the form
    /// "npcid,talkid", so "1001,5" tracks NPC 1001 and stores talk 5. With fewer than two parts or
    /// non-numeric text, indexing or int.Parse throws after taskid and taskEventIndex are already
    /// set.
    /// </summary>
    public void TrackNPCFromTask(int taskid, int eventIndex, string guide_value)
    {

        Task task;
        if (Control.taskManager.tasks.TryGetValue(taskid, out task))
        {
            this.taskid = taskid;
            taskEventIndex = eventIndex;
            string[] strguide_values = guide_value.Split(new char[] { ',' });
            int npcid = int.Parse(strguide_values[0]);
            int talkid = int.Parse(strguide_values[1]);
            taskTalkid = talkid;
            TrackNPC(npcid);
        }
    }

    /// <summary>
    /// ResetTargetNPC runs first, so a previous target stops pathfinding even when the new one
    /// cannot be reached.
    /// </summary>
    public void TrackNPC(int id, bool is_show_map = true)
    {
        ResetTargetNPC();
        int sceneId = GetSceneIDFromNPC(id);
        // In a different scene, remember the id and, unless is_show_map is false, open the map
        // guide for that scene.
        if (SceneManager.sceneCore.iBaseId != sceneId)
        {
            SetTargetNPC(id);
            if (is_show_map)
            {
                Control.guiManager.OpenGUI(new PilotGUI(1, sceneId));
            }
        }
        else
        {
            if (allNS.ContainsKey(id))
            {
                NPCState ns = allNS[id];
                if (ns != null)
                {
                    // sqrMagnitude avoids the square root, so 9f means within 3 world units, close
                    // enough to activate the NPC at once instead of walking to it.
                    if ((ns.tf.position - PlayerManager.playerPos.CurrPosition).sqrMagnitude <= 9f)
                    {
                        ns.npc.Active();

                    }
                    else
                    {
                        // Store the target and flag it before asking the player manager to walk to
                        // the NPC's position.
                        targetNPC = ns.npc;
                        ns.npc.checkFindroad = true;
                        Control.playerManager.WaypontToGoal(ns.transform.position);
                    }
                }
                else
                {
                    if (Config.isDebugLog)
                    {
                        for (int i = 0; i < allNS.Count; i++)
                        {
                            if (allNS[i] != null)
                            {
                                ChatSystemManager.HandleLoaclMessage("第" + i + "个NPC【" + allNS[i].name + "】", ChatMessageChannel.EMSGTYPE_SYSTEM);

                            }
                            else
                            {
                                ChatSystemManager.HandleLoaclMessage("第" + i + "个NPC为空", ChatMessageChannel.EMSGTYPE_SYSTEM);
                            }
                        }
                    }
                    // Reached when the id is mapped to a null state.
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "追踪目标不存在", Color.red, false));
                }
            }
            else
            {
                // Reached when the id is not in allNS at all.
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "追踪目标不存在", Color.red, false));
            }
        }
    }

    /// <summary>
    /// Loads once per process, because isHadNpcTalks is static and is set before reading. A missing
    /// file leaves the flag true, so there is no retry. A read exception clears it so a later call
    /// retries, and entries read before the failure are kept. Duplicate ids keep the first text.
    /// </summary>
    public void LoadNPCTalksFromDat()
    {
        if (isHadNpcTalks)
        {
            return;
        }
        isHadNpcTalks = true;
        FileIO fio = new FileIO("ti_npc_xianhua.dat", true);
        if (fio.CheckFile())
        {
            try
            {
                // The file starts with a short entry count, followed by that many pairs of an int
                // id and a string text.
                short counter = fio.GetShort();
                for (int i = 0; i < counter; i++)
                {
                    int id = fio.GetInt();
                    string talk = fio.GetString();
                    if (!npcTalks.ContainsKey(id))
                    {
                        npcTalks.Add(id, talk);
                    }
                }
            }
            catch (Exception e)
            {
                Debuger.Log(e.ToString());
                isHadNpcTalks = false;
            }
        }
        fio.Close();
    }



    /// <summary>
    /// eventId is the functionId of Event buttons 1 to 4; any other value does nothing.
    /// </summary>
    public void HandleFunctionEvent(int eventId, string param)
    {
        switch (eventId)
        {
            case 1:
                if (GuildManager.PlayerGuild == null)
                {
                    Control.guiManager.OpenGUI(new GameStoryGUI("您已经不是本公会的成员了!"));
                }
                else
                {
                    // Cases 1 to 3 share one gate. With no guild, a message is shown; with no
                    // matching benefit row, nothing happens. Guild level is checked before join
                    // days, so a member who fails both sees only the level message.
                    GuildBenefit gb = GuildManager.GuildBenefits.Find(item => item.type == GuildBenefitType.Treasury);
                    if (gb != null)
                    {
                        if (GuildManager.PlayerGuild.level < gb.guild_level_req)
                        {
                            Control.guiManager.OpenGUI(new GameStoryGUI(string.Format("Player,公会还未升至<color=red>{0}级</color>,我们的宝库还未完成建设哦!", gb.guild_level_req)));
                        }
                        else if (GuildManager.PlayerGuild.player_join_days < gb.join_days_req)
                        {
                            Control.guiManager.OpenGUI(new GameStoryGUI(string.Format("Player,您加入公会不足<color=red>{0}天</color>,我还不能为您提供服务!", gb.join_days_req)));
                        }
                        else
                        {
                            GuildManager.OpenGuildTreasuryGUI();
                        }
                    }
                }
                break;
            case 2:
                if (GuildManager.PlayerGuild == null)
                {
                    Control.guiManager.OpenGUI(new GameStoryGUI("您已不是本公会的成员了!"));
                }
                else
                {
                    GuildBenefit gb = GuildManager.GuildBenefits.Find(item => item.type == GuildBenefitType.Store);
                    if (gb != null)
                    {
                        if (GuildManager.PlayerGuild.level < gb.guild_level_req)
                        {
                            Control.guiManager.OpenGUI(new GameStoryGUI(string.Format("Player,公会还未升至<color=red>{0}级</color>,我的店铺还没开张哦!", gb.guild_level_req)));
                        }
                        else if (GuildManager.PlayerGuild.player_join_days < gb.join_days_req)
                        {
                            Control.guiManager.OpenGUI(new GameStoryGUI(string.Format("Player,您加入公会不足<color=red>{0}天</color>,我还不能为您提供服务!", gb.join_days_req)));
                        }
                        else
                        {
                            GuildManager.OpenGuildStoreGUI();
                        }
                    }
                }
                break;
            case 3:
                if (GuildManager.PlayerGuild == null)
                {
                    Control.guiManager.OpenGUI(new GameStoryGUI("您已不是本公会的成员了!"));
                }
                else
                {
                    GuildBenefit gb = GuildManager.GuildBenefits.Find(item => item.type == GuildBenefitType.SPA);
                    if (gb != null)
                    {
                        if (GuildManager.PlayerGuild.level < gb.guild_level_req)
                        {
                            Control.guiManager.OpenGUI(new GameStoryGUI(string.Format("Player,公会还未升至<color=red>{0}级</color>,温泉还没建设好哦!", gb.guild_level_req)));
                        }
                        else if (GuildManager.PlayerGuild.player_join_days < gb.join_days_req)
                        {
                            Control.guiManager.OpenGUI(new GameStoryGUI(string.Format("Player,您加入公会不足<color=red>{0}天</color>,我还不能为您提供服务!", gb.join_days_req)));
                        }
                        else
                        {
                            // When stamina is already at its maximum, the player first confirms
                            // through QuestionGUI with EnjoySpaAsk instead of entering directly.
                            if (PlayerManager.player.iTiLi >= PlayerManager.player.iMaxTiLi)
                            {
                                Control.guiManager.OpenGUI(new QuestionGUI("您现在体力值爆满,泡完温泉不再涨体力哦,确定要继续吗?", new EnjoySpaAsk()));
                            }
                            else
                            {
                                GuildManager.EnjoyGuildSPA(true, 1);
                            }
                        }
                    }
                }
                break;
            case 4:
                // Opens the facility window without any guild or benefit checks.
                GuildManager.OpenGuildFacilityGUI();
                break;
        }
    }
}

/// <summary>
/// Clone is a shallow copy; all fields are strings, an enum and an int, so the copy shares nothing
/// mutable with the original.
/// </summary>
public class FunctionBtn : ICloneable
{
    public string id;
    public string name;
    public string param;
    public FunctionBtnType type;
    public int functionId;

    public object Clone()
    {
        return base.MemberwiseClone();
    }
}

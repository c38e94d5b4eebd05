/*
 * Client-side store of guild state and the network handlers that fill it, shared through static
 * fields by the guild screens. Most public methods come in pairs of direction: with isReq true
 * they build a Message and send it, and with isReq false they take the server's reply, read a
 * leading short result code, show a tip and return on the failure codes they list, and otherwise
 * read fields in a fixed order into the cached fields. Result codes a switch does not list fall
 * through to parsing as if they were success. The Handle* methods only parse server pushes.
 * GetGuildBaseData has to be processed before the handlers that index guild_base_data.duty_infos,
 * such as InitGuildInfo, GetGuildMembers and ManageGuild. The first successful InitGuildInfo reply
 * chains further requests for benefits, activities and the member list, and the nested classes
 * turn a dialog's OK or Cancel into one of these request calls.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GuildManager
{
    /// <summary>
    /// Server configuration for guilds: creation and impeachment costs, the duty table and the
    /// betting rules. It stays null until the first GetGuildBaseData reply, and the request is
    /// skipped once it is set, so it is fetched only once. Reset does not clear it.
    /// </summary>
    private static GuildBaseData guild_base_data = null;
    /// <summary>
    /// The guild-creation event that the local player started or responded to while not yet in a
    /// guild. InitGuildInfo's pending case, CreateGuild and ResponseGuildCreateEvent set it; the
    /// creation result, quitting and Reset clear it.
    /// </summary>
    private static GuildCreateEvent responsed_guild = null;
    /// <summary>
    /// Null while the player has no guild. Each successful InitGuildInfo reply replaces the whole
    /// record, and the other handlers patch single fields on it as pushes arrive.
    /// </summary>
    private static GuildInfo player_guild = null;
    /// <summary>
    /// The duty_infos entry for the local player's duty type. InitGuildInfo sets it, and it is
    /// reassigned on duty changes, leader transfer and impeachment so the name plate can show the
    /// duty name.
    /// </summary>
    private static GuildDuty player_duty = null;
    /// <summary>
    /// Member lists keyed by guild id. When an id is refreshed, its list object is cleared and
    /// refilled rather than replaced, so code holding that list sees the new contents. Handlers
    /// treat the presence of the player's guild id as "member list is cached" before they patch
    /// counts or entries.
    /// </summary>
    private static Dictionary<long, List<GuildMember>> guilds_member_cache = new Dictionary<long, List<GuildMember>>();
    /// <summary>
    /// Rank lists keyed by camp. GetGuildsRanks stores the first list it reads under 1 and the
    /// second under 2.
    /// </summary>
    private static Dictionary<byte, List<GuildInfo>> guilds_ranks = new Dictionary<byte, List<GuildInfo>>();
    /// <summary>
    /// Open guild-creation events, rebuilt by GetGuildCreateEvents. A failed response to one of
    /// them removes its entry.
    /// </summary>
    private static List<GuildCreateEvent> guild_create_events = new List<GuildCreateEvent>();
    /// <summary>
    /// Pending join applications, seen only by members who fetched them. ManageGuild removes
    /// entries when an application is agreed, refused or ignored.
    /// </summary>
    private static List<GuildMember> guild_applys = new List<GuildMember>();
    private static List<GuildFlag> guild_flags = new List<GuildFlag>();

    /// <summary>
    /// Benefit entries, looked up by type when opening the store or the treasury, claiming the spa,
    /// dividends or land yields, and counting red dots. A get_flag of 2 is written after a claim.
    /// </summary>
    private static List<GuildBenefit> guild_benefits = new List<GuildBenefit>();

    /// <summary>
    /// Draws left today, as reported by GetGuildTreasuryData. DrawLottery lowers it by one on each
    /// successful draw without asking the server again.
    /// </summary>
    private static short treasury_draw_lottery_times = 0;
    /// <summary>
    /// Contribution cost of the next draw. Both the treasury data reply and each successful draw
    /// reply overwrite it.
    /// </summary>
    private static int draw_lottery_cost_contribution_value = 0;
    private static float rate_to_draw_rare_item = 0f;
    private static List<GuildTreasuryItem> guild_treasury_items = new List<GuildTreasuryItem>();
    private static List<GuildTreasuryLog> guild_treasury_logs = new List<GuildTreasuryLog>();

    /// <summary>
    /// Knockout bracket and bet state for the guild match. It is created lazily by the
    /// DragonTigerMatch getter or by GetGuildMatchInfo, and Reset does not clear it.
    /// </summary>
    private static GuildMatchEvent dragon_tiger_match = null;

    /// <summary>
    /// Marks guild_treasury_log_height as stale. Anything that changes guild_treasury_logs sets it,
    /// and only GuildTreasuryLogHeight clears it.
    /// </summary>
    private static bool is_dirty = true;
    /// <summary>
    /// Cached sum of the log entries' view heights, valid only while is_dirty is false.
    /// </summary>
    private static float guild_treasury_log_height = 0;

    private static List<GuildFacility> guild_facilities = new List<GuildFacility>();
    private static List<GuildActivity> guild_activities = new List<GuildActivity>();
    /// <summary>
    /// While false, GetGuildActivitiesData skips its request. Handlers that change an activity's
    /// state set it back to true so the next request fetches fresh data.
    /// </summary>
    private static bool is_activities_dirty = true;

    /// <summary>
    /// Bosses listed for the guild home, each with the spa count it needs, filled by
    /// GetGuildHomeBossData.
    /// </summary>
    private static List<GuildHomeMonster> guild_spa_bosses = new List<GuildHomeMonster>();
    private static List<GuildHomeMonster> guild_home_robers = new List<GuildHomeMonster>();
    /// <summary>
    /// Spa count reported with the boss list. It is only read from the server, never counted up
    /// locally.
    /// </summary>
    private static short current_spa_count = 0;
    private static byte rober_wave_count = 0;
    /// <summary>
    /// Number of successful InitGuildInfo replies since start-up or the last Reset. The chained
    /// follow-up requests fire only while it is 0.
    /// </summary>
    private static int req_init_count = 0;

    public static GuildBaseData GuildBaseData { get { return guild_base_data; } }

    public static GuildCreateEvent ResponsedGuild { get { return responsed_guild; } }

    public static GuildInfo PlayerGuild { get { return player_guild; } }

    public static GuildDuty PlayerDuty { get { return player_duty; } }

    public static Dictionary<long, List<GuildMember>> GuildsMemberCache { get { return guilds_member_cache; } }

    public static Dictionary<byte, List<GuildInfo>> GuildsRanks { get { return guilds_ranks; } }

    public static List<GuildCreateEvent> GuildCreateEvents { get { return guild_create_events; } }

    /// <summary>
    /// True only while the player is in a guild whose leader_id equals the local player's id. It
    /// turns false as soon as player_guild is nulled, so QuitGuild has to read it before clearing
    /// the guild.
    /// </summary>
    public static bool IsLeader { get { return player_guild != null && player_guild.leader_id == PlayerManager.player.id; } }

    public static List<GuildMember> GuildApplys { get { return guild_applys; } }

    public static List<GuildFlag> GuildFlags { get { return guild_flags; } }

    public static List<GuildBenefit> GuildBenefits { get { return guild_benefits; } }

    public static short TreasuryDrawLotteryTimes { get { return treasury_draw_lottery_times; } }

    public static int DrawLotteryCostContributionValue { get { return draw_lottery_cost_contribution_value; } }

    public static float RateToDrawRareItem { get { return rate_to_draw_rare_item; } }

    public static List<GuildTreasuryItem> GuildTreasuryItems { get { return guild_treasury_items; } }

    public static List<GuildTreasuryLog> GuildTreasuryLogs { get { return guild_treasury_logs; } }

    /// <summary>
    /// Creates an empty match on first access so GUI callers never receive null, even before
    /// GetGuildMatchInfo has run.
    /// </summary>
    public static GuildMatchEvent DragonTigerMatch { get { if (dragon_tiger_match == null) { dragon_tiger_match = new GuildMatchEvent(); } return dragon_tiger_match; } }

    /// <summary>
    /// Sums View(line_width).maxHeight over every treasury log entry and caches the total until the
    /// logs change. The width only counts when a recompute happens: after that, other widths get
    /// the same cached total until is_dirty is set again. For example, logs of height 20, 35 and 20
    /// give 75.
    /// </summary>
    public static float GuildTreasuryLogHeight(float line_width)
    {
        if (is_dirty)
        {
            guild_treasury_log_height = 0;
            // An empty log list leaves the total at 0 and still clears the flag.
            for (int i = 0; i < guild_treasury_logs.Count; i++)
            {
                guild_treasury_log_height += guild_treasury_logs[i].View(line_width).maxHeight;
            }
            is_dirty = false;
        }

        return guild_treasury_log_height;
    }

    public static List<GuildFacility> GuildFacilities { get { return guild_facilities; } }

    public static List<GuildActivity> GuildActivities { get { return guild_activities; } }

    public static List<GuildHomeMonster> GuildHomeBosses { get { return guild_spa_bosses; } }

    public static List<GuildHomeMonster> GuildHomeRobers { get { return guild_home_robers; } }

    public static short CurrentSpaCount { get { return current_spa_count; } }

    public static byte RoberWaveCount { get { return rober_wave_count; } }

    /// <summary>
    /// Clears the per-player guild state, for example when the player session changes. It leaves
    /// guild_base_data and dragon_tiger_match in place. Zeroing req_init_count makes the next
    /// successful InitGuildInfo issue its follow-up requests again.
    /// </summary>
    public static void Reset()
    {
        responsed_guild = null;
        player_guild = null;
        guilds_member_cache.Clear();
        guilds_ranks.Clear();
        guild_create_events.Clear();
        guild_applys.Clear();
        guild_flags.Clear();
        guild_benefits.Clear();
        treasury_draw_lottery_times = 0;
        draw_lottery_cost_contribution_value = 0;
        rate_to_draw_rare_item = 0;
        guild_treasury_items.Clear();
        guild_treasury_logs.Clear();
        guild_facilities.Clear();
        guild_activities.Clear();
        guild_spa_bosses.Clear();
        guild_home_robers.Clear();
        current_spa_count = 0;
        rober_wave_count = 0;
        // Set to true so the next activities request is actually sent instead of being skipped.
        is_activities_dirty = true;
        req_init_count = 0;
    }

    /// <summary>
    /// Tries to open the guild shop, checking in order: membership, whether the Store benefit is
    /// known, guild level and join days. If the benefit list has no Store entry yet (benefit data
    /// not received), it routes the player to the benefit tab of the main guild GUI and asks them
    /// to open the shop by hand. Opening the shop uses the guild's store_npc_id, which
    /// HandleUpdateGuild refreshes on level-up.
    /// </summary>
    public static void OpenGuildStoreGUI()
    {
        if (player_guild == null)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "您还没加入公会!"));
            return;
        }
        // Find returns null on an empty list, so this branch is also taken before the first
        // GetGuildBenefitData reply.
        GuildBenefit benefit = guild_benefits.Find(item => { return item.type == GuildBenefitType.Store; });
        if (benefit == null)
        {
            GuildMainGUI gui = (GuildMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_GuildMainGUI);
            if (gui != null)
            {
                // The benefit tab is already showing, so the method returns without the extra tip.
                if (gui.CurrentTag == GuildMainGUI.GuildGUITag.Benefit)
                {
                    return;
                }
                gui.SelectTag(GuildMainGUI.GuildGUITag.Benefit);
            }
            else
            {
                Control.guiManager.OpenGUI(new GuildMainGUI(GuildMainGUI.GuildGUITag.Benefit, true));
            }
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "请手动打开公会商店界面,进行查看!"));
            return;
        }

        // Strict comparison: with the guild at level 3 and a requirement of 5, the tip names 5; at
        // level 5 the check passes.
        if (player_guild.level < benefit.guild_level_req)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, string.Format("公会等级不足{0}级,尚未开放!", benefit.guild_level_req)));
            return;
        }
        // Join days come from the last InitGuildInfo reply and are not advanced locally.
        if (player_guild.player_join_days < benefit.join_days_req)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, string.Format("您的入会天数不足{0}天!", benefit.join_days_req)));
            return;
        }
        Control.guiManager.OpenGUI(new NPCBusinessGUI(player_guild.store_npc_id, "公会商店"));
    }

    /// <summary>
    /// Same gating as the guild shop except for join days, which are not checked here. The
    /// DrawLottery reply reports that case instead, through DRAWLOTTERY_NOTJOINDAYS.
    /// </summary>
    public static void OpenGuildTreasuryGUI()
    {
        if (player_guild == null)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "您还没加入公会!"));
            return;
        }
        GuildBenefit benefit = guild_benefits.Find(item => { return item.type == GuildBenefitType.Treasury; });
        if (benefit == null)
        {
            GuildMainGUI gui = (GuildMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_GuildMainGUI);
            if (gui != null)
            {
                if (gui.CurrentTag == GuildMainGUI.GuildGUITag.Benefit)
                {
                    return;
                }
                gui.SelectTag(GuildMainGUI.GuildGUITag.Benefit);
            }
            else
            {
                Control.guiManager.OpenGUI(new GuildMainGUI(GuildMainGUI.GuildGUITag.Benefit, true));
            }
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "请手动打开公会宝库界面,进行查看!"));
            return;
        }
        if (player_guild.level < benefit.guild_level_req)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, string.Format("公会等级不足{0}级,尚未开放!", benefit.guild_level_req)));
            return;
        }
        Control.guiManager.OpenGUI(new GuildTreasuryGUI());
    }

    /// <summary>
    /// Opens the main guild GUI on the facility tab. If the GUI is already open, it switches tabs
    /// in place, and does nothing when that tab is already selected.
    /// </summary>
    public static void OpenGuildFacilityGUI()
    {
        if (player_guild == null)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "您还没加入公会!"));
            return;
        }

        GuildMainGUI gui = (GuildMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_GuildMainGUI);
        if (gui != null)
        {
            if (gui.CurrentTag == GuildMainGUI.GuildGUITag.Facility)
            {
                return;
            }
            gui.SelectTag(GuildMainGUI.GuildGUITag.Facility);
        }
        else
        {
            Control.guiManager.OpenGUI(new GuildMainGUI(GuildMainGUI.GuildGUITag.Facility, true));
        }
    }

    /// <summary>
    /// Same routing as OpenGuildFacilityGUI, for the activity tab.
    /// </summary>
    public static void OpenGuildActivityGUI()
    {
        if (player_guild == null)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "您还没加入公会!"));
            return;
        }

        GuildMainGUI gui = (GuildMainGUI)Control.guiManager.FindGUI(GUIDef.GUI_GuildMainGUI);
        if (gui != null)
        {
            if (gui.CurrentTag == GuildMainGUI.GuildGUITag.Activity)
            {
                return;
            }
            gui.SelectTag(GuildMainGUI.GuildGUITag.Activity);
        }
        else
        {
            Control.guiManager.OpenGUI(new GuildMainGUI(GuildMainGUI.GuildGUITag.Activity, true));
        }
    }

    /// <summary>
    /// Requests guild configuration, or parses the reply. The request is skipped when data is
    /// already cached. The reply fills a fresh GuildBaseData: scalar requirements, the duty table
    /// with parsed authorities, betting odds and the bet levels. Reads must stay in the server's
    /// write order, because one mismatched type shifts every later field.
    /// </summary>
    public static void GetGuildBaseData(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            if (guild_base_data != null)
            {
                return;
            }
            msg = new Message(MessageCode.GetGuildBaseDataReq);
            msg.Send();
        }
        else
        {
            // Codes not listed here, success included, fall through to parsing.
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取公会数据失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取公会数据失败,服务器错误(错误码:-2)", Color.red));
                    return;
            }

            // A new object is built on every reply, so earlier references to guild_base_data keep
            // the old data.
            guild_base_data = new GuildBaseData();
            guild_base_data.create_guild_lv_req = msg.GetShort();
            guild_base_data.create_guild_value_type_req = msg.GetByte();
            guild_base_data.create_guild_value_count_req = msg.GetInt();
            guild_base_data.create_need_responders_num = msg.GetByte();
            guild_base_data.change_camp_need_responders_scale = msg.GetFloat();
            guild_base_data.join_guild_lv_req = msg.GetShort();
            guild_base_data.impeach_days_req = msg.GetByte();
            guild_base_data.impeach_value_type_req = (EnumManager.EnumEconomicValue)msg.GetByte();
            guild_base_data.impeach_value_count_req = msg.GetInt();
            guild_base_data.desc = msg.GetString();

            // Count of duty entries that follow, each made of a type byte, name, authority string
            // and level byte.
            short duty_info_num = msg.GetShort();
            for (int i = 0; i < duty_info_num; i++)
            {
                GuildDuty duty = new GuildDuty();
                duty.type = (GuildDutyType)msg.GetByte();
                duty.name = msg.GetString();
                duty.authority = msg.GetString();
                // The authority string is a '|'-separated list of numbers. Each piece that parses
                // as an int becomes a GuildAuthority, and pieces that do not parse are skipped.
                // For example, "1|3|x" yields authorities 1 and 3.
                string[] auth_strs = duty.authority.Split('|');
                for (int j = 0; j < auth_strs.Length; j++)
                {
                    int auth_result = -1;
                    if (int.TryParse(auth_strs[j], out auth_result))
                    {
                        duty.authorities.Add((GuildAuthority)auth_result);
                    }
                }
                duty.level = msg.GetByte();
                // Dictionary.Add throws on a duplicate duty type, so each type may appear only
                // once in the reply.
                guild_base_data.duty_infos.Add(duty.type, duty);
            }
            guild_base_data.bet_value_type = (EnumManager.EnumEconomicValue)msg.GetByte();
            guild_base_data.bet_win_odds = msg.GetFloat();
            guild_base_data.bet_lose_odds = msg.GetFloat();
            guild_base_data.bet_levels.Clear();
            // The counter variable is reused for the number of bet levels, each a role-level
            // requirement and a bet amount.
            duty_info_num = msg.GetShort();
            for (int i = 0; i < duty_info_num; i++)
            {
                GuildBetLevel bet_level = new GuildBetLevel();
                bet_level.role_level_req = msg.GetShort();
                bet_level.bet_value_count = msg.GetInt();
                guild_base_data.bet_levels.Add(bet_level);
            }
        }
    }

    /// <summary>
    /// Requests the player's guild record, or parses it. Besides success, the reply can report no
    /// guild at all or a guild still being created. On success it rebuilds player_guild, looks up
    /// the player's duty in the duty table, updates the local player's name plate, and on the first
    /// success also requests benefits, activities and members when these are not cached.
    /// </summary>
    public static void InitGuildInfo(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            // Unlike GetGuildBaseData there is no cache check, so every call sends a request.
            // Joining, creating and resyncing all use this to refresh.
            msg = new Message(MessageCode.InitGuildInfoReq);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取公会信息失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取公会信息失败,服务器错误(错误码:-2)", Color.red));
                    return;
                // Not in a guild: it returns without touching player_guild or responsed_guild.
                case MessageCode.INITGUILDINFO_NONE_GUILD:
                    return;
                // Not in a guild but waiting on a creation event. That event is stored and any
                // earlier guild record is dropped.
                case MessageCode.INITGUILDINFO_NONE_ADD_GUILD:
                    responsed_guild = new GuildCreateEvent();
                    responsed_guild.id = msg.GetLong();
                    responsed_guild.name = msg.GetString();
                    responsed_guild.camp = msg.GetByte();
                    responsed_guild.creator_id = msg.GetInt();
                    responsed_guild.creator_name = msg.GetString();
                    player_guild = null;
                    return;
            }

            // A fresh record each time, so fields patched locally by other handlers are reset to
            // the server's values.
            player_guild = new GuildInfo();
            player_guild.id = msg.GetLong();
            player_guild.name = msg.GetString();
            player_guild.camp = msg.GetByte();
            player_guild.leader_id = msg.GetInt();
            player_guild.leader_name = msg.GetString();
            player_guild.level = msg.GetShort();
            player_guild.store_npc_id = msg.GetInt();
            player_guild.totle_members_num = msg.GetShort();
            player_guild.current_members_num = msg.GetShort();
            player_guild.current_exp = msg.GetInt();
            player_guild.upgrade_need_exp = msg.GetInt();
            player_guild.gold_coin_num = msg.GetInt();
            player_guild.silver_coin_num = msg.GetInt();
            player_guild.force_value = msg.GetInt();
            player_guild.notice = msg.GetString();
            player_guild.rank = msg.GetShort();
            player_guild.need_active_value = msg.GetShort();
            player_guild.current_active_value = msg.GetShort();
            player_guild.need_depression_days = msg.GetShort();
            player_guild.current_depression_days = msg.GetShort();
            player_guild.flag_id = msg.GetInt();
            player_guild.flag_name = msg.GetString();
            player_guild.flag_icon_file = msg.GetString();
            player_guild.total_land_num = msg.GetByte();
            player_guild.current_land_num = msg.GetByte();
            player_guild.plunder_num = msg.GetInt();
            player_guild.change_camp_cd = msg.GetInt();
            player_guild.change_camp_deadline = msg.GetInt();
            player_guild.change_camp_agree_num = msg.GetShort();
            // A byte of 1 means this player already agreed to the pending camp change.
            player_guild.is_agree_change_camp = msg.GetByte() == 1;
            // The duty byte comes before join days in the wire order, although the lookup below
            // happens after both are read.
            GuildDutyType player_duty_type = (GuildDutyType)msg.GetByte();
            player_guild.player_join_days = msg.GetInt();
            // Requires GetGuildBaseData to have been processed and its table to contain this duty
            // type. Otherwise the dictionary indexer throws.
            player_duty = guild_base_data.duty_infos[player_duty_type];
            // Whole seconds since start-up, truncated, recorded when the record arrived.
            player_guild.get_data_time = (int)Time.time;

            // Pushes guild name, duty name and flag icon onto the local player's name plate.
            ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(player_guild.name, player_duty.name, player_guild.flag_icon_file);

            // Runs only on the first successful reply since start-up or Reset, so later refreshes
            // do not repeat these requests.
            if (req_init_count == 0)
            {

                // The local chat warning needs more than three days of depression: 4 days shows
                // it, 3 does not.
                if (player_guild.current_depression_days > 3)
                {
                    ChatSystemManager.HandleLoaclMessage(string.Format("公会已经连续萧条{0}天,快召回昔日的伙伴们,一起重整旗鼓吧!", player_guild.current_depression_days));
                }

                // Each follow-up is skipped when its data is already present. An empty list counts
                // as not loaded.
                if (guild_benefits.Count == 0)
                {
                    GetGuildBenefitData(true);
                }
                if (guild_activities.Count == 0)
                {
                    GetGuildActivitiesData(true);
                }
                if (!guilds_member_cache.ContainsKey(player_guild.id))
                {
                    GetGuildMembers(true, player_guild.id);
                }
            }

            req_init_count++;
        }
    }

    /// <summary>
    /// Requests a guild's member list by id, or parses it. The reply carries its own guild id,
    /// which becomes the cache key and overrides the parameter. Members are rebuilt into the cached
    /// list for that id and sorted with ComparisonMember.
    /// </summary>
    public static void GetGuildMembers(bool isReq, long guild_id, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.GetGuildMembersReq);
            msg.PutLong(guild_id);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取公会成员列表失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取公会成员列表失败,服务器错误(错误码:-2)", Color.red));
                    return;
            }

            // The id from the reply is the key used below, so a list is stored under the guild the
            // server answered for.
            guild_id = msg.GetLong();
            // The guild name is read only to stay aligned with the wire format.
            string guild_name = msg.GetString();
            short member_num = msg.GetShort();

            List<GuildMember> guild_members = null;
            // Clearing and refilling the existing list keeps references held by open screens
            // valid.
            if (guilds_member_cache.ContainsKey(guild_id))
            {
                guild_members = guilds_member_cache[guild_id];
                guild_members.Clear();
            }
            else
            {
                guild_members = new List<GuildMember>();
                guilds_member_cache.Add(guild_id, guild_members);
            }
            for (int i = 0; i < member_num; i++)
            {
                GuildMember member = new GuildMember();
                member.id = msg.GetInt();
                member.name = msg.GetString();
                member.profession = msg.GetByte();
                member.vip_lv = msg.GetByte();
                member.level = msg.GetShort();
                member.duty_type = (GuildDutyType)msg.GetByte();
                // Each member's duty must exist in the duty table loaded by GetGuildBaseData, or
                // the indexer throws.
                member.duty = guild_base_data.duty_infos[member.duty_type];
                member.rank = msg.GetShort();
                member.force_value = msg.GetInt();
                member.contribution_value = msg.GetInt();
                // A byte of 1 means online.
                member.is_online = msg.GetByte() == 1;
                member.join_days = msg.GetInt();
                member.last_login_days = msg.GetInt();
                guild_members.Add(member);
            }
            guild_members.Sort(ComparisonMember);

        }
    }

    /// <summary>
    /// Sort order for member lists: online first, then duty type ascending, then more join days
    /// first, then higher force first. For bools, true compares greater than false, so comparing
    /// member2 to member1 puts online members ahead. For example, two online members with the same
    /// duty and join days 30 and 10 sort as 30, 10.
    /// </summary>
    public static int ComparisonMember(GuildMember member1, GuildMember member2)
    {
        int result = member2.is_online.CompareTo(member1.is_online);
        if (result == 0)
        {
            result = member1.duty_type.CompareTo(member2.duty_type);
        }
        if (result == 0)
        {
            result = member2.join_days.CompareTo(member1.join_days);
        }
        if (result == 0)
        {
            result = member2.force_value.CompareTo(member1.force_value);
        }
        return result;
    }

    /// <summary>
    /// Requests or parses guild rankings for both camps. The reply holds two lists in a fixed
    /// order; camp is not on the wire and is assigned here as 1 for the first list and 2 for the
    /// second. The dictionary is cleared first so the two Add calls do not throw on existing keys.
    /// </summary>
    public static void GetGuildsRanks(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.GetGuildsRanksReq);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取公会排行失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取公会排行失败,服务器错误(错误码:-2)", Color.red));
                    return;
            }

            guilds_ranks.Clear();
            List<GuildInfo> blue_ranks = new List<GuildInfo>();
            short rank_num = msg.GetShort();
            for (int i = 0; i < rank_num; i++)
            {
                GuildInfo guild = new GuildInfo();
                guild.camp = 1;
                guild.id = msg.GetLong();
                guild.name = msg.GetString();
                guild.level = msg.GetShort();
                guild.totle_members_num = msg.GetShort();
                guild.current_members_num = msg.GetShort();
                guild.force_value = msg.GetInt();
                // Marks a guild the player has already applied to. ApplyJoinGuild sets it locally
                // when a new application succeeds.
                guild.is_appled = msg.GetByte() == 1;
                blue_ranks.Add(guild);
            }
            guilds_ranks.Add(1, blue_ranks);

            List<GuildInfo> red_ranks = new List<GuildInfo>();
            rank_num = msg.GetShort();
            for (int i = 0; i < rank_num; i++)
            {
                GuildInfo guild = new GuildInfo();
                guild.camp = 2;
                guild.id = msg.GetLong();
                guild.name = msg.GetString();
                guild.level = msg.GetShort();
                guild.totle_members_num = msg.GetShort();
                guild.current_members_num = msg.GetShort();
                guild.force_value = msg.GetInt();
                guild.is_appled = msg.GetByte() == 1;
                red_ranks.Add(guild);
            }
            guilds_ranks.Add(2, red_ranks);
        }
    }

    /// <summary>
    /// Requests or parses the list of pending guild-creation events, replacing the whole list on
    /// each reply.
    /// </summary>
    public static void GetGuildCreateEvents(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.GetGuildCreateEventsReq);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取公会创建事件失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取公会创建事件失败,服务器错误(错误码:-2)", Color.red));
                    return;
            }

            guild_create_events.Clear();
            short event_num = msg.GetShort();
            for (int i = 0; i < event_num; i++)
            {
                GuildCreateEvent guild = new GuildCreateEvent();
                guild.id = msg.GetLong();
                guild.name = msg.GetString();
                guild.creator_id = msg.GetInt();
                guild.creator_name = msg.GetString();
                guild.need_responders_num = msg.GetShort();
                guild.current_responders_num = msg.GetShort();
                guild.create_deadline = msg.GetInt();
                // Records when the entry arrived, in whole seconds, alongside create_deadline.
                guild.get_data_time = (int)Time.time;
                guild_create_events.Add(guild);
            }

        }
    }

    /// <summary>
    /// Asks to create a guild with the given name, or handles the reply. The request is refused
    /// locally while the player's camp is 0. On success it opens the response GUI, records the
    /// pending creation from the reply id and name plus local player data, deducts the creation
    /// cost, and zeroes the player's guild contribution.
    /// </summary>
    public static void CreateGuild(bool isReq, string name, Message msg = null)
    {
        if (isReq)
        {
            if (PlayerManager.player.bCamp == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您必须先加入一个阵营，才能申请创建公会", Color.red));
                return;
            }
            msg = new Message(MessageCode.CreateGuildReq);
            msg.PutString(name);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    // Success opens two GUIs and then continues past the switch to read the new
                    // event's id and name.
                    Control.guiManager.OpenGUI(new GuildResponseGUI());
                    Control.guiManager.OpenGUI(new ShowInfoGUI("恭喜您,公会创建申请成功,赶快号召小伙伴响应您的申请吧!"));
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "申请创建公会失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "申请创建公会失败,服务器错误(错误码:-2)", Color.red));
                    return;
                // Creation-specific failure codes, defined on CreateGuildGUI.
                case CreateGuildGUI.CREATEGUILD_HASGUILD:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您已经加入公会，无法申请创建公会", Color.red));
                    return;
                case CreateGuildGUI.CREATEGUILD_LIMITMAX:
                    Control.guiManager.OpenGUI(new ShowInfoGUI("该阵营公会数量已经饱和!\n您可以考虑加入其他公会或者等待其他公会解散后再来争取名额!"));
                    return;
                case CreateGuildGUI.CREATEGUILD_BADNAME:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "公会名称不合法", Color.red));
                    return;
                case CreateGuildGUI.CREATEGUILD_NOVALUE:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的资金不足，无法创建公会", Color.red));
                    return;
                case CreateGuildGUI.CREATEGUILD_LOWLEVEL:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的等级不足，无法创建公会", Color.red));
                    return;
                case CreateGuildGUI.CREATEGUILD_DUPLICATENAME:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "该公会名称已存在", Color.red));
                    return;
            }

            responsed_guild = new GuildCreateEvent();
            responsed_guild.id = msg.GetLong();
            responsed_guild.name = msg.GetString();
            // Camp, creator id and creator name are not in the reply; they are taken from the
            // local player.
            responsed_guild.camp = PlayerManager.player.bCamp;
            responsed_guild.creator_id = (int)PlayerManager.player.id;
            responsed_guild.creator_name = PlayerManager.player.strName;
            player_guild = null;

            // Deducts the cost locally using the base data: a requirement of 1000 of the
            // configured value type is applied as -1000. guild_base_data must already be loaded.
            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)(guild_base_data.create_guild_value_type_req) , - guild_base_data.create_guild_value_count_req);
            //玩家创建公会成功，公会贡献归零
            PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.JunTuanGX, -PlayerManager.player.GetEconomicValue(EnumManager.EnumEconomicValue.JunTuanGX));
        }
    }

    /// <summary>
    /// Responds to someone's creation event, or handles the response broadcast. The broadcast also
    /// reaches the creator and other responders. The handler updates the pending event's responder
    /// count and writes a chat line that differs for the local responder and for others. When no
    /// pending event is known, it falls back to the event list and then to a full InitGuildInfo
    /// resync.
    /// </summary>
    public static void ResponseGuildCreateEvent(bool isReq, long guild_id, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.ResponseGuildCreateEventReq);
            msg.PutLong(guild_id);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "响应失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "响应失败,服务器错误(错误码:-2)", Color.red));
                    return;
                case ResponseGuildCreateEventGUI.RESPONSE_HASGUILD:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您已经加入公会，无法进行响应操作", Color.red));
                    return;
                // The reply carries the id of the event that no longer exists, so its entry is
                // removed from the cached list.
                case ResponseGuildCreateEventGUI.RESPONSE_NOFIND:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "响应失败,该公会已成功创建", Color.red));
                    guild_id = msg.GetLong();
                    guild_create_events.RemoveAll(item => item.id == guild_id);
                    return;
                case ResponseGuildCreateEventGUI.RESPONSE_CAMP:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您与该公会不属同一阵营，无法进行响应", Color.red));
                    return;
                case ResponseGuildCreateEventGUI.RESPONSE_HASMAX:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "响应失败,同意加入人数已满", Color.red));
                    return;
                case ResponseGuildCreateEventGUI.RESPONSE_LOWLEVEL:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的等级不足，无法进行响应", Color.red));
                    return;
            }

            guild_id = msg.GetLong();
            // A player who has just responded has no pending event yet, so the event is taken from
            // the cached creation list and kept as responsed_guild.
            if (responsed_guild == null)
            {
                responsed_guild = guild_create_events.Find(item => item.id == guild_id);
                if (responsed_guild == null)
                {
                    // The event is unknown locally, so the whole guild state is refreshed instead,
                    // and the rest of this reply is left unread.
                    InitGuildInfo(true);
                    return;
                }
            }
            // Here the count is a byte, while GetGuildCreateEvents reads the same field as a
            // short.
            responsed_guild.current_responders_num = msg.GetByte();

            int responder_id = msg.GetInt();
            string responder_name = msg.GetString();
            // The chat lines show count/needed, for example 3/5, and need
            // create_need_responders_num from the base data.
            if (guild_base_data != null)
            {
                if (responder_id != PlayerManager.player.id)
                {
                    ChatSystemManager.HandleLoaclMessage(string.Format("{0}响应了您的号召,当前响应创建公会的人数为{1}/{2}.", ChatMessage.PlayerString(responder_id, responder_name), responsed_guild.current_responders_num, guild_base_data.create_need_responders_num));
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "响应成功,若公会创建成功,您将自动成为此公会成员!"));
                    ChatSystemManager.HandleLoaclMessage(string.Format("您响应了{0}的号召,当前响应创建公会的人数为{1}/{2}.", ChatMessage.PlayerString(responsed_guild.creator_id, responsed_guild.creator_name), responsed_guild.current_responders_num, guild_base_data.create_need_responders_num));
                }
            }
        }
    }

    /// <summary>
    /// Push sent when a creation event ends. OK congratulates creator or responder, clears the
    /// pending event and refreshes guild info. NO clears guild state and zeroes the player's guild
    /// contribution. CLOSE is the dissolution case: it closes all GUIs if the main guild GUI is
    /// open and clears guild state. All fields are read before the switch, so the read order does
    /// not depend on the outcome.
    /// </summary>
    public static void HandleGuildCreateResult(Message msg)
    {
        short result = msg.GetShort();
        switch (result)
        {
            case MessageCode.stSuccess:
                break;
            case MessageCode.stReqFailure:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "创建公会失败(错误码:-1)", Color.red));
                return;
            case MessageCode.stExceptionFailure:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "创建公会失败,服务器错误(错误码:-2)", Color.red));
                return;
        }

        byte create_result = msg.GetByte();
        long guild_id = msg.GetLong();
        string guild_name = msg.GetString();
        int creator_id = msg.GetInt();
        string creator_name = msg.GetString();

        switch (create_result)
        {
            case MessageCode.HandleGuildCreateResult_OK:
                if (PlayerManager.player.id == creator_id)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(3, string.Format("恭喜您,您的公会[{0}]成功创建啦!开始您的领导之路吧!", guild_name)));
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("您响应的公会[{0}]创建成功!", guild_name)));
                }
                ChatSystemManager.HandleLoaclMessage(string.Format("公会{0}创建成功!赶快和小伙伴们一起开启新世界吧!", ChatMessage.GuildString(guild_id, guild_name)));
                responsed_guild = null;
                // The player now belongs to the new guild, so the full record is requested.
                InitGuildInfo(true);
                break;
            case MessageCode.HandleGuildCreateResult_NO:
                responsed_guild = null;
                player_guild = null;
                // The contribution is zeroed by adding the negative of its current value: 250
                // becomes 250 + (-250) = 0.
                PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.JunTuanGX, -PlayerManager.player.GetEconomicValue(EnumManager.EnumEconomicValue.JunTuanGX));
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("公会[{0}]创建失败!", guild_name), Color.red));
                ChatSystemManager.HandleLoaclMessage(string.Format("很遗憾的告诉您,由于响应人数不足,公会{0}创建失败!", ChatMessage.GuildString(guild_id, guild_name)));
                break;
            case MessageCode.HandleGuildCreateResult_CLOSE:
                // CloseAllGUI runs only when the main guild GUI is open, so unrelated screens stay
                // up otherwise.
                if (Control.guiManager.FindGUI(GUITag.tagGuildMainGUI) != null)
                {
                    Control.guiManager.CloseAllGUI();
                }
                player_guild = null;
                responsed_guild = null;
                Control.guiManager.OpenGUI(new ShowInfoGUI("公会连续萧条，已经自动解散.\n不过不用担心,您的可用公会贡献没有任何损失"));
                ChatSystemManager.HandleLoaclMessage("公会连续萧条，已经自动解散.不过不用担心,您的可用公会贡献没有任何损失");
                break;
        }
    }

    /// <summary>
    /// Push with the outcome of a camp-change vote for the player's guild. A leading byte of 0 is
    /// read as agreement. In that case the guild's camp and the local player's camp both take the
    /// camp byte from the reply. Pushes for any other guild, or arriving while not in a guild, only
    /// log a warning. Both outcomes end the vote by setting change_camp_deadline to -1.
    /// </summary>
    public static void HandleGuildChangeCamp(Message msg)
    {
        short result = msg.GetShort();
        switch (result)
        {
            case MessageCode.stSuccess:
                break;
            case MessageCode.stReqFailure:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "公会阵营转移失败(错误码:-1)", Color.red));
                return;
            case MessageCode.stExceptionFailure:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "公会阵营转移失败,服务器错误(错误码:-2)", Color.red));
                return;
        }

        bool is_agree = msg.GetByte() == 0;
        long guild_id = msg.GetLong();
        string guild_name = msg.GetString();
        byte old_camp = msg.GetByte();
        if (player_guild == null || player_guild.id != guild_id)
        {
            Debuger.LogWarning("服务端推送了一条不合理的通知: HandleGuildChangeCamp()");
            return;
        }

        if (is_agree)
        {
            player_guild.camp = old_camp;

            //当玩家所在公会阵营变化时，玩家的阵营也要跟着变化
            PlayerManager.player.bCamp = old_camp;
            // strEnumCamp is indexed directly by the camp byte, so the byte must be a valid index.
            Control.guiManager.OpenGUI(new ShowInfoGUI(string.Format("您所在的公会已成功转换至\n\n[{0}]!", EnumManager.strEnumCamp[old_camp])));
            ChatSystemManager.HandleLoaclMessage(string.Format("您所在的公会已成功转换至\n\n[{0}]!", EnumManager.strEnumCamp[old_camp]));
        }
        else
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("因支持人数未满足需求,公会未能转移阵营!", guild_name)));
            ChatSystemManager.HandleLoaclMessage(string.Format("因支持人数未满足需求,公会未能转移阵营!", ChatMessage.GuildString(guild_id, guild_name)));
        }

        player_guild.change_camp_deadline = -1;
    }

    /// <summary>
    /// Leaves or disbands the guild, or handles the broadcast. When someone else left, it writes a
    /// chat line and, if the member list is cached, removes that member and lowers the member
    /// count. When the local player left, it closes guild screens and tells a leader the guild was
    /// disbanded. A plain member is told they left and has their contribution zeroed. Then guild
    /// state and the name plate are cleared.
    /// </summary>
    public static void QuitGuild(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.QuitGuildReq);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "离开公会失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "离开公会失败,服务器错误(错误码:-2)", Color.red));
                    return;
                case QuitGuildGUI.QUIT_NOEMPTY:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "解散公会前须先清空成员", Color.red));
                    return;
            }

            int player_id = msg.GetInt();
            string player_name = msg.GetString();
            if (player_id != PlayerManager.player.id)
            {
                ChatSystemManager.HandleLoaclMessage(string.Format("{0}退出了公会!", ChatMessage.PlayerString(player_id, player_name)));
                // The count is lowered only together with the cached list, so without a cached
                // list the count stays as the server last sent it.
                if (player_guild != null && guilds_member_cache.ContainsKey(player_guild.id))
                {
                    guilds_member_cache[player_guild.id].RemoveAll(item => item.id == player_id);
                    player_guild.current_members_num--;
                }
            }
            else
            {
                if (Control.guiManager.FindGUI(GUITag.tagGuildMainGUI) != null)
                {
                    Control.guiManager.CloseAllGUI();
                }
                // IsLeader depends on player_guild, so it is read here before player_guild is set
                // to null below.
                if (IsLeader)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的公会已解散"));
                    ChatSystemManager.HandleLoaclMessage("您的公会已解散!");
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您已退出公会"));
                    ChatSystemManager.HandleLoaclMessage("您退出了公会!");
                    PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.JunTuanGX, -PlayerManager.player.GetEconomicValue(EnumManager.EnumEconomicValue.JunTuanGX));

                }
                player_guild = null;
                responsed_guild = null;

                // Empty strings remove guild name, duty and flag icon from the local player's name
                // plate.
                ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(string.Empty, string.Empty, string.Empty);
            }
        }
    }

    /// <summary>
    /// Applies to join a guild, or handles the broadcast of an application. The broadcast reaches
    /// the applicant, who gets a confirmation, and others, who get a chat line. In both cases every
    /// cached rank entry with that guild id, in either camp, is marked as applied.
    /// </summary>
    public static void ApplyJoinGuild(bool isReq, long guild_id, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.ApplyJoinGuildReq);
            msg.PutLong(guild_id);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "申请加入公会失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "申请加入公会失败,服务器错误(错误码:-2)", Color.red));
                    return;
                case AddMemberGUI.APPLY_NOSPACE:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "该公会成员已满，无法申请加入", Color.red));
                    return;
                case AddMemberGUI.APPLY_NOTVOID:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您已经在公会中，无法申请加入其他公会", Color.red));
                    return;
                case AddMemberGUI.APPLY_NOTEXIST:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "该公会已不存在，无法申请加入", Color.red));
                    return;
                case AddMemberGUI.APPLY_NOTESPACE:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "该公会申请列表已满，无法申请加入", Color.red));
                    return;
                case AddMemberGUI.APPLY_LOWLV:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的等级不足，无法申请加入", Color.red));
                    return;
                case AddMemberGUI.APPLY_NOCAMP://阵营不符
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您与该公会不属于同一阵营，无法申请加入", Color.red));
                    return;
                case AddMemberGUI.APPLY_HASAPPLY:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "你已经提交了入会请求，请耐心等待", Color.red));
                    return;
                case AddMemberGUI.APPLY_CREATING:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您正在响应一个公会的创建，无法申请加入其他公会", Color.red));
                    return;
            }

            guild_id = msg.GetLong();
            int applyer_id = msg.GetInt();
            string applyer_name = msg.GetString();

            // The same guild id is searched in both camp lists. Ranks not fetched yet leave
            // nothing to mark.
            foreach (List<GuildInfo> ranks in guilds_ranks.Values)
            {
                GuildInfo guild = ranks.Find(item => item.id == guild_id);
                if (guild != null)
                {
                    guild.is_appled = true;
                }
            }

            if (applyer_id == PlayerManager.player.id)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "加入申请已提交,请等待公会管理人员审批结果"));
            }
            else
            {
                ChatSystemManager.HandleLoaclMessage(string.Format("{0}申请加入工会", ChatMessage.PlayerString(applyer_id, applyer_name)));
            }
        }
    }

    /// <summary>
    /// Requests or parses the pending applications, which need the right to view them. Applicant
    /// records reuse GuildMember but carry their own field order (force before rank, plus
    /// apply_time) and no duty.
    /// </summary>
    public static void GetGuildApplys(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.GetGuildApplysReq);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取申请列表失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取申请列表失败,服务器错误(错误码:-2)", Color.red));
                    return;
                case GuildMemberManageGUI.GETGUILDAPPLYS_NORIGHT:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取申请列表失败,您没有权限", Color.red));
                    return;
            }

            guild_applys.Clear();
            short apply_num = msg.GetShort();
            for (int i = 0; i < apply_num; i++)
            {
                GuildMember member = new GuildMember();
                member.id = msg.GetInt();
                member.name = msg.GetString();
                member.profession = msg.GetByte();
                member.vip_lv = msg.GetByte();
                member.level = msg.GetShort();
                member.force_value = msg.GetInt();
                member.rank = msg.GetShort();
                member.apply_time = msg.GetString();
                guild_applys.Add(member);
            }
        }
    }

    /// <summary>
    /// Invites a player by id, or handles the invitation as delivered. On success the reply carries
    /// inviter and guild, and the player receiving it is shown a question whose
    /// InviteJoinGuildAskEvent answers through AnswerInviteJoinGuildEvent.
    /// </summary>
    public static void InvitePlayerJoinGuild(bool isReq, int player_id, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.InvitePlayerJoinGuildReq);
            msg.PutInt(player_id);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "邀请玩家入会失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "邀请玩家入会失败,服务器错误(错误码:-2)", Color.red));
                    return;
                case GuildMemberManageGUI.INVITE_NORIGHT:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您没有权限，无法邀请玩家入会", Color.red));
                    return;
                case GuildMemberManageGUI.INVITE_NOROOM:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "公会人数已满，无法邀请入会", Color.red));
                    return;
                case GuildMemberManageGUI.INVITE_NOFREE:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "对方已加入其他公会，无法邀请入会", Color.red));
                    return;
                case GuildMemberManageGUI.INVITE_NOONLINE:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "对方不在线，无法邀请入会", Color.red));
                    return;
                case GuildMemberManageGUI.INVITE_NOLEVEL:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "该玩家角色等级不足，无法邀请入会", Color.red));
                    return;
                case GuildMemberManageGUI.INVITE_NOCAMP:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "该玩家阵营不符，无法邀请入会", Color.red));
                    return;
            }

            int inviter_id = msg.GetInt();
            string inviter_name = msg.GetString();
            long guild_id = msg.GetLong();
            string guild_name = msg.GetString();

            Control.guiManager.OpenGUI(new QuestionGUI(string.Format("[{0}]邀请您加入公会[{1}],是否同意?", inviter_name, guild_name), new InviteJoinGuildAskEvent(guild_id, guild_name, inviter_id, inviter_name), true, 20f));

        }
    }

    /// <summary>
    /// Sends an answer to an invitation, or handles the answer broadcast. An agreement by the local
    /// player triggers a full InitGuildInfo. An agreement by someone else adds a chat line and
    /// raises the cached member count, without touching the member list. A refusal is reported in
    /// chat only to players other than the one who answered.
    /// </summary>
    public static void AnswerInviteJoinGuildEvent(bool isReq, long guild_id, int invite_id, byte answer, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.AnswerInviteJoinGuildEventReq);
            msg.PutLong(guild_id);
            msg.PutInt(invite_id);
            msg.PutByte(answer);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "答复邀请失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "答复邀请失败,服务器错误(错误码:-2)", Color.red));
                    return;
                case InviteJoinGuildGUI.TOANWSER_NOROOM:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "公会人数已满，无法加入该公会", Color.red));
                    return;
                case InviteJoinGuildGUI.TOANWSER_HAVEGUILD:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您已经在公会，答复邀请失败", Color.red));
                    return;
                case InviteJoinGuildGUI.TOANWSER_CAMP:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的阵营不符，无法加入该公会", Color.red));
                    return;
                case InviteJoinGuildGUI.TOANWSER_LOWLEVEL:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的等级不足，无法加入该公会", Color.red));
                    return;
            }

            // The answer, ids and guild are all re-read from the reply, overwriting the
            // parameters.
            answer = msg.GetByte();
            invite_id = msg.GetInt();
            string invite_name = msg.GetString();
            int answer_id = msg.GetInt();
            string answer_name = msg.GetString();
            guild_id = msg.GetLong();
            string guild_name = msg.GetString();

            if (answer == MessageCode.INVITE_AGREE)
            {
                if (answer_id == PlayerManager.player.id)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(3, string.Format("您已成功加入[{0}]公会,快去和小伙伴们打声招呼吧!", guild_name)));
                    InitGuildInfo(true);
                }
                else
                {
                    ChatSystemManager.HandleLoaclMessage(string.Format("{0}加入了公会!", ChatMessage.PlayerString(answer_id, answer_name)));
                    if (player_guild != null)
                    {
                        player_guild.current_members_num++;
                    }
                }
            }
            else
            {
                if (answer_id != PlayerManager.player.id)
                {
                    ChatSystemManager.HandleLoaclMessage(string.Format("{0}拒绝了您的邀请", ChatMessage.PlayerString(answer_id, answer_name)));
                }
            }


        }
    }

    /// <summary>
    /// One request type covers every management action: an op byte, a free-form args string and a
    /// target player id. The reply echoes these and adds the operator, and is broadcast so each
    /// client branches on whether it is the operator, the target or a bystander. It keeps
    /// player_guild, the cached member list, guild_applys and the player's duty in step with the
    /// change.
    /// </summary>
    public static void ManageGuild(bool isReq, GuildManageType op_type, string args, int player_id, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.ManageGuildReq);
            msg.PutByte((byte)op_type);
            msg.PutString(args);
            msg.PutInt(player_id);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "操作失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "操作失败,服务器错误(错误码:-2)", Color.red));
                    return;
                case MessageCode.MANAGEGUILD_NORIGHT:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "操作失败,您的权限不足", Color.red));
                    return;
                case MessageCode.MANAGEGUILD_NOMEMBER:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "操作失败,审批目标不存在", Color.red));
                    return;
                case MessageCode.MANAGEGUILD_FULLMEMBER:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "操作失败,公会成员已满", Color.red));
                    return;
                case MessageCode.MANAGEGUILD_FULLDUTY:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "操作失败,此职位人数已达上限", Color.red));
                    return;
                case MessageCode.MANAGEGUILD_NOEXIST:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "操作失败,没有找到此成员", Color.red));
                    return;
                case MessageCode.MANAGEGUILD_HASGUILD:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "操作失败,角色已存在公会中", Color.red));
                    return;
                case MessageCode.MANAGECUILD_NOHUIZHANG:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "操作失败,无法将会长转换给非副会长成员", Color.red));
                    return;
                case MessageCode.MANAGECUILD_KICK_INFIGHT:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "操作失败,战斗状态不能开除", Color.red));
                    return;
                case MessageCode.MANAGEGUILD_CHANGECAMP_NOCAMP:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "操作失败,角色阵营不满足", Color.red));
                    return;
                case MessageCode.MANAGEGUILD_CHANGECAMP_CD:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "操作失败,转移阵营时间间隔太短", Color.red));
                    return;
                case MessageCode.MANAGEGUILD_CHANGECAMP_HASAPPLY:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "操作失败,已申请转移阵营", Color.red));
                    return;
                case MessageCode.MANAGEGUILD_CHANGECAMP_NOAPPLY:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "操作失败,公会没有申请转移阵营", Color.red));
                    return;
                case MessageCode.MANAGEGUILD_CHANGECAMP_LOCKED:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(3, "操作失败,阵营领袖选举期间无法发起阵营转移", Color.red));
                    return;
                case MessageCode.MANAGEGUILD_CHANGECAMP_NOTLOW:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "操作失败,无法从低活跃度阵营转移到高活跃度阵营", Color.red));
                    return;
                case MessageCode.MANAGEGUILD_CHANGECAMP_MAX:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(3, "操作失败,该阵营公会数量已满", Color.red));
                    return;
            }


            // From here on, op_type, args and player_id hold the reply's values, not the caller's.
            op_type = (GuildManageType)msg.GetByte();
            args = msg.GetString();
            int operator_id = msg.GetInt();
            string operator_name = msg.GetString();
            player_id = msg.GetInt();
            string player_name = msg.GetString();
            // Only the operator gets the generic success tip. Per-action messages follow.
            if (operator_id == PlayerManager.player.id)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "操作成功"));
            }

            switch (op_type)
            {
                // Firing: the operator and bystanders get chat lines. The fired player loses the
                // guild state and name plate, and their main guild screens close.
                case GuildManageType.FireMember:
                    if (operator_id == PlayerManager.player.id)
                    {
                        ChatSystemManager.HandleLoaclMessage(string.Format("{0}被您请出公会", ChatMessage.PlayerString(player_id, player_name)));
                        if (player_guild != null)
                        {
                            // The operator's count is lowered here only when the member list isn't
                            // cached; otherwise the cache update below lowers it.
                            if (!guilds_member_cache.ContainsKey(player_guild.id))
                            {
                                player_guild.current_members_num -= 1;
                            }
                        }
                    }
                    else if (player_id == PlayerManager.player.id)
                    {
                        if (Control.guiManager.FindGUI(GUITag.tagGuildMainGUI) != null)
                        {
                            Control.guiManager.CloseAllGUI();
                        }
                        Control.guiManager.OpenGUI(new ShowInfoGUI(string.Format("您被<color=green>[{0}]</color>请出公会.\n不用担心,您的可用公会贡献没有任何损失", operator_name)));
                        ChatSystemManager.HandleLoaclMessage(string.Format("非常遗憾,您被{0}请出公会.不用担心,您的可用公会贡献没有任何损失,现在,申请加入新的公会继续冒险吧!", ChatMessage.PlayerString(operator_id, operator_name)));
                        player_guild = null;

                        ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(string.Empty, string.Empty, string.Empty);
                    }
                    else
                    {
                        ChatSystemManager.HandleLoaclMessage(string.Format("{0}被{1}请出公会", ChatMessage.PlayerString(player_id, player_name), ChatMessage.PlayerString(operator_id, operator_name)));
                    }
                    // For a fired local player, player_guild has just been set to null, so this
                    // block only runs for the operator and bystanders.
                    if (player_guild != null && guilds_member_cache.ContainsKey(player_guild.id))
                    {
                        guilds_member_cache[player_guild.id].RemoveAll(item => item.id == player_id);
                        player_guild.current_members_num -= 1;
                    }
                    break;
                // Agreeing an application: the accepted player re-initialises. Others move the
                // applicant from guild_applys into the cached member list with duty XinChengYuan,
                // but only if they fetched the applications and have the member list cached.
                case GuildManageType.AgreeApply:
                    if (player_id == PlayerManager.player.id)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("{0}同意了您加入公会的请求!", operator_name)));
                        ChatSystemManager.HandleLoaclMessage(string.Format("{0}同意了您加入公会的请求!", ChatMessage.PlayerString(operator_id, operator_name)));
                        InitGuildInfo(true);
                    }
                    else
                    {
                        ChatSystemManager.HandleLoaclMessage(string.Format("{0}加入了公会!", ChatMessage.PlayerString(player_id, player_name)));
                        GuildMember member = guild_applys.Find(item => item.id == player_id);
                        if (player_guild != null && member != null && guilds_member_cache.ContainsKey(player_guild.id))
                        {
                            guild_applys.Remove(member);
                            member.duty_type = GuildDutyType.XinChengYuan;
                            member.duty = guild_base_data.duty_infos[member.duty_type];
                            guilds_member_cache[player_guild.id].Add(member);
                            player_guild.current_members_num += 1;
                        }
                    }
                    break;
                // Refusing removes the applicant from the local list when present. A missing entry
                // is ignored.
                case GuildManageType.RefuseApply:
                    GuildMember apply_member = guild_applys.Find(item => item.id == player_id);
                    if (apply_member != null)
                    {
                        guild_applys.Remove(apply_member);
                    }
                    break;
                // Ignore-all empties the local application list.
                case GuildManageType.IgnoreApplys:
                    guild_applys.Clear();
                    break;
                // The new duty arrives as text in args. If byte.TryParse fails, temp_duty stays 0,
                // so duty type 0 is used. For example, args "3" gives duty type 3.
                case GuildManageType.AdjustDuty:
                    byte temp_duty = 0;
                    byte.TryParse(args, out temp_duty);
                    GuildDutyType new_duty_type = (GuildDutyType)temp_duty;
                    // Transferring HuiZhang is a leadership handover: the target takes HuiZhang
                    // and the operator falls back to ChengYuan, both in the local duty and in the
                    // cached member list.
                    if (new_duty_type == GuildDutyType.HuiZhang)
                    {
                        if (player_id == PlayerManager.player.id)
                        {
                            ChatSystemManager.HandleLoaclMessage(string.Format("您的公会职位被{0}调整为{1}", ChatMessage.PlayerString(operator_id, operator_name), ChatMessage.ColorString(0x7F7FFFFF, GuildBaseData.duty_infos[new_duty_type].name)));
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("您的公会职位被[{0}]调整为[{1}]", operator_name, GuildBaseData.duty_infos[new_duty_type].name)));
                            player_duty = GuildBaseData.duty_infos[new_duty_type];
                            ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(player_guild.name, player_duty.name, player_guild.flag_icon_file);
                        }
                        else if (operator_id == PlayerManager.player.id)
                        {
                            ChatSystemManager.HandleLoaclMessage(string.Format("{0}职位已转移给{1}", ChatMessage.ColorString(0x7F7FFFFF, GuildBaseData.duty_infos[new_duty_type].name), ChatMessage.PlayerString(player_id, player_name)));
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("转移成功,您现在是[{0}]了", GuildBaseData.duty_infos[GuildDutyType.ChengYuan].name)));
                            player_duty = GuildBaseData.duty_infos[GuildDutyType.ChengYuan];
                            ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(player_guild.name, player_duty.name, player_guild.flag_icon_file);
                        }
                        else
                        {
                            ChatSystemManager.HandleLoaclMessage(string.Format("{0}将{1}职位转移给{2}了", ChatMessage.PlayerString(operator_id, operator_name), ChatMessage.ColorString(0x7F7FFFFF, GuildBaseData.duty_infos[new_duty_type].name), ChatMessage.PlayerString(player_id, player_name)));
                        }

                        // Uses the type's own bool conversion as a presence check before updating
                        // the cached leader.
                        if (player_guild)
                        {
                            player_guild.leader_id = player_id;
                            player_guild.leader_name = player_name;
                        }

                        // The operator's cached entry is demoted here. The target's entry is
                        // updated in the shared block after this if/else.
                        if (guilds_member_cache.ContainsKey(player_guild.id))
                        {
                            GuildMember operate_member = guilds_member_cache[player_guild.id].Find(item => item.id == operator_id);
                            if (operate_member != null)
                            {
                                operate_member.duty_type = GuildDutyType.ChengYuan;
                                operate_member.duty = guild_base_data.duty_infos[GuildDutyType.ChengYuan];
                            }
                        }
                    }
                    else
                    {
                        if (player_id == PlayerManager.player.id)
                        {
                            ChatSystemManager.HandleLoaclMessage(string.Format("您的公会职位被{0}调整为{1}", ChatMessage.PlayerString(operator_id, operator_name), ChatMessage.ColorString(0x7F7FFFFF, GuildBaseData.duty_infos[new_duty_type].name)));
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("您的公会职位被[{0}]调整为[{1}]", operator_name, GuildBaseData.duty_infos[new_duty_type].name)));
                            player_duty = GuildBaseData.duty_infos[new_duty_type];
                            ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(player_guild.name, player_duty.name, player_guild.flag_icon_file);
                        }
                        else if (operator_id == PlayerManager.player.id)
                        {
                            ChatSystemManager.HandleLoaclMessage(string.Format("{0}的公会职位被您调整为{1}", ChatMessage.PlayerString(player_id, player_name), ChatMessage.ColorString(0x7F7FFFFF, GuildBaseData.duty_infos[new_duty_type].name)));
                        }
                        else
                        {
                            ChatSystemManager.HandleLoaclMessage(string.Format("{0}的公会职位被{1}调整为{2}", ChatMessage.PlayerString(player_id, player_name), ChatMessage.PlayerString(operator_id, operator_name), ChatMessage.ColorString(0x7F7FFFFF, GuildBaseData.duty_infos[new_duty_type].name)));
                        }
                    }

                    // Applies to every duty change, handover included, so the target's cached
                    // entry always takes the new duty when the list is cached.
                    if (player_guild != null && guilds_member_cache.ContainsKey(player_guild.id))
                    {
                        GuildMember member = guilds_member_cache[player_guild.id].Find(item => item.id == player_id);
                        if (member != null)
                        {
                            member.duty_type = new_duty_type;
                            member.duty = guild_base_data.duty_infos[new_duty_type];
                        }
                    }
                    break;
                // Changing the notice carries the new text in args. Other members also get a chat
                // hint.
                case GuildManageType.ChangeNotice:
                    if (operator_id != PlayerManager.player.id)
                    {
                        ChatSystemManager.HandleLoaclMessage("公会公告有更新!");
                    }
                    if (player_guild != null)
                    {
                        player_guild.notice = args;
                    }
                    break;
                // Starting a camp-change vote: the deadline is set to a fixed value from
                // MessageCode and get_data_time is restamped, as InitGuildInfo does. The agree
                // count restarts at 1, and only the initiator's own flag is marked as agreed.
                case GuildManageType.ChangeCamp:
                    player_guild.change_camp_deadline = MessageCode.UPDATE_CHANGECAMP_DEADLINE;
                    if (operator_id != PlayerManager.player.id)
                    {
                        ChatSystemManager.HandleLoaclMessage(string.Format("{0}发起了公会阵营转移投票,请在{1}内参与投票", ChatMessage.PlayerString(operator_id, operator_name), Utils.TimeFormateToSMHDSimple(player_guild.change_camp_deadline)));
                    }
                    else
                    {
                        player_guild.is_agree_change_camp = true;
                    }
                    player_guild.change_camp_agree_num = 1;
                    player_guild.get_data_time = (int)Time.time;
                    break;
                // Each agreement raises the cached count by one. The local flag is set only when
                // the local player agreed.
                case GuildManageType.ResponseChangeCamp:
                    if (operator_id == PlayerManager.player.id)
                    {
                        player_guild.is_agree_change_camp = true;
                    }
                    player_guild.change_camp_agree_num++;
                    ChatSystemManager.HandleLoaclMessage(string.Format("{0}同意了公会阵营转移", ChatMessage.PlayerString(operator_id, operator_name)));
                    break;
            }

        }
    }

    /// <summary>
    /// Requests or parses the list of war flags, with each flag's owner, grab cost and buff,
    /// replacing the cached list on each reply.
    /// </summary>
    public static void GetGuildFlags(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.GetGuildFlagsReq);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取战旗数据失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取战旗数据失败,服务器错误(错误码:-2)", Color.red));
                    return;
            }

            guild_flags.Clear();
            short flag_num = msg.GetShort();
            for (int i = 0; i < flag_num; i++)
            {
                GuildFlag flag = new GuildFlag();

                flag.id = msg.GetInt();
                flag.name = msg.GetString();
                flag.icon_file = msg.GetString();
                flag.owner_guild_id = msg.GetLong();
                flag.owner_guild_name = msg.GetString();
                flag.need_plunder_num = msg.GetInt();
                flag.need_cost_type = msg.GetByte();
                flag.need_cost_num = msg.GetInt();
                flag.buff_id = msg.GetInt();
                flag.buff_name = msg.GetString();
                flag.buff_icon_file = msg.GetString();
                flag.buff_desc = msg.GetString();

                guild_flags.Add(flag);
            }
        }
    }

    /// <summary>
    /// Grabs a flag, or handles the broadcast of a grab. The winning guild's members swap their
    /// flag fields to the new flag. The losing guild's members reset them to -1 and empty strings.
    /// Both update the name plate and chat. The flag list is refetched only while the flags GUI is
    /// open.
    /// </summary>
    public static void GrabGuildFlag(bool isReq, int flag_id, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.GrabGuildFlagReq);
            msg.PutInt(flag_id);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "夺取战旗失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "夺取战旗失败,服务器错误(错误码:-2)", Color.red));
                    return;
                case MessageCode.GRABGUILDFLAG_NORIGHT:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的权限不足，无法进行夺旗操作", Color.red));
                    return;
                case MessageCode.GRABGUILDFLAG_NOENOUGH_PLUNDER:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "掠夺次数不足，无法夺取该战旗", Color.red));
                    return;
                case MessageCode.GRABGUILDFLAG_NOMONEY:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "公会资金不足，无法夺取该战旗", Color.red));
                    return;
            }

            flag_id = msg.GetInt();
            string flag_name = msg.GetString();
            string icon_file = msg.GetString();
            long winner_id = msg.GetLong();
            string winner_name = msg.GetString();
            int operator_id = msg.GetInt();
            string operator_name = msg.GetString();
            long lost_id = msg.GetLong();
            string lost_name = msg.GetString();
            if (operator_id == PlayerManager.player.id)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "夺旗成功"));
            }
            if (player_guild)
            {
                if (winner_id == player_guild.id)
                {
                    // FreeIcon runs before the icon file name is overwritten, while the old name
                    // is still set.
                    player_guild.FreeIcon();
                    player_guild.flag_id = flag_id;
                    player_guild.flag_icon_file = icon_file;
                    player_guild.flag_name = flag_name;
                    ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(player_guild.name, player_duty.name, player_guild.flag_icon_file);
                    ChatSystemManager.HandleLoaclMessage(string.Format("贵公会的{0}成功夺取了战旗:{1}", ChatMessage.PlayerString(operator_id, operator_name), ChatMessage.ColorString(0xFFFF00FF, flag_name)));
                }
                // This is a separate if, not else-if, so a guild that is both winner and loser
                // ends with the lost state.
                if (lost_id == player_guild.id)
                {
                    player_guild.FreeIcon();
                    player_guild.flag_id = -1;
                    player_guild.flag_icon_file = string.Empty;
                    player_guild.flag_name = string.Empty;
                    ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(player_guild.name, player_duty.name, player_guild.flag_icon_file);
                    ChatSystemManager.HandleLoaclMessage(string.Format("来自{0}公会的{1}夺取了贵公会的战旗:{2}", ChatMessage.GuildString(winner_id, winner_name), ChatMessage.PlayerString(operator_id, operator_name), ChatMessage.ColorString(0xFFFF00FF, flag_name)));
                }
            }
            if (Control.guiManager.FindGUI(GUIDef.GUI_GuildFlagsGUI) != null)
            {
                GetGuildFlags(true);
            }
        }
    }

    /// <summary>
    /// Push after a guild level-up. The level arrives as a byte here, while InitGuildInfo reads it
    /// as a short. The store NPC id is replaced too, so OpenGuildStoreGUI opens the shop for the
    /// new level. It is ignored while the player has no guild.
    /// </summary>
    public static void HandleUpdateGuild(Message msg)
    {
        short result = msg.GetShort();
        switch (result)
        {
            case MessageCode.stSuccess:
                break;
            case MessageCode.stReqFailure:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "公会升级错误(错误码:-1)", Color.red));
                return;
            case MessageCode.stExceptionFailure:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "公会升级错误,服务器错误(错误码:-2)", Color.red));
                return;
        }

        if (player_guild == null)
        {
            return;
        }
        byte new_level = msg.GetByte();
        int new_npc_id = msg.GetInt();
        player_guild.level = new_level;
        player_guild.store_npc_id = new_npc_id;

        ChatSystemManager.HandleLoaclMessage(string.Format("您所在公会升至{0}级!", new_level));
    }

    /// <summary>
    /// Requests or parses benefit entries. The type is read as an int here. After rebuilding the
    /// list, the fight GUI red dot is recounted.
    /// </summary>
    public static void GetGuildBenefitData(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.GetGuildBenefitDataReq);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取公会福利数据失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取公会福利数据失败,服务器错误(错误码:-2)", Color.red));
                    return;
            }
            guild_benefits.Clear();
            short benefit_num = msg.GetShort();
            for (int i = 0; i < benefit_num; i++)
            {
                GuildBenefit benefit = new GuildBenefit();
                benefit.type = (GuildBenefitType)(msg.GetInt());
                benefit.name = msg.GetString();
                benefit.icon_file = msg.GetString();
                benefit.desc = msg.GetString();
                benefit.context = msg.GetString();
                benefit.guild_level_req = msg.GetShort();
                benefit.join_days_req = msg.GetShort();
                benefit.open_state = msg.GetByte();
                benefit.get_flag = msg.GetByte();
                benefit.gold_coin_num = msg.GetInt();
                benefit.silver_coin_num = msg.GetInt();
                guild_benefits.Add(benefit);
            }
            RefreshRedDotOnFightGUI();
        }
    }

    /// <summary>
    /// Counts the guild notifications for the fight GUI button: each benefit whose can_get is true
    /// and each activity whose need_tip is true adds one. For example, two claimable benefits and
    /// one activity needing a tip show 3.
    /// </summary>
    public static void RefreshRedDotOnFightGUI()
    {
        int tips_num = 0;
        for (int i = 0; i < guild_benefits.Count; i++)
        {
            if (guild_benefits[i].can_get)
            {
                tips_num++;
            }
        }
        for (int i = 0; i < guild_activities.Count; i++)
        {
            if (guild_activities[i].need_tip)
            {
                tips_num++;
            }
        }
        Control.fightGUI.SetNotifyNum(BtnFunc.gonghui, 8, tips_num);
    }

    /// <summary>
    /// Requests or parses treasury state: draws left, next draw cost, rare-item rate, stored items
    /// and the income and expense log. Log items use a shorter format than stored items, without
    /// icon_file. Replacing the logs sets is_dirty so GuildTreasuryLogHeight recomputes.
    /// </summary>
    public static void GetGuildTreasuryData(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.GetGuildTreasuryDataReq);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取公会宝库数据失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取公会宝库数据失败,服务器错误(错误码:-2)", Color.red));
                    return;
            }

            treasury_draw_lottery_times = msg.GetShort();
            draw_lottery_cost_contribution_value = msg.GetInt();
            rate_to_draw_rare_item = msg.GetFloat();
            guild_treasury_items.Clear();
            short num = msg.GetShort();
            for (int i = 0; i < num; i++)
            {
                GuildTreasuryItem item = new GuildTreasuryItem();
                item.id = msg.GetInt();
                item.name = msg.GetString();
                item.icon_file = msg.GetString();
                item.quality = msg.GetByte();
                item.num = msg.GetInt();
                item.rare_flag = msg.GetByte();
                guild_treasury_items.Add(item);
            }
            guild_treasury_logs.Clear();
            is_dirty = true;
            num = msg.GetShort();
            for (int i = 0; i < num; i++)
            {
                GuildTreasuryLog log = new GuildTreasuryLog();
                log.flag = (GuildTreasuryLogFlag)(msg.GetByte());
                log.income_type = (GuildTreasuryIncomeType)msg.GetByte();
                log.obj_id = msg.GetLong();
                log.obj_name = msg.GetString();
                short detail_num = msg.GetShort();
                for (int j = 0; j < detail_num; j++)
                {
                    GuildTreasuryItem item = new GuildTreasuryItem();
                    item.id = msg.GetInt();
                    item.name = msg.GetString();
                    item.quality = msg.GetByte();
                    item.num = msg.GetInt();
                    item.rare_flag = msg.GetByte();
                    log.treasury_items.Add(item);
                }
                guild_treasury_logs.Add(log);
            }
        }
    }

    /// <summary>
    /// Draws from the treasury, or handles the result. A failed join-day check looks up the
    /// Treasury benefit to show its requirement. On success it takes the contribution cost and the
    /// next cost from the reply, and lowers the draws left by one. Ids below ITEMS_ID are credited
    /// straight to the player's economic values. When no draws remain, the Treasury benefit is
    /// marked as claimed and the red dot is recounted.
    /// </summary>
    public static void DrawLottery(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.DrawLotteryReq);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "公会宝库抽奖失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "公会宝库抽奖失败,服务器错误(错误码:-2)", Color.red));
                    return;
                case MessageCode.DRAWLOTTERY_NOTIMES:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的抽取次数已用完，请明日再来！", Color.red));
                    return;
                case MessageCode.DRAWLOTTERY_NOTJOINDAYS:
                    // The Treasury benefit entry must be in the cached list here, because its
                    // join_days_req is read without a null check.
                    GuildBenefit benefit_temp = guild_benefits.Find(item_temp => { return item_temp.type == GuildBenefitType.Treasury; });
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("您加入公会不足{0}天，无法进行宝库抽奖", benefit_temp.join_days_req), Color.red));
                    return;
                case MessageCode.DRAWLOTTERY_NOITEMS:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "公会宝库已空，快去进行公会活动赢取宝物吧！", Color.red));
                    return;
                case MessageCode.DRAWLOTTERY_NOCONTRIBUTE:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的公会贡献不足，无法进行抽奖！", Color.red));
                    return;
                case MessageCode.DRAWLOTTERY_NOROOM:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的背包空间不足，无法进行抽奖！", Color.red));
                    return;
            }
            // No guild means the remaining fields are left unread and nothing local changes.
            if (player_guild == null)
            {
                return;
            }
            int cost_contribute = msg.GetInt();
            draw_lottery_cost_contribution_value = msg.GetInt();
            treasury_draw_lottery_times--;
            GuildTreasuryItem item = new GuildTreasuryItem();
            item.id = msg.GetInt();
            item.name = msg.GetString();
            item.quality = msg.GetByte();
            item.num = msg.GetInt();
            item.rare_flag = msg.GetByte();
            // Only ids below ITEMS_ID are credited here, as economic value types, with a special
            // pop-up. Other item ids change nothing in this handler.
            if (item.id < MessageCode.ITEMS_ID)
            {
                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)(item.id), item.num);
                Control.guiManager.OpenGUI(new GetPropMoneySpecialGUI(item.id, item.num));
            }
            PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.JunTuanGX, -cost_contribute);

            // With 1 draw left, a success takes it to 0, which sets the Treasury benefit's
            // get_flag to 2.
            if (treasury_draw_lottery_times <= 0)
            {
                GuildBenefit benefit = guild_benefits.Find(item_temp => { return item_temp.type == GuildBenefitType.Treasury; });
                if (benefit)
                {
                    benefit.get_flag = 2;
                }
            }

            RefreshRedDotOnFightGUI();
        }
    }

    /// <summary>
    /// Uses the guild spa once a day, or handles the result. Success adds the vigour sent by the
    /// server to the player's TiLi and marks the SPA benefit as claimed. The once-per-day refusal
    /// opens a story dialog instead of a tip.
    /// </summary>
    public static void EnjoyGuildSPA(bool isReq, byte flag, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.EnjoyGuildSPAReq);
            msg.PutByte(flag);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "开启温泉失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "开启温泉失败,服务器错误(错误码:-2)", Color.red));
                    return;
                case MessageCode.ENJOYGUILDSPA_ALREADY:
                    Control.guiManager.OpenGUI(new GameStoryGUI("Player,您今天已经泡过一次温泉了,还是明天再来吧!"));
                    return;
                case MessageCode.ENJOYGUILDSPA_NOLEVEL:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "开启温泉失败,公会等级不足", Color.red));
                    return;
                case MessageCode.ENJOYGUILDSPA_NOJOINDAYS:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "开启温泉失败,您入会时间不足", Color.red));
                    return;
            }
            flag = msg.GetByte();
            short added_vigour = msg.GetShort();
            PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.TiLi, added_vigour, 3);
            GuildBenefit benefit = guild_benefits.Find(item => { return item.type == GuildBenefitType.SPA; });
            if (benefit)
            {
                benefit.get_flag = 2;
            }

            RefreshRedDotOnFightGUI();
        }
    }

    /// <summary>
    /// Claims a benefit such as dividends or land yields, or handles the result. The reply's type
    /// byte chooses which cached benefit to mark as claimed; other types mark none. A list of
    /// (value type, amount) pairs follows, each credited to the player.
    /// </summary>
    public static void PickGuildBenefit(bool isReq, byte type, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.PickGuildBenefitReq);
            msg.PutByte(type);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "领取失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "领取失败,服务器错误(错误码:-2)", Color.red));
                    return;
                case MessageCode.PICKGUILDBENEFIT_NOROOM:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的背包空间不足，无法领取奖励", Color.red));
                    return;
            }
            type = msg.GetByte();
            GuildBenefit benefit = null;
            switch (type)
            {
                case MessageCode.Type_Gonghui_Dividend:
                    benefit = guild_benefits.Find(item => { return item.type == GuildBenefitType.Dividends; });
                    break;
                case MessageCode.Type_Gonghui_LandsYields:
                    benefit = guild_benefits.Find(item => { return item.type == GuildBenefitType.LandYields; });
                    break;
            }



            if (benefit != null)
            {
                benefit.get_flag = 2;
            }

            short reward_num = msg.GetShort();
            for (int i = 0; i < reward_num; i++)
            {
                byte money_type = msg.GetByte();
                int money_num = msg.GetInt();
                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)money_type, money_num, 3);

            }
        }
    }

    /// <summary>
    /// Requests or parses facility data. Each facility carries two attribute lists, one for the
    /// current level and one for the next level. Each list holds (attribute type, value) pairs, and
    /// only max HP, attack and defence are kept. Other attribute types are read and dropped so the
    /// stream stays aligned.
    /// </summary>
    public static void GetGuildFacilityData(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.GetGuildFacilityDataReq);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取公会设施数据失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取公会设施数据失败,服务器错误(错误码:-2)", Color.red));
                    return;
            }

            guild_facilities.Clear();
            short facility_num = msg.GetShort();
            for (int i = 0; i < facility_num; i++)
            {
                GuildFacility facility = new GuildFacility();
                facility.type = (GuildFacilityType)msg.GetInt();
                facility.name = msg.GetString();
                facility.icon_file = msg.GetString();
                facility.level = msg.GetShort();
                facility.desc = msg.GetString();
                short effect_num = msg.GetShort();
                for (int j = 0; j < effect_num; j++)
                {
                    Attri attri = new Attri();
                    attri.type = msg.GetByte();
                    attri.value = msg.GetInt();
                    switch ((ComponentEngine.EnumAttrType)attri.type)
                    {
                        case ComponentEngine.EnumAttrType.iMaxHp:
                            facility.max_hp = attri.value;
                            break;
                        case ComponentEngine.EnumAttrType.iAttack:
                            facility.attack_value = attri.value;
                            break;
                        case ComponentEngine.EnumAttrType.iDefense:
                            facility.defend_value = attri.value;
                            break;
                    }
                }
                facility.upgrade_guild_lv_req = msg.GetShort();
                facility.upgrade_cost_type = msg.GetByte();
                facility.upgrade_cost_count = msg.GetInt();
                effect_num = msg.GetShort();
                for (int j = 0; j < effect_num; j++)
                {
                    Attri attri = new Attri();
                    attri.type = msg.GetByte();
                    attri.value = msg.GetInt();
                    switch ((ComponentEngine.EnumAttrType)attri.type)
                    {
                        case ComponentEngine.EnumAttrType.iMaxHp:
                            facility.next_max_hp = attri.value;
                            break;
                        case ComponentEngine.EnumAttrType.iAttack:
                            facility.next_attack_value = attri.value;
                            break;
                        case ComponentEngine.EnumAttrType.iDefense:
                            facility.next_defend_value = attri.value;
                            break;
                    }
                }
                guild_facilities.Add(facility);
            }
        }
    }

    /// <summary>
    /// Upgrades a facility, or handles the broadcast of an upgrade. Guild funds are reduced by the
    /// facility's previous upgrade cost before the cost fields are overwritten with the new level's
    /// values. Then each attribute shifts: current takes the old next value, and next takes the
    /// value from the reply. A reply with no effects means there is no further level, so each
    /// current takes its next and each next becomes -1.
    /// </summary>
    public static void UpgradeGuildFacility(bool isReq, GuildFacilityType facility_type, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.UpgradeGuildFacilityReq);
            msg.PutInt((int)facility_type);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "升级公会设施失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "升级公会设施失败,服务器错误(错误码:-2)", Color.red));
                    return;
                case MessageCode.UPGRADEGUILDFACILITY_NORIGHT:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的权限不足，无法进行升级操作", Color.red));
                    return;
                case MessageCode.UPGRADEGUILDFACILITY_MAXLEVEL:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "升该设施已升至满级", Color.red));
                    return;
                case MessageCode.UPGRADEGUILDFACILITY_NOLEVEL:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "公会等级不足，无法提升该设施等级", Color.red));
                    return;
                case MessageCode.UPGRADEGUILDFACILITY_NOMONEY:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "公会资金不足", Color.red));
                    return;
            }
            facility_type = (GuildFacilityType)msg.GetInt();
            string name = msg.GetString();
            short level = msg.GetShort();
            short next_level = msg.GetShort();
            byte cost_type = msg.GetByte();
            int cost_num = msg.GetInt();
            List<Attri> effects = new List<Attri>();
            short effect_num = msg.GetShort();
            for (int j = 0; j < effect_num; j++)
            {
                Attri attri = new Attri();
                attri.type = msg.GetByte();
                attri.value = msg.GetInt();
                effects.Add(attri);
            }
            int operator_id = msg.GetInt();
            string operator_name = msg.GetString();
            if (operator_id != PlayerManager.player.id)
            {
                ChatSystemManager.HandleLoaclMessage(string.Format("{0}升级了公会设施:{1}", ChatMessage.PlayerString(operator_id, operator_name), ChatMessage.ColorString(0xFFFF00FF, name)));
            }
            else
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "升级成功!"));
            }
            // A facility that was never fetched is not in the list, so the rest of the local
            // update is skipped.
            GuildFacility facility = guild_facilities.Find(item => { return item.type == facility_type; });
            if (facility == null)
            {
                return;
            }
            // Cost type 1 is charged to gold and anything else to silver. For example, type 1 with
            // a count of 500 lowers gold_coin_num by 500.
            if (facility.upgrade_cost_type == 1)
            {
                player_guild.gold_coin_num -= facility.upgrade_cost_count;
            }
            else
            {
                player_guild.silver_coin_num -= facility.upgrade_cost_count;
            }
            facility.level = level;
            // The reply's second short is stored as the new upgrade requirement.
            facility.upgrade_guild_lv_req = next_level;
            facility.upgrade_cost_type = cost_type;
            facility.upgrade_cost_count = cost_num;
            // Only the attributes present in the reply shift. Those absent keep their current and
            // next values.
            if (effects.Count > 0)
            {
                for (int i = 0; i < effects.Count; i++)
                {
                    switch ((ComponentEngine.EnumAttrType)effects[i].type)
                    {
                        case ComponentEngine.EnumAttrType.iMaxHp:
                            facility.max_hp = facility.next_max_hp;
                            facility.next_max_hp = effects[i].value;
                            break;
                        case ComponentEngine.EnumAttrType.iAttack:
                            facility.attack_value = facility.next_attack_value;
                            facility.next_attack_value = effects[i].value;
                            break;
                        case ComponentEngine.EnumAttrType.iDefense:
                            facility.defend_value = facility.next_defend_value;
                            facility.next_defend_value = effects[i].value;
                            break;
                    }
                }
            }
            else
            {
                facility.max_hp = facility.next_max_hp;
                facility.next_max_hp = -1;
                facility.attack_value = facility.next_attack_value;
                facility.next_attack_value = -1;
                facility.defend_value = facility.next_defend_value;
                facility.next_defend_value = -1;
            }
        }
    }

    /// <summary>
    /// Requests or parses guild activities. The request is sent only while is_activities_dirty is
    /// true. Each activity carries a nested reward list. The rebuilt list is sorted with
    /// ComparisonActivity and the red dot is recounted.
    /// </summary>
    public static void GetGuildActivitiesData(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            if (!is_activities_dirty)
            {
                return;
            }
            msg = new Message(MessageCode.GetGuildActivitiesDataReq);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取公会活动数据失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取公会活动数据失败,服务器错误(错误码:-2)", Color.red));
                    return;
            }

            guild_activities.Clear();
            short activity_num = msg.GetShort();
            for (int i = 0; i < activity_num; i++)
            {
                GuildActivity activity = new GuildActivity();
                activity.type = (GuildActivityType)msg.GetInt();
                activity.name = msg.GetString();
                activity.icon_file = msg.GetString();
                activity.guild_level_req = msg.GetShort();
                // Join days are a byte here, while benefits read them as a short.
                activity.join_days_req = msg.GetByte();
                activity.open_time_desc = msg.GetString();
                activity.desc = msg.GetString();
                activity.content = msg.GetString();
                activity.state = msg.GetByte();
                short reward_num = msg.GetShort();
                for (int j = 0; j < reward_num; j++)
                {
                    Reward reward = new Reward();
                    reward.iType = msg.GetByte();
                    reward.id = msg.GetInt();
                    reward.iNum = msg.GetInt();
                    reward.strName = msg.GetString();
                    reward.strIcon = msg.GetString();
                    reward.iQuality = msg.GetByte();
                    reward.iPlayerLevel = msg.GetShort();
                    reward.strDes = msg.GetString();
                    activity.rewards.Add(reward);
                }
                guild_activities.Add(activity);
            }
            guild_activities.Sort(ComparisonActivity);
            RefreshRedDotOnFightGUI();
        }
    }

    /// <summary>
    /// Activity order: higher state first, then type ascending. For example, an activity with state
    /// 1 sorts ahead of one with state 0 whatever their types.
    /// </summary>
    public static int ComparisonActivity(GuildActivity activity1, GuildActivity activity2)
    {
        int result = activity2.state.CompareTo(activity1.state);
        if (result == 0)
        {
            result = activity1.type.CompareTo(activity2.type);
        }
        return result;
    }

    /// <summary>
    /// Starts a home raid on another guild, or handles the broadcast. The message depends on where
    /// the player stands. Without a guild, or as a bystander, they get a line on the NPC channel.
    /// Attacker members and defender members each get their own chat line and, where the scene
    /// allows it, an offer to join. The local HomeLoot activity state becomes 1 and activities are
    /// marked dirty.
    /// </summary>
    public static void OpenGuildHomeLoot(bool isReq, long guild_id, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.OpenGuildHomeLootReq);
            msg.PutLong(guild_id);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "发起掠夺失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "发起掠夺失败,服务器错误(错误码:-2)", Color.red));
                    return;
                case MessageCode.OPENGUILDHOMELOOT_NORIGHT:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的权限不足，无法发起掠夺", Color.red));
                    return;
                case MessageCode.OPENGUILDHOMELOOT_LOOTING:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "公会正在掠夺中,不可重复发起", Color.red));
                    return;
                case MessageCode.OPENGUILDHOMELOOT_DONE_TODAY:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "今日已掠夺成功，无法再次发起掠夺", Color.red));
                    return;
                case MessageCode.OPENGUILDHOMELOOT_LOOTED_TODAY_BY_SELF:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "今日已掠夺过该公会，无法再次作为掠夺对象", Color.red));
                    return;
                case MessageCode.OPENGUILDHOMELOOT_LOOTED_TODAY_BY_OTHER:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, ",该公会已被其它公会成功掠夺，无法再次作为掠夺对象", Color.red));
                    return;
                case MessageCode.OPENGUILDHOMELOOT_NOACTIVITY_TIME:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "非活动时间，无法发起掠夺", Color.red));
                    return;
                case MessageCode.OPENGUILDHOMELOOT_NOLEVEL:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "公会等级不足，无法发起掠夺", Color.red));
                    return;
                case MessageCode.OPENGUILDHOMELOOT_ENEMYNOLEVEL:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "目标公会等级不足，无法发起掠夺", Color.red));
                    return;
                case MessageCode.OPENGUILDHOMELOOT_ENEMYLOOTING:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "该公会正在被其它公会掠夺中，暂时无法发起掠夺", Color.red));
                    return;
            }

            int operator_id = msg.GetInt();
            string operator_name = msg.GetString();
            guild_id = msg.GetLong();
            string guild_name = msg.GetString();
            long loot_guild_id = msg.GetLong();
            string loot_guild_name = msg.GetString();
            if (player_guild == null)
            {
                string msg_str = string.Format("{0}公会向{1}公会发起家园掠夺", ChatMessage.GuildString(guild_id, guild_name), ChatMessage.GuildString(loot_guild_id, loot_guild_name));
                ChatSystemManager.HandleLoaclMessage(msg_str, MessageCode.CHAT_CHANNEL_NPC);
            }
            else if (guild_id == player_guild.id)
            {
                if (operator_id == PlayerManager.player.id)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "发起成功"));
                }
                string msg_str = string.Format("{0}向{1}公会发起了家园掠夺,赶快参加战斗吧!", ChatMessage.PlayerString(operator_id, operator_name), ChatMessage.GuildString(loot_guild_id, loot_guild_name));
                ChatSystemManager.HandleLoaclMessage(msg_str);
                // The join offer appears only when the current scene allows joining guild
                // activities. Accepting sends LoginGuildHome through JoinActivityAskEvent.
                if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.JoinGuildActivity))
                {
                    Control.guiManager.OpenGUI(new QuestionGUI(string.Format("是否立即参与对<color=green>[{0}]</color>公会的掠夺?", loot_guild_name), new JoinActivityAskEvent((short)GuildActivityType.HomeLoot)));
                }
            }
            else if (loot_guild_id == player_guild.id)
            {
                string msg_str = string.Format("{0}公会垂涎我公会宝库已久,现在正向我家园发起进攻!全体成员速速集结,击退这群土匪!", ChatMessage.GuildString(guild_id, guild_name));
                ChatSystemManager.HandleLoaclMessage(msg_str);
                if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.JoinGuildActivity))
                {
                    Control.guiManager.OpenGUI(new QuestionGUI(string.Format("公会家园遭到<color=green>[{0}]</color>公会入侵,是否立即前往防守?", guild_name), new JoinActivityAskEvent((short)GuildActivityType.HomeLoot)));
                }
            }
            else
            {
                string msg_str = string.Format("{0}公会向{1}公会发起家园掠夺", ChatMessage.GuildString(guild_id, guild_name), ChatMessage.GuildString(loot_guild_id, loot_guild_name));
                ChatSystemManager.HandleLoaclMessage(msg_str, MessageCode.CHAT_CHANNEL_NPC);
            }

            GuildActivity activity = guild_activities.Find(item => { return item.type == GuildActivityType.HomeLoot; });
            if (activity != null)
            {
                activity.state = 1;
            }
            is_activities_dirty = true;
        }
    }

    /// <summary>
    /// Starts the guild home boss fight, or handles its broadcast. Members get an offer to join
    /// when the scene allows it, and a chat line. The HomeBoss activity state becomes 1 and
    /// activities are marked dirty.
    /// </summary>
    public static void OpenGuildHomeBoss(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.OpenGuildHomeBossReq);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "开启家园BOSS失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "开启家园BOSS失败,服务器错误(错误码:-2)", Color.red));
                    return;
                case MessageCode.OPENGUILDHOMEBOSS_NORIGHT:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的权限不足，无法开启家园BOSS", Color.red));
                    return;
                case MessageCode.OPENGUILDHOMEBOSS_FIGHTING:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "与家园BOSS的战斗正在进行中，无法执行开启操作", Color.red));
                    return;
                case MessageCode.OPENGUILDHOMEBOSS_DONETODAY:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "今日已讨伐过家园BOSS，请明日再来", Color.red));
                    return;
                case MessageCode.OPENGUILDHOMEBOSS_NOTENOUGH:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "温泉下游的BOSS还没有被激怒，快让大伙去温泉池洗澡吧！", Color.red));
                    return;
                case MessageCode.OPENGUILDHOMEBOSS_NOACTIVITY_TIME:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "当前非活动时间，无法开启家园BOSS", Color.red));
                    return;
                case MessageCode.OPENGUILDHOMEBOSS_NOLEVEL:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "公会等级不足，无法开启家园BOSS", Color.red));
                    return;
            }

            int operator_id = msg.GetInt();
            string operator_name = msg.GetString();
            if (operator_id == PlayerManager.player.id)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "家园BOSS战开启成功!"));
            }
            if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.JoinGuildActivity))
            {
                Control.guiManager.OpenGUI(new QuestionGUI(string.Format("[{0}]邀请大家一同讨伐家园BOSS！是否立即前往?", operator_name), new JoinActivityAskEvent((short)GuildActivityType.HomeBoss)));
            }

            string msg_str = string.Format("{0}邀请大家一同讨伐家园BOSS！打败BOSS可获得丰厚奖励，公会宝库会增加稀世珍宝！快进入家园参战吧", ChatMessage.PlayerString(operator_id, operator_name));
            ChatSystemManager.HandleLoaclMessage(msg_str);


            GuildActivity activity = guild_activities.Find(item => { return item.type == GuildActivityType.HomeBoss; });
            if (activity != null)
            {
                activity.state = 1;
            }
            is_activities_dirty = true;
        }
    }

    /// <summary>
    /// Push when robbers attack the guild home. It offers to join where the scene allows, marks
    /// activities dirty and posts chat. The HomeRobber state moves from 0 to 2, or to 3 from any
    /// other value.
    /// </summary>
    public static void HandleHomeBeRobNotify(Message msg)
    {
        short result = msg.GetShort();
        switch (result)
        {
            case MessageCode.stSuccess:
                break;
            case MessageCode.stReqFailure:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "家园强盗事件(错误码:-1)", Color.red));
                return;
            case MessageCode.stExceptionFailure:
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "家园强盗事件,服务器错误(错误码:-2)", Color.red));
                return;
        }
        if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.JoinGuildActivity))
        {
            Control.guiManager.OpenGUI(new QuestionGUI("公会家园遭遇强盗袭击,是否加入家园保卫战?", new JoinActivityAskEvent((short)GuildActivityType.HomeRobber)));
        }

        GuildActivity activity = guild_activities.Find(item => { return item.type == GuildActivityType.HomeRobber; });
        if (activity != null)
        {
            if (activity.state == 0)
            {
                activity.state = 2;
            }
            else
            {
                activity.state = 3;
            }
        }
        is_activities_dirty = true;

        ChatSystemManager.HandleLoaclMessage("公会家园遭到强盗袭击,赶快加入保卫战吧！如果被强盗洗劫,公会宝库将损失大量资金!");
    }

    /// <summary>
    /// Asks to enter a guild home activity of the given type. On success the handler returns at
    /// once without reading more. On every listed failure it shows a tip and then reads one
    /// trailing short. A "not open" reply also marks activities dirty so the next activities
    /// request refetches them.
    /// </summary>
    public static void LoginGuildHome(bool isReq, short type, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.JoinGuildHomeReq);
            msg.PutShort(type);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    return;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "进入失败(错误码:-1)", Color.red));
                    break;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "进入失败,服务器错误(错误码:-2)", Color.red));
                    break;
                case MessageCode.JOINGUILDHOME_NOACTIVITY:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "进入失败,活动未开启", Color.red));
                    is_activities_dirty = true;
                    break;
                case MessageCode.JOINGUILDHOME_NOENOUGH_JOINDAY:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的入会天数不足，无法参与正在进行的公会活动", Color.red));
                    break;
                case MessageCode.JOINGUILDHOME_ISFULL:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "参与活动人数已满，请稍后再试", Color.red));
                    break;
            }
            type = msg.GetShort();
        }
    }

    /// <summary>
    /// Requests or parses boss data: the current spa count, then a list of bosses, each with the
    /// spa count it requires.
    /// </summary>
    public static void GetGuildHomeBossData(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.GetGuildHomeBossDataReq);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取家园BOSS数据失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取家园BOSS数据失败,服务器错误(错误码:-2)", Color.red));
                    return;
            }

            current_spa_count = msg.GetShort();
            guild_spa_bosses.Clear();
            short boss_num = msg.GetShort();
            for (int i = 0; i < boss_num; i++)
            {
                GuildHomeMonster monster = new GuildHomeMonster();
                monster.name = msg.GetString();
                monster.icon_file = msg.GetString();
                monster.level = msg.GetShort();
                monster.spa_count_req = msg.GetShort();
                guild_spa_bosses.Add(monster);
            }
        }
    }

    /// <summary>
    /// Requests or parses the robber data: the wave count, then a list of robber monsters with
    /// their monster type.
    /// </summary>
    public static void GetGuildHomeRobberData(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.GetGuildHomeRobberDataReq);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取家园强盗数据失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取家园强盗数据失败,服务器错误(错误码:-2)", Color.red));
                    return;
            }
            rober_wave_count = msg.GetByte();
            guild_home_robers.Clear();
            short rober_num = msg.GetShort();
            for (int i = 0; i < rober_num; i++)
            {
                GuildHomeMonster monster = new GuildHomeMonster();
                monster.name = msg.GetString();
                monster.icon_file = msg.GetString();
                monster.level = msg.GetShort();
                monster.type = (ComponentEngine.EMonsterType)msg.GetByte();
                guild_home_robers.Add(monster);
            }
        }
    }

    /// <summary>
    /// Uses a guild item from the bag, or handles the result. The request is refused locally
    /// without a guild or while the guild id is -1. On success the type byte decides the effect:
    /// experience only shows a tip, while gold and silver raise the guild's funds. The contribution
    /// amount from the reply is then added to the player as sent.
    /// </summary>
    public static void UseGuildProp(bool isReq, long prop_guid, short num, Message msg = null)
    {
        if (isReq)
        {
            if (player_guild == null || player_guild.id == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您当前未加入公会，无法使用公会道具", Color.red));
                return;
            }
            msg = new Message(MessageCode.UsePropsReq);
            msg.PutLong(prop_guid);
            msg.PutShort(num);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "使用道具失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "使用道具失败,服务器错误(错误码:-2)", Color.red));
                    return;
                case Message.PROPS_NOEXIST:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "该物品不存在，使用失败", Color.red));
                    return;
                case MessageCode.USEPROPS_NONUMBER:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "物品数量不足", Color.red));
                    return;
                case Message.USEPROPS_LOWLV:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "角色等级不足，无法使用", Color.red));
                    return;
                case MessageCode.USEPROPS_NOGUILD:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您当前未加入公会，无法使用公会道具", Color.red));
                    return;
            }
            if (player_guild == null || player_guild.id == -1)
            {
                return;
            }
            byte type = msg.GetByte();
            int num_prop = msg.GetInt();
            int cost_contribute = msg.GetInt();
            switch (type)
            {
                case MessageCode.ADDPROPERTIES_EXPER:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("公会经验+{0}", num_prop), Color.green));
                    break;
                case MessageCode.ADDPROPERTIES_GOLD:
                    player_guild.gold_coin_num += num_prop;
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("公会金币+{0}", num_prop), Color.green));
                    break;
                case MessageCode.ADDPROPERTIES_SILVER:
                    player_guild.silver_coin_num += num_prop;
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("公会银币+{0}", num_prop), Color.green));
                    break;
            }
            PlayerManager.player.AddOrReduceEconomicValue(EnumManager.EnumEconomicValue.JunTuanGX, cost_contribute, 3);

        }
    }

    /// <summary>
    /// Push with the home boss outcome. Inside the guild boss scene, the killed and timed-out codes
    /// show a prompt, set a 10-second countdown and return without reading rewards. Any other code,
    /// or any code outside that scene, goes on to read and credit a reward list. The HomeBoss
    /// activity is then reset to state 0 and activities are marked dirty.
    /// </summary>
    public static void HandleHomeBossResult(Message msg)
    {
        short result = msg.GetShort();
        if (ComponentEngine.DomeSceneCore.Instance.eSceneType == ComponentEngine.ESceneType.EGuildBoss)
        {
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.HOMEBOSS_KILLED:
                    Control.guiManager.OpenGUI(new TowerFightingPromptGUI("家园BOSS已全部消灭!", false));
                    Control.fightGUI.fFubenCountDownTime = 10.0f;
                    return;
                case MessageCode.HOMEBOSS_TIMEOVER:
                    Control.guiManager.OpenGUI(new TowerFightingPromptGUI("挑战时间到,未能消灭所有BOSS!", false));
                    Control.fightGUI.fFubenCountDownTime = 10.0f;
                    return;
            }
        }

        short reward_type = msg.GetShort();
        short reward_num = msg.GetShort();
        for (int i = 0; i < reward_num; i++)
        {
            byte money_type = msg.GetByte();
            int money_num = msg.GetInt();
            PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)money_type, money_num, 3);
        }
        GuildActivity activity = guild_activities.Find(item => { return item.type == GuildActivityType.HomeBoss; });
        if (activity != null)
        {
            activity.state = 0;
        }
        is_activities_dirty = true;
    }

    /// <summary>
    /// Push with the robber defence outcome. Inside the robber scene the type byte picks a prompt
    /// and the countdown is set to 10 seconds. Everywhere, the outcome is posted to chat, where an
    /// unknown type posts an empty string. The HomeRobber activity is reset to state 0.
    /// </summary>
    public static void HandleHomeRoberResult(Message msg)
    {
        short result = msg.GetShort();
        byte type = msg.GetByte();
        if (ComponentEngine.DomeSceneCore.Instance.eSceneType == ComponentEngine.ESceneType.EGuildRobber)
        {
            switch (type)
            {
                case MessageCode.ROBER_KILLED:
                    Control.guiManager.OpenGUI(new TowerFightingPromptGUI("成功击退所有强盗,大获全胜!", false));
                    break;
                case MessageCode.ROBER_TIMEOUT:
                    Control.guiManager.OpenGUI(new TowerFightingPromptGUI("会长雕像被强盗击破,宝库失守!", false));
                    break;
                case MessageCode.ROBER_ALIVE:
                    Control.guiManager.OpenGUI(new TowerFightingPromptGUI("未能及时消灭所有强盗,宝库失守!", false));
                    break;
            }
            Control.fightGUI.fFubenCountDownTime = 10.0f;
        }

        string msg_str = string.Empty;
        switch (type)
        {
            case MessageCode.ROBER_KILLED:
                msg_str = "恭喜!强盗被尽数消灭.";
                break;
            case MessageCode.ROBER_TIMEOUT:
                msg_str = "很遗憾！我们未能抵御强盗的洗劫.";
                break;
            case MessageCode.ROBER_ALIVE:
                msg_str = "很遗憾！我们未能抵御强盗的洗劫.";
                break;
        }
        ChatSystemManager.HandleLoaclMessage(msg_str);

        GuildActivity activity = guild_activities.Find(item => { return item.type == GuildActivityType.HomeRobber; });
        if (activity != null)
        {
            activity.state = 0;
        }
        is_activities_dirty = true;
    }

    /// <summary>
    /// Push with a home raid outcome. Only the winner's and loser's members react, each with their
    /// own chat text and, in the pillage scene, a prompt. Bystanders read the fields and change
    /// nothing. HomeLoot state 3 becomes 2 for the winner and 1 for the loser, and any other state
    /// becomes 0.
    /// </summary>
    public static void HandleHomeLootResult(Message msg)
    {
        short result = msg.GetShort();
        byte type = msg.GetByte();
        long winner_id = msg.GetLong();
        string winner_name = msg.GetString();
        long loser_id = msg.GetLong();
        string loser_name = msg.GetString();
        string msg_str = string.Empty;
        if (player_guild && winner_id == player_guild.id)
        {
            // The same escape code means a failed raid from the winner's side and a successful
            // defence from the loser's side.
            if (type == MessageCode.FIGHTGUILDHOME_ESCAPE)
            {
                msg_str = string.Format("非常遗憾!{0}公会抵抗顽强,我们未能成功掠夺他们的宝库", ChatMessage.GuildString(loser_id, loser_name));
                if (ComponentEngine.DomeSceneCore.Instance.eSceneType == ComponentEngine.ESceneType.EGuildPillage)
                {
                    Control.guiManager.OpenGUI(new TowerFightingPromptGUI("未能击破对方会长雕像,掠夺失败!", false));
                    Control.fightGUI.fFubenCountDownTime = 10.0f;
                }
            }
            else
            {
                msg_str = string.Format("可喜可贺!我们顺利地掠夺了{0}公会的宝库!", ChatMessage.GuildString(loser_id, loser_name));
                if (ComponentEngine.DomeSceneCore.Instance.eSceneType == ComponentEngine.ESceneType.EGuildPillage)
                {
                    Control.guiManager.OpenGUI(new TowerFightingPromptGUI("成功击破对方会长雕像,大获全胜!", false));
                    Control.fightGUI.fFubenCountDownTime = 10.0f;
                }
            }

            GuildActivity activity = guild_activities.Find(item => { return item.type == GuildActivityType.HomeLoot; });
            if (activity != null)
            {
                if (activity.state == 3)
                {
                    activity.state = 2;
                }
                else
                {
                    activity.state = 0;
                }
            }
            is_activities_dirty = true;
        }
        else if (player_guild && loser_id == player_guild.id)
        {
            if (type == MessageCode.FIGHTGUILDHOME_ESCAPE)
            {
                msg_str = string.Format("全会上下团结一心,终于击退{0}公会来犯,真是可喜可贺", ChatMessage.GuildString(winner_id, winner_name));
                if (ComponentEngine.DomeSceneCore.Instance.eSceneType == ComponentEngine.ESceneType.EGuildPillage)
                {
                    Control.guiManager.OpenGUI(new TowerFightingPromptGUI("成功守住会长雕像,大获全胜!", false));
                }
            }
            else
            {
                msg_str = string.Format("非常遗憾!经过一番激战,我们未能守护好公会宝库!", ChatMessage.GuildString(winner_id, winner_name));
                if (ComponentEngine.DomeSceneCore.Instance.eSceneType == ComponentEngine.ESceneType.EGuildPillage)
                {
                    Control.guiManager.OpenGUI(new TowerFightingPromptGUI("会长雕像被击破,宝库失守!", false));
                }
            }

            GuildActivity activity = guild_activities.Find(item => { return item.type == GuildActivityType.HomeLoot; });
            if (activity != null)
            {
                if (activity.state == 3)
                {
                    activity.state = 1;
                }
                else
                {
                    activity.state = 0;
                }
            }
            is_activities_dirty = true;
        }

    }

    /// <summary>
    /// Push of one new treasury log entry, in the same entry format that GetGuildTreasuryData reads
    /// for its log list. The entry's own Content text is also posted to chat.
    /// </summary>
    public static void HandleTreasuryLogNotify(Message msg)
    {
        short result = msg.GetShort();
        GuildTreasuryLog log = new GuildTreasuryLog();
        log.flag = (GuildTreasuryLogFlag)(msg.GetByte());
        log.income_type = (GuildTreasuryIncomeType)msg.GetByte();
        log.obj_id = msg.GetLong();
        log.obj_name = msg.GetString();
        short item_num = msg.GetShort();
        for (int i = 0; i < item_num; i++)
        {
            GuildTreasuryItem item = new GuildTreasuryItem();
            item.id = msg.GetInt();
            item.name = msg.GetString();
            item.quality = msg.GetByte();
            item.num = msg.GetInt();
            item.rare_flag = msg.GetByte();
            log.treasury_items.Add(item);
        }
        // The new log is appended and is_dirty is set, so GuildTreasuryLogHeight recounts the
        // total.
        guild_treasury_logs.Add(log);
        is_dirty = true;

        ChatSystemManager.HandleLoaclMessage(log.Content);
    }

    /// <summary>
    /// Requests or parses the guild match bracket. It reads the state and tree depth, buffers every
    /// participant by id, then reads exactly 2^depth - 1 nodes with a winner flag each and hands
    /// them to MatchNode.BuildTree. After the tree come the player's bet, the betting tip text and,
    /// for an ended match with an unclaimed bet, a tip on whether the guess was right.
    /// </summary>
    public static void GetGuildMatchInfo(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.GetGuildMatchInfoReq);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取对战信息失败", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取对战信息失败,服务器错误", Color.red));
                    return;
                case GuildMatchGUI.NO_MATCH_EVENT:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "当前没有对战信息", false));
                    return;
            }

            // The existing match object is reset and reused, so GUIs holding DragonTigerMatch keep
            // a valid reference.
            if (dragon_tiger_match)
            {
                dragon_tiger_match.Reset();
            }
            else
            {
                dragon_tiger_match = new GuildMatchEvent();
            }
            dragon_tiger_match.gui_title = "公会对阵表";
            dragon_tiger_match.state = (MatchState)msg.GetByte();
            dragon_tiger_match.match_tree_depth = msg.GetByte();
            // A full binary tree: depth 3 gives 2^3 - 1 = 7 nodes, depth 1 gives 1.
            short node_count = (short)(Mathf.Pow(2, dragon_tiger_match.match_tree_depth) - 1);
            Dictionary<long, GuildMatchObject> buffer = new Dictionary<long, GuildMatchObject>();
            short obj_num = msg.GetShort();
            for (int i = 0; i < obj_num; i++)
            {
                GuildMatchObject item = new GuildMatchObject();
                item.id = msg.GetLong();
                item.name = msg.GetString();
                item.force = msg.GetInt();
                item.leader_id = msg.GetInt();
                item.leader_name = msg.GetString();
                item.leader_profession = msg.GetByte();

                // Dictionary.Add throws on a repeated participant id.
                buffer.Add(item.id, item);
            }

            short node_num = msg.GetShort();
            // A node count that disagrees with the depth stops parsing. State and depth stay
            // updated, but the tree and the bet are not rebuilt.
            if (node_num != node_count)
            {
                return;
            }
            Queue<MatchObjectBase> match_seq = new Queue<MatchObjectBase>();
            Queue<bool> winner_seq = new Queue<bool>();
            for (int i = 0; i < node_num; i++)
            {
                long obj_id = msg.GetLong();
                // An id of -1 marks an empty slot and is queued as null. Any other id must be a
                // participant listed above, or the buffer lookup throws.
                if (obj_id != -1)
                {
                    match_seq.Enqueue(buffer[obj_id]);
                }
                else
                {
                    match_seq.Enqueue(null);
                }
                // A byte of 1 marks the winning node, queued in step with the node so BuildTree
                // can pair them.
                winner_seq.Enqueue(msg.GetByte() == 1);
            }
            // Nodes and their winner flags are consumed in the order sent. BuildTree defines how
            // that order maps to tree positions. Levels count from 1 at the root, as MatchTreeGUI
            // reads them, so the leaves sit at the level count that gives the 2^depth - 1 nodes.
            MatchNode.BuildTree(ref dragon_tiger_match.match_tree_root, match_seq, winner_seq, dragon_tiger_match.match_tree_depth, 1);

            long bet_id = msg.GetLong();
            if (bet_id != -1)
            {
                dragon_tiger_match.bet_object = buffer[bet_id];
            }
            else
            {
                dragon_tiger_match.bet_object = null;
            }
            dragon_tiger_match.bet_value_num = msg.GetInt();
            dragon_tiger_match.bet_value_type = guild_base_data.bet_value_type;
            dragon_tiger_match.is_got_reward = msg.GetByte() == 1;
            // The P0 format shows the odds as whole percentages, so 1.5 appears as 150%.
            dragon_tiger_match.gui_tip = string.Format("温馨提示：您可以对心目中的冠军公会进行竞猜；若竞猜正确，您将获得竞猜金额{0:P0} 的奖励；若竞猜失败，系统将返还{1:P0} 竞猜资金。", guild_base_data.bet_win_odds, guild_base_data.bet_lose_odds);

            buffer.Clear();
            
            if (dragon_tiger_match.state == MatchState.Ended && dragon_tiger_match.bet_object != null && !dragon_tiger_match.is_got_reward)
            {
                // Compares the bet object with the root's object. Both come from the same buffer,
                // so a correct guess points to the same instance as the winner.
                if (dragon_tiger_match.bet_object == dragon_tiger_match.match_tree_root.match_object)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(3, "恭喜您竞猜正确,快快领奖吧!"));
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(3, "很遗憾,您竞猜错误,返回部分资金!"));
                }
            }

        }
    }

    /// <summary>
    /// Places a bet on a guild in the match, or handles the result. The request is dropped locally
    /// for guild id -1, with a tip, and for amounts of zero or less, silently. On success the bet
    /// object is located in the current tree by id, and the amount is deducted from the player in
    /// the configured bet currency.
    /// </summary>
    public static void BetGuildMatch(bool isReq, long guild_id, int bet_gold, Message msg = null)
    {
        if (isReq)
        {
            if (guild_id == -1)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "请选择正确的公会进行竞猜!"));
                return;
            }
            if (bet_gold <= 0)
            {
                return;
            }
            msg = new Message(MessageCode.BetGuildMatchReq);
            msg.PutLong(guild_id);
            msg.PutInt(bet_gold);
            msg.Send();
            MessageHandler.EnableSendingStatus(11559);
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "竞猜成功,祝您好运!"));
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "竞猜失败(错误码-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "竞猜失败,服务器错误(错误码-2)", Color.red));
                    return;
                case MessageCode.BETGUILDMATCH_NOT_BETTING:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "尚未进入竞猜阶段", Color.red));
                    return;
                case MessageCode.BETGUILDMATCH_BETTED:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您已参与竞猜", Color.red));
                    return;
                case MessageCode.BETGUILDMATCH_NOMONEY:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的资金不足", Color.red));
                    return;
                case MessageCode.BETGUILDMATCH_NOLEVEL:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的等级不足", Color.red));
                    return;
            }

            guild_id = msg.GetLong();
            bet_gold = msg.GetInt();
            // The tree from the last GetGuildMatchInfo is searched. If the guild is not in it,
            // bet_object becomes whatever FindObjectInTree returns for no match.
            dragon_tiger_match.bet_object = dragon_tiger_match.FindObjectInTree(item => item.id == guild_id);
            dragon_tiger_match.bet_value_num = bet_gold;
            dragon_tiger_match.bet_value_type = guild_base_data.bet_value_type;
            PlayerManager.player.AddOrReduceEconomicValue(guild_base_data.bet_value_type, -bet_gold, 3);

        }
    }

    /// <summary>
    /// Claims the bet reward. On success the amount from the reply is credited in the bet currency
    /// and the match is marked as rewarded if it exists.
    /// </summary>
    public static void PickBetReward(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.PickBetRewardReq);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    int reward_value = msg.GetInt();
                    if (dragon_tiger_match != null)
                    {
                        dragon_tiger_match.is_got_reward = true;
                    }
                    PlayerManager.player.AddOrReduceEconomicValue(guild_base_data.bet_value_type, reward_value, 3);
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "领取竞猜奖励失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "领取竞猜奖励失败,服务器错误(错误码:-2)", Color.red));
                    return;
                case MessageCode.PICKBETREWARD_NOENDING:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "竞猜奖励尚未投放，无法领取", Color.red));
                    return;
                case MessageCode.PICKBETREWARD_NOBET:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您未参与本轮竞猜，无法领取", Color.red));
                    return;
                case MessageCode.PICKBETREWARD_PICKED:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "你已领取过竞猜奖励", Color.red));
                    return;
            }
        }
    }

    /// <summary>
    /// Push announcing that a guild activity battle has started. It needs the activity in the
    /// cached list, otherwise it only logs. It sets the activity state to 1 and posts to chat, with
    /// the pairing when both guild ids are positive. Where the scene allows, a player already
    /// joined through an open battle configuration GUI gets team info refreshed; anyone else is
    /// asked whether to join.
    /// </summary>
    public static void HandleGuildMatchNotify(Message msg)
    {
        short result = msg.GetShort();
        GuildActivityType activity_type = (GuildActivityType)msg.GetByte();
        byte activity_flag = msg.GetByte();
        long guild_id1 = msg.GetLong();
        string guild_name1 = msg.GetString();
        long guild_id2 = msg.GetLong();
        string guild_name2 = msg.GetString();
        int limit_time = msg.GetInt();

        GuildActivity activity = guild_activities.Find(item => { return item.type == activity_type; });
        if (activity == null)
        {
            Debuger.Log(string.Format("GuildManager.HandleGuildMatchNotify()----->客户端尚无公会活动:{0}的数据,无法进行提示处理!", activity_type));
            return;
        }
        activity.state = 1;
        string msg_str = string.Empty;
        if (guild_id1 > 0 && guild_id2 > 0)
        {
            msg_str = string.Format("公会活动:{0}之{1}对阵{2}的战斗已打响!请双方人员在{3}内完成公会活动战斗准备!", activity.name, ChatMessage.GuildString(guild_id1, guild_name1), ChatMessage.GuildString(guild_id2, guild_name2), Utils.TimeFormateToSMHch(limit_time));
        }
        else
        {
            msg_str = string.Format("公会活动:{0}的战斗已打响!请在{1}内完成公会活动战斗准备!", activity.name, Utils.TimeFormateToSMHch(limit_time));
        }
        ChatSystemManager.HandleLoaclMessage(msg_str, MessageCode.CHAT_CHANNEL_TEAM, 2);
        if (Control.sceneManager.SceneLimit(SceneManager.EnumSceneLimitType.JoinGuildActivity))
        {
            BattleConfigGUI config_gui = (BattleConfigGUI)Control.guiManager.FindGUI(GUITag.tagBattleConfigGUI);
            if (config_gui != null && config_gui.BattleEvent.is_self_joined)
            {
                GetGuildTeamInfo(true, activity_type);
            }
            else
            {
                string guilds_name = string.Empty;
                if (guild_id1 > 0 && guild_id2 > 0)
                {
                    guilds_name = string.Format("之[{0}]对阵[{1}]", guild_name1, guild_name2);
                }
                string quest_str = string.Format("公会活动:{0}{1}的战斗已打响!你是否愿意加入参战?", activity.name, guilds_name);
                // The value passed is limit_time minus 5, but never below 10: 60 gives 55 and 12
                // gives 10.
                Control.guiManager.OpenGUI(new QuestionGUI(quest_str, new JoinGuildBattleEvent(activity), "加入", "取消", false, Mathf.Max(limit_time - 5, 10)));
            }
        }
    }

    /// <summary>
    /// Requests or parses the battle teams for an activity. The request needs a guild and a cached
    /// activity with non-zero state. A "no info" reply refetches activities. The reply sets battle
    /// state and ready time, then fills the own and enemy team lists, split by comparing each
    /// team's guild id with the player's guild. Enemy team entries also set the enemy guild and,
    /// when the server id is positive, the enemy server's name.
    /// </summary>
    public static void GetGuildTeamInfo(bool isReq, GuildActivityType activity_type, Message msg = null)
    {
        if (isReq)
        {
            if (!player_guild)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您当前没有公会", Color.red));
                return;
            }
            GuildActivity activity = guild_activities.Find(item => { return item.type == activity_type; });
            if (activity == null || activity.state == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(3, "不存在战场活动,无法获取战场信息", Color.red));
                return;
            }
            msg = new Message(MessageCode.GetGuildTeamInfoReq);
            msg.PutByte((byte)activity_type);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取战场信息失败(错误码:-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取战场信息失败,服务器错误(错误码:-2)", Color.red));
                    return;
                case MessageCode.GETGUILDTEAM_NOINFO:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取战场信息失败,当前没有对战信息", Color.red));
                    GetGuildActivitiesData(true);
                    return;
            }
            activity_type = (GuildActivityType)msg.GetByte();
            GuildActivity activity = guild_activities.Find(item => { return item.type == activity_type; });
            if (activity == null || activity.state == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取战场信息出错,不存在战场活动", Color.red));
                return;
            }
            activity.battle_state = (BattleState)msg.GetByte();
            activity.battle_ready_time = msg.GetInt();
            // Local time when the ready time arrived, so elapsed time can be measured against
            // battle_ready_time.
            activity.get_ready_time = Time.time;
            activity.team_max_player = msg.GetShort();
            short team_num = msg.GetShort();
            for (int i = 0; i < team_num; i++)
            {
                long guild_id = msg.GetLong();
                string guild_name = msg.GetString();
                int guild_server_id = msg.GetInt();
                List<BattlePlayer> players = null;
                if (guild_id == player_guild.id)
                {
                    players = activity.self_teams;
                }
                else
                {
                    //判断寻找敌对跨服服务器名字
                    activity.enemy_server_id = guild_server_id;
                    if (guild_server_id > 0)
                    {
                        ServerInfo serverinfo = MessageHandler.serverList.GetServerByID(guild_server_id);
                        if (serverinfo != null)
                            activity.enemy_server_name = serverinfo.name;
                    }

                    activity.enemy_guild_id = guild_id;
                    activity.enemy_guild_name = guild_name;
                    players = activity.enemy_teams;
                }
                // Each team list is cleared before refilling, so a repeated reply does not
                // duplicate players.
                players.Clear();

                short player_num = msg.GetShort();
                for (int j = 0; j < player_num; j++)
                {
                    BattlePlayer p = new BattlePlayer();
                    p.id = msg.GetInt();
                    p.name = msg.GetString();
                    p.profession = msg.GetByte();
                    p.level = msg.GetShort();
                    // This only sets is_self_joined. The flag is cleared elsewhere, by team
                    // notifications and battle results.
                    if (p.id == PlayerManager.player.id)
                    {
                        activity.is_self_joined = true;
                    }

                    players.Add(p);
                }
            }
            // Once the system preparation phase begins and the player is in the team, the fight
            // GUI opens with both rosters.
            if (activity.battle_state == BattleState.SystemPrepare && activity.is_self_joined)
            {
                GuildFightGUI.Instance.SetData(activity.self_teams, activity.enemy_teams, null, null);
                GuildFightGUI.Instance.Open();
                Control.guiManager.OpenGUI(new TipsInfoGUI(15, "战场配置已确定,战斗即将打响...", true));
            }
        }
    }

    /// <summary>
    /// Push when someone joins or leaves the player's battle team, or is kicked from it. The result
    /// code changes nothing. Every flag first removes that player from the roster, so a join
    /// re-adds them without duplicates and a leave or kick leaves them out. Only the local player's
    /// own change toggles is_self_joined and shows a tip.
    /// </summary>
    public static void HandleGuildTeamNotify(Message msg)
    {
        short result = msg.GetShort();
        switch (result)
        {
            case MessageCode.stSuccess:
                break;
            case MessageCode.stReqFailure:
                break;
            case MessageCode.stExceptionFailure:
                break;
        }
        GuildActivityType activity_type = (GuildActivityType)msg.GetByte();
        byte team_flag = msg.GetByte();
        BattlePlayer player = new BattlePlayer();
        player.id = msg.GetInt();
        player.name = msg.GetString();
        player.profession = msg.GetByte();
        player.level = msg.GetShort();
        GuildActivity activity = guild_activities.Find(item => { return item.type == activity_type; });
        if (activity == null || activity.state == 0)
        {
            return;
        }
        activity.self_teams.RemoveAll(p => p.id == player.id);
        switch (team_flag)
        {
            case MessageCode.GUILDTEAM_FLAG_JOIN:
                if (player.id == PlayerManager.player.id)
                {
                    activity.is_self_joined = true;
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您加入了队伍"));
                }
                activity.self_teams.Add(player);
                break;
            case MessageCode.GUILDTEAM_FLAG_LEAVE:
                if (player.id == PlayerManager.player.id)
                {
                    activity.is_self_joined = false;
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您离开了队伍"));
                }
                break;
            case MessageCode.GUILDTEAM_FLAG_BEKICK:
                if (player.id == PlayerManager.player.id)
                {
                    activity.is_self_joined = false;
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您被管理员请出了队伍"));
                }
                break;
        }
    }

    /// <summary>
    /// Stops receiving team updates for an activity. It is refused locally while the player is in
    /// the team. The reply only shows tips on failure.
    /// </summary>
    public static void StopGuildTeamInfo(bool isReq, GuildActivityType activity_type, Message msg = null)
    {
        if (isReq)
        {
            if (!player_guild)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您当前没有公会", Color.red));
                return;
            }
            GuildActivity activity = guild_activities.Find(item => { return item.type == activity_type; });
            if (activity != null && activity.is_self_joined)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(3, "您当前已加入队伍中,不能离开", Color.red));
                return;
            }
            msg = new Message(MessageCode.StopGuildTeamInfoReq);
            msg.PutByte((byte)activity_type);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(3, "队伍信息同步停止失败(错误码-1)", Color.red));
                    break;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(3, "队伍信息同步停止失败,服务器错误(错误码-2)", Color.red));
                    break;
                case MessageCode.STOPGUILDTEAM_INFIGHT:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(3, "您当前已加入队伍中,不能离开", Color.red));
                    break;
            }
        }
    }

    /// <summary>
    /// Joins the battle team for an activity. Locally it needs a guild, a cached activity with
    /// non-zero state and the Prepare battle state. The reply only shows failure tips; this handler
    /// does not touch the roster.
    /// </summary>
    public static void JoinGuildTeam(bool isReq, GuildActivityType activity_type, Message msg = null)
    {
        if (isReq)
        {
            if (!player_guild)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您当前没有公会", Color.red));
                return;
            }
            GuildActivity activity = guild_activities.Find(item => { return item.type == activity_type; });
            if (activity == null || activity.state == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "不存在战场活动,无法加入战场队伍", Color.red));
                return;
            }
            if (activity.battle_state != BattleState.Prepare)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "当前战场不在备战状态,无法加入战场队伍", Color.red));
                return;
            }
            msg = new Message(MessageCode.JoinGuildTeamReq);
            msg.PutByte((byte)activity_type);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "加入队伍失败(错误码-1)", Color.red));
                    break;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "加入队伍失败,服务器错误(错误码-2)", Color.red));
                    break;
                case MessageCode.JOINGUILDTEAM_NOSTATE:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "加入队伍失败,当前非备战状态", Color.red));
                    break;
                case MessageCode.JOINGUILDTEAM_SAME:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "加入队伍失败,重复加入队伍", Color.red));
                    break;
                case MessageCode.JOINGUILDTEAM_FULL:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "加入队伍失败,当前队伍已满", Color.red));
                    break;
                case MessageCode.JOINGUILDTEAM_DISABLLE:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "加入队伍失败,新成员无法加入", Color.red));
                    break;
            }
        }
    }

    /// <summary>
    /// Leaves the battle team. Locally it only needs a guild; the server enforces the state rules,
    /// reported through the failure tips.
    /// </summary>
    public static void LeaveGuildTeam(bool isReq, GuildActivityType activity_type, Message msg = null)
    {
        if (isReq)
        {
            if (!player_guild)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您当前没有公会", Color.red));
                return;
            }
            msg = new Message(MessageCode.LeaveGuildTeamReq);
            msg.PutByte((byte)activity_type);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "离开队伍失败(错误码-1)", Color.red));
                    break;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "离开队伍失败,服务器错误(错误码-2)", Color.red));
                    break;
                case MessageCode.LEAVEGUILDTEAM_NOSTATE:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "离开队伍失败,当前非备战状态", Color.red));
                    break;
                case MessageCode.LEAVEGUILDTEAM_NOTFOUND:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "离开队伍失败,未加入队伍", Color.red));
                    break;
            }
        }
    }

    /// <summary>
    /// Removes a player from the battle team. Locally it needs a guild, a duty that holds the
    /// KickMember authority, an active activity and the Prepare state. The reply only shows failure
    /// tips.
    /// </summary>
    public static void KickGuildTeam(bool isReq, GuildActivityType activity_type, int player_id, Message msg = null)
    {
        if (isReq)
        {
            if (!player_guild)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您当前没有公会", Color.red));
                return;
            }
            // The negated duty uses the type's own bool conversion as a presence check before its
            // authorities are read.
            if (!player_duty || !player_duty.authorities.Contains(GuildAuthority.KickMember))
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您的权限不足", Color.red));
                return;
            }
            GuildActivity activity = guild_activities.Find(item => { return item.type == activity_type; });
            if (activity == null || activity.state == 0)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "不存在战场活动,无法踢出玩家", Color.red));
                return;
            }
            if (activity.battle_state != BattleState.Prepare)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "当前战场不在备战状态,无法踢出玩家", Color.red));
                return;
            }
            msg = new Message(MessageCode.KickGuildTeamReq);
            msg.PutByte((byte)activity_type);
            msg.PutInt(player_id);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stSuccess:
                    break;
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "踢出玩家失败(错误码-1)", Color.red));
                    break;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "踢出玩家失败,服务器错误(错误码-2)", Color.red));
                    break;
                case MessageCode.KICKGUILDTEAM_NOSTATE:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "踢出玩家失败,当前非备战状态", Color.red));
                    break;
                case MessageCode.KICKGUILDTEAM_NORIGHT:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "踢出玩家失败,您的权限不足", Color.red));
                    break;
                case MessageCode.KICKGUILDTEAM_NOMEMBER:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "踢出玩家失败,对方不在队伍中", Color.red));
                    break;
            }
        }
    }

    /// <summary>
    /// Push with a battle's final result. It resets the activity (teams, joined flag, battle state
    /// Ended, state 0), then refills both rosters with damage and HP, split by guild id. A win or
    /// loss tip appears only when the battle configuration GUI is open and its event has ended. In
    /// the arena scenes it also opens the result GUI. If the match GUI is open, the bracket is
    /// refetched.
    /// </summary>
    public static void HandleBattleResult(Message msg)
    {
        short result = msg.GetShort();
        GuildActivityType activity_type = (GuildActivityType)msg.GetByte();
        GuildActivity activity = guild_activities.Find(item => { return item.type == activity_type; });
        if (activity == null)
        {
            return;
        }
        byte flag = msg.GetByte();
        long winner_id = msg.GetLong();
        long loser_id = msg.GetLong();
        string loser_name = msg.GetString();
        long player_guild_id = msg.GetLong();
        string player_guild_name = msg.GetString();
        activity.self_teams.Clear();
        activity.enemy_teams.Clear();
        activity.is_self_joined = false;
        activity.battle_state = BattleState.Ended;
        activity.state = 0;

        short members = msg.GetShort();
        for (int i = 0; i < members; i++)
        {
            long guild_id = msg.GetLong();
            BattlePlayer player = new BattlePlayer();
            player.id = msg.GetInt();
            player.name = msg.GetString();
            player.damage = msg.GetInt();
            player.hp = msg.GetInt();
            if (guild_id == player_guild.id)
            {
                activity.self_teams.Add(player);
            }
            else
            {
                activity.enemy_teams.Add(player);
            }
        }
        BattleConfigGUI battle_config = (BattleConfigGUI)Control.guiManager.FindGUI(GUITag.tagBattleConfigGUI);
        if (battle_config != null && battle_config.BattleEvent.state == BattleState.Ended)
        {
            Control.guiManager.CloseGUI(battle_config);
            // It is the leading result code, not the flag byte, that is compared with
            // BATTLERESULT_FLAG_NONE for the case where neither side took part.
            if (result == MessageCode.BATTLERESULT_FLAG_NONE)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(3, "由于双方无人参战,两个公会均被淘汰!"));
            }
            else if (winner_id == player_guild.id)
            {
                if (activity.enemy_teams.Count == 0)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(3, "由于对方公会无人参战,贵公会胜利了!"));
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(3, "战斗结束,贵公会胜利了!"));
                }
            }
            else
            {
                if (activity.self_teams.Count == 0)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(3, "由于贵公会无人参战,贵公会失败了!"));
                }
                else
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(3, "战斗结束,贵公会失败了!"));
                }
            }
        }
        // && binds tighter than ||, so this holds for Arena in the Brotherhood scene or ArenaCS in
        // the StrideGuild scene.
        if (activity_type == GuildActivityType.Arena && (ComponentEngine.DomeSceneCore.Instance.eSceneType == ComponentEngine.ESceneType.EBrotherhood) ||
            activity_type == GuildActivityType.ArenaCS && (ComponentEngine.DomeSceneCore.Instance.eSceneType == ComponentEngine.ESceneType.EStrideGuild))
        {
            Control.guiManager.OpenGUI(new BattleResultGUI(activity.self_teams, activity.enemy_teams, winner_id == player_guild.id));
            GuildFightGUI.Instance.Close();
            Control.fightGUI.fFubenCountDownTime = 20f;
        }
        if (Control.guiManager.FindGUI(GUITag.tagGuildMatchGUI) != null)
        {
            GetGuildMatchInfo(true);
        }
    }

    /// <summary>
    /// Impeaches the leader, or handles the impeachment broadcast. There is no stSuccess case, so
    /// success and every unlisted code parse the reply. The old leader takes the duty type sent by
    /// the server. The new leader takes HuiZhang and pays the configured impeachment cost locally.
    /// Cached members and the guild's leader fields are updated to match.
    /// </summary>
    public static void ImpeachGuildLeader(bool isReq, Message msg = null)
    {
        if (isReq)
        {
            msg = new Message(MessageCode.ImpeachGuildLeaderReq);
            msg.Send();
        }
        else
        {
            short result = msg.GetShort();
            switch (result)
            {
                case MessageCode.stReqFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "弹劾失败(错误码-1)", Color.red));
                    return;
                case MessageCode.stExceptionFailure:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "弹劾失败,服务器错误(错误码-2)", Color.red));
                    return;
                case MessageCode.LEADERPOST_NOTYET:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "弹劾失败,会长离线天数不足", Color.red));
                    return;
                case MessageCode.VICELEADERPOST_NOTYET:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "弹劾失败,副会长离线天数不足", Color.red));
                    return;
                case MessageCode.LEADERPOST_NOMONEY:
                    // The cost name is looked up by using the configured value type as an index
                    // into strEnumEconomicValue.
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, string.Format("弹劾失败,您的{0}不足", EnumManager.strEnumEconomicValue[(int)guild_base_data.impeach_value_type_req]), Color.red));
                    return;
            }
            int old_leader_id = msg.GetInt();
            string old_leader_name = msg.GetString();
            GuildDutyType new_duty_type = (GuildDutyType)msg.GetByte();
            int new_leader_id = msg.GetInt();
            string new_leader_name = msg.GetString();
            if (old_leader_id == PlayerManager.player.id)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(3, string.Format("您被[{0}]弹劾,[{0}]现在是会长了!", new_leader_name)));
                // Duty lookups here are guarded with ContainsKey, so an unknown type keeps the
                // previous duty.
                if (guild_base_data.duty_infos.ContainsKey(new_duty_type))
                {
                    player_duty = guild_base_data.duty_infos[new_duty_type];
                }
                ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(player_guild.name, player_duty.name, player_guild.flag_icon_file);
            }
            if (new_leader_id == PlayerManager.player.id)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(3, "弹劾成功,您现在是会长了!"));
                if (guild_base_data.duty_infos.ContainsKey(GuildDutyType.HuiZhang))
                {
                    player_duty = guild_base_data.duty_infos[GuildDutyType.HuiZhang];
                }
                ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.Draw.ModifyGuildInfo(player_guild.name, player_duty.name, player_guild.flag_icon_file);
                PlayerManager.player.AddOrReduceEconomicValue(guild_base_data.impeach_value_type_req, -guild_base_data.impeach_value_count_req, 3);
            }

            ChatSystemManager.HandleLoaclMessage(string.Format("{0}被{1}弹劾,{1}现在是会长了!", ChatMessage.PlayerString(old_leader_id, old_leader_name), ChatMessage.PlayerString(new_leader_id, new_leader_name)));

            // Both cached entries are found by id and updated only if present in the list.
            if (guilds_member_cache.ContainsKey(player_guild.id))
            {
                List<GuildMember> guild_members = guilds_member_cache[player_guild.id];
                GuildMember old_leader = guild_members.Find(item => { return item.id == old_leader_id; });
                if (old_leader)
                {
                    old_leader.duty_type = new_duty_type;
                    if (guild_base_data.duty_infos.ContainsKey(new_duty_type))
                    {
                        old_leader.duty = guild_base_data.duty_infos[new_duty_type];
                    }
                }

                GuildMember new_leader = guild_members.Find(item => { return item.id == new_leader_id; });
                if (new_leader)
                {
                    new_leader.duty_type = GuildDutyType.HuiZhang;
                    if (guild_base_data.duty_infos.ContainsKey(GuildDutyType.HuiZhang))
                    {
                        new_leader.duty = guild_base_data.duty_infos[GuildDutyType.HuiZhang];
                    }
                }

            }
            if (player_guild)
            {
                player_guild.leader_id = new_leader_id;
                player_guild.leader_name = new_leader_name;
            }
        }
    }

    /// <summary>
    /// Answer to the "join this battle?" question: OK opens the battle configuration GUI for the
    /// stored activity, and either choice closes the question.
    /// </summary>
    public class JoinGuildBattleEvent : IGUIEvent
    {
        private GuildActivity activity = null;

        public JoinGuildBattleEvent(GuildActivity activity)
        {
            this.activity = activity;
        }


        public void ProcessOK() 
        {
            Control.guiManager.OpenGUI(new BattleConfigGUI(new GuildBattleConfigEvent(activity)));
            Control.guiManager.CloseGUI(GUITag.tagQuestionGUI);
        }
        public void ProcessCancel() 
        {
            Control.guiManager.CloseGUI(GUITag.tagQuestionGUI);
        }
    }

    /// <summary>
    /// Answer to an invitation question: OK sends an agreement and Cancel a refusal through
    /// AnswerInviteJoinGuildEvent, using the guild and inviter stored when the question opened.
    /// Each then closes the question.
    /// </summary>
    public class InviteJoinGuildAskEvent : IGUIEvent
    {
        private long guild_id;
        private string guild_name;
        private int invite_id;
        private string invite_name;

        public InviteJoinGuildAskEvent(long guild_id, string guild_name, int invite_id, string invite_name)
        {
            this.guild_id = guild_id;
            this.guild_name = guild_name;
            this.invite_id = invite_id;
            this.invite_name = invite_name;
        }

        public void ProcessOK()
        {
            AnswerInviteJoinGuildEvent(true, guild_id, invite_id, MessageCode.INVITE_AGREE);
            Control.guiManager.CloseGUI(GUITag.tagQuestionGUI);
        }
        public void ProcessCancel()
        {
            AnswerInviteJoinGuildEvent(true, guild_id, invite_id, MessageCode.INVITE_REFUSE);
            Control.guiManager.CloseGUI(GUITag.tagQuestionGUI);
        }
    }

    /// <summary>
    /// Answer to a join offer for a home activity: OK sends LoginGuildHome with the stored activity
    /// type, and either choice closes the question.
    /// </summary>
    public class JoinActivityAskEvent : IGUIEvent
    {
        private short activity_type = -1;
        public JoinActivityAskEvent(short activity_type)
        {
            this.activity_type = activity_type;
        }
        public void ProcessOK()
        {
            LoginGuildHome(true, activity_type);
            Control.guiManager.CloseGUI(GUITag.tagQuestionGUI);
        }
        public void ProcessCancel()
        {
            Control.guiManager.CloseGUI(GUITag.tagQuestionGUI);
        }
    }

    /// <summary>
    /// Number pad for using a guild item: the player picks from 1 to the count given at
    /// construction. OK sends UseGuildProp for the stored item guid.
    /// </summary>
    public class UsePropEvent : INumPadEvent
    {
        long lPropsGuid;

        int iMaxCount;
        public UsePropEvent(long guid, int iMaxCount)
        {
            this.lPropsGuid = guid;
            this.iMaxCount = iMaxCount;
        }
        public int CalculationMax()
        {
            return iMaxCount;
        }
        public int CalculationMin()
        {
            return 1;
        }
        public void ProcessOK(int inputNum)
        {
            // The chosen number is cast to short, as the request's wire format expects.
            UseGuildProp(true, lPropsGuid, (short)inputNum);
        }
        public void ProcessCancel() { }
    }
}

/*
 * Client-side guild data: configuration (duties, creation, impeachment and bet tiers), the guild
 * itself, members, flags, benefits, treasury items and logs, facilities, activities and battle
 * participants. Most of these classes define an implicit bool conversion that is true for any
 * non-null reference, so callers can write if (guild) instead of a null check, as
 * GuildBenefit.can_get does with GuildManager.PlayerGuild. Icons are loaded lazily on first access
 * through Resource.GetIcon and released through Resource.FreeIcon, with a loaded flag so each load
 * is freed only once. GuildTreasuryLog builds and caches its text, then wraps it in a MessageView
 * that is rebuilt only when the requested width changes.
 */
using ComponentEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GuildBaseData
{
    /// <summary>
    /// One GuildDuty per duty type, each carrying its own authority list.
    /// </summary>
    public Dictionary<GuildDutyType, GuildDuty> duty_infos = new Dictionary<GuildDutyType, GuildDuty>();

    //建立公会
    public short create_guild_lv_req;
    public byte create_guild_value_type_req;
    public int create_guild_value_count_req;
    public short create_need_responders_num;
    public float change_camp_need_responders_scale;

    //入城区公会加入
    public short join_guild_lv_req;

    //弹劾会长
    public byte impeach_days_req;
    public EnumManager.EnumEconomicValue impeach_value_type_req;
    public int impeach_value_count_req;

    //赌注击鲸
    public List<GuildBetLevel> bet_levels = new List<GuildBetLevel>();
    public string desc;
    public EnumManager.EnumEconomicValue bet_value_type;
    public float bet_win_odds;
    public float bet_lose_odds;
}

public class GuildBetLevel
{
    public short role_level_req;
    public int bet_value_count;
}

public class GuildDuty
{
    public GuildDutyType type;
    public string name;
    public string authority;
    public byte level;
    public List<GuildAuthority> authorities = new List<GuildAuthority>();

    /// <summary>
    /// Lets a GuildDuty be used directly as a condition; it is true exactly when the reference is
    /// not null.
    /// </summary>
    public static implicit operator bool(GuildDuty exists)
    {
        return exists != null;
    }
}

public class GuildInfo
{
    public long id = -1;

    public string name = string.Empty;

    public byte camp;

    public short level;

    public int store_npc_id;

    //命令院NPC
    public int spa_npc_id = 1631000104;

    public short totle_members_num;
    public short current_members_num;

    public int current_exp;
    public int upgrade_need_exp;

    public int gold_coin_num;
    public int silver_coin_num;

    public int force_value;

    public string notice;

    public short rank;

    public short need_active_value;
    public short current_active_value;

    public short need_depression_days;
    public short current_depression_days;

    public int flag_id;
    public string flag_name;
    public string flag_icon_file;
    private bool is_loaded;
    private Texture2D flag_icon;
    /// <summary>
    /// Loads on the first get and caches the result even when it is null, because is_loaded is set
    /// either way, so a missing icon is not requested again until FreeIcon clears the flag.
    /// </summary>
    public Texture2D FlagIcon
    {
        get
        {
            if (!is_loaded)
            {
                flag_icon = Resource.GetIcon(flag_icon_file);
                is_loaded = true;
            }
            return flag_icon;
        }
    }
    /// <summary>
    /// Frees only after a load has happened, then clears the flag so the next FlagIcon get loads
    /// again; a second call in a row does nothing.
    /// </summary>
    public void FreeIcon()
    {
        if (is_loaded)
        {
            Resource.FreeIcon(flag_icon_file);
            flag_icon = null;
            is_loaded = false;
        }
    }

    public byte total_land_num;
    public byte current_land_num;

    public int plunder_num;

    public int change_camp_cd;
    public int change_camp_deadline;
    public short change_camp_agree_num;
    public bool is_agree_change_camp = false;

    public int player_join_days;
    public int leader_id;
    public string leader_name;

    public bool is_appled = false;

    /// <summary>
    /// Same non-null test as the other guild classes, used as !GuildManager.PlayerGuild in
    /// GuildBenefit.can_get.
    /// </summary>
    public static implicit operator bool(GuildInfo exists)
    {
        return exists != null;
    }

    public int get_data_time;
}

public class GuildCreateEvent
{
    public long id = -1;
    public string name;
    public byte camp;
    public int creator_id;
    public string creator_name;
    public short need_responders_num;
    public short current_responders_num;
    public int create_deadline;

    public static implicit operator bool(GuildCreateEvent exists)
    {
        return exists != null;
    }

    public int get_data_time;
}

public class GuildMember
{
    public int id;
    public string name;
    public byte profession;
    public byte vip_lv;
    public short level;
    public GuildDutyType duty_type;
    public GuildDuty duty;
    public short rank;
    public int force_value;
    public int contribution_value;
    public bool is_online;
    public int join_days;
    public int last_login_days;
    public string apply_time;

    public static implicit operator bool(GuildMember exists)
    {
        return exists != null;
    }
}

public class GuildFlag : IconObject
{
    public int id;
    public string name;
    public long owner_guild_id;
    public string owner_guild_name;
    public int need_plunder_num;
    public byte need_cost_type;
    public int need_cost_num;
    public int buff_id = -1;
    public string buff_name;
    public string buff_icon_file;
    private bool is_buff_loaded;
    private Texture2D buff_icon;
    /// <summary>
    /// Same lazy, load-once pattern as IconObject.Icon, tracked by its own flag for the buff icon
    /// file.
    /// </summary>
    public Texture2D BuffIcon
    {
        get
        {
            if (!is_buff_loaded)
            {
                buff_icon = Resource.GetIcon(buff_icon_file);
                is_buff_loaded = true;
            }
            return buff_icon;
        }
    }
    public string buff_desc;

    /// <summary>
    /// Releases the inherited main icon through base.FreeIcon, then the buff icon if it was loaded,
    /// so both textures share one release call.
    /// </summary>
    public override void FreeIcon()
    {
        base.FreeIcon();
        if (is_buff_loaded)
        {
            Resource.FreeIcon(buff_icon_file);
            buff_icon = null;
            is_buff_loaded = false;
        }
    }

    public static implicit operator bool(GuildFlag exists)
    {
        return exists != null;
    }
}

public class GuildBenefit : IconObject
{
    public GuildBenefitType type;
    public string name;
    public string desc;
    public string context;

    public short guild_level_req;
    public short join_days_req;
    public bool can_get
    {
        get
        {
            // The guild checks come first and short-circuit, so level and join days are only read
            // once PlayerGuild is non-null. Dividends and LandYields then need get_flag 1 and at
            // least one positive coin count; SPA and Treasury need get_flag 1 only; any other type
            // is false. Example: Dividends with get_flag 1, gold 0 and silver 50 can be claimed;
            // with both coin counts at 0 it cannot.
            if (!GuildManager.PlayerGuild || GuildManager.PlayerGuild.level < guild_level_req || GuildManager.PlayerGuild.player_join_days < join_days_req)
            {
                return false;
            }
            switch (type)
            {
                case GuildBenefitType.Dividends:
                case GuildBenefitType.LandYields:
                    return get_flag == 1 && (gold_coin_num > 0 || silver_coin_num > 0);
                case GuildBenefitType.SPA:
                    return get_flag == 1;
                case GuildBenefitType.Treasury:
                    return get_flag == 1;
            }
            return false;
        }
    }

    public static implicit operator bool(GuildBenefit exists)
    {
        return exists != null;
    }

    public byte open_state;
    public byte get_flag;
    public int gold_coin_num;
    public int silver_coin_num;
}

public class GuildTreasuryItem : IconObject
{
    public int id;
    public string name;
    public byte quality;
    public int num;

    //0多归会长 1多归自己 2多归平均
    public byte rare_flag;
}

public class GuildTreasuryLog
{
    public GuildTreasuryLogFlag flag;

    public GuildTreasuryIncomeType income_type;

    public long obj_id;
    public string obj_name;
    private string content;
    public string Content
    {
        get
        {
            // Built on the first read and cached: the header depends on flag and, for Income, on
            // income_type, and the item list is appended after it. Later changes to flag, obj_name
            // or treasury_items do not alter an already built text. An income type with no case
            // starts from null, which string concatenation treats as empty.
            if (content == null)
            {
                switch (flag)
                {
                    case GuildTreasuryLogFlag.Income:
                        switch (income_type)
                        {
                            case GuildTreasuryIncomeType.HomeRob:
                                content = string.Format("系统:成功掠夺{0}公会家园,宝库新增", ChatMessage.GuildString(obj_id, obj_name));
                                break;
                            case GuildTreasuryIncomeType.HomeBoss:
                                content = string.Format("系统:成功击杀家园BOSS,宝库新增");
                                break;
                            case GuildTreasuryIncomeType.ResitRobber:
                                content = string.Format("系统:成功击退家园强盗,宝库新增");
                                break;
                            case GuildTreasuryIncomeType.Land:
                                content = string.Format("系统:领地今日发现");
                                break;
                            case GuildTreasuryIncomeType.Arena:
                                content = string.Format("系统:赢得一场龙争虎斗胜利,宝库新增");
                                break;
                            case GuildTreasuryIncomeType.ArenaCS:
                                content = string.Format("系统:赢得一场群龙盛宴胜利,宝库新增");
                                break;
                            case GuildTreasuryIncomeType.Mine:
                                content = string.Format("系统:家园矿洞产出");
                                break;
                        }
                        break;
                    case GuildTreasuryLogFlag.DrawLottery:
                        content = string.Format("系统:{0}幸运地抽走了", ChatMessage.PlayerString(obj_id, obj_name));
                        break;
                    case GuildTreasuryLogFlag.RobByGuild:
                        content = string.Format("系统:公会宝库被{0}公会洗劫,损失:", ChatMessage.GuildString(obj_id, obj_name));
                        break;
                    case GuildTreasuryLogFlag.RobByMonster:
                        content = string.Format("系统:公会宝库被强盗洗劫,损失:");
                        break;
                }
                for (int i = 0; i < treasury_items.Count; i++)
                {
                    // Ids below 128 are economic values: the count is followed by the name from
                    // EnumManager.strEnumEconomicValue, colored by quality. Ids of 128 and up are
                    // items, shown as a prop link followed by x and the count. Example: id 2001
                    // with num 2 gives the item link then "x2".
                    if (treasury_items[i].id < 128)
                    {
                        content += ChatMessage.ColorString(CommonText.textColors[treasury_items[i].quality], string.Format("{0}{1}", treasury_items[i].num, EnumManager.strEnumEconomicValue[treasury_items[i].id]));
                    }
                    else
                    {
                        content += ChatMessage.PropString(-1, treasury_items[i].name, treasury_items[i].id, treasury_items[i].quality) + "x" + treasury_items[i].num;
                    }
                    // A comma goes between entries only, never after the last one.
                    if (i != treasury_items.Count - 1)
                    {
                        content += ",";
                    }
                }
            }
            return content;
        }
    }

    public List<GuildTreasuryItem> treasury_items = new List<GuildTreasuryItem>();

    /// <summary>
    /// Width the cached view was built for; the initial -1 never matches a width View accepts,
    /// since widths of zero or less are rejected.
    /// </summary>
    private float line_width = -1;

    private MessageView content_view;
    /// <summary>
    /// Returns null for a width of zero or less. Otherwise it reuses content_view unless none
    /// exists yet or the width differs from the last build, in which case it wraps Content in a
    /// system-channel ChatMessage with senderID -1 and lays it out at line_width minus the style's
    /// font size. Example: with a font size of 18, View(300) lays out at 282, and a second
    /// View(300) returns that same object.
    /// </summary>
    public MessageView View(float line_width)
    {
        if (line_width <= 0)
        {
            return null;
        }
        if (content_view == null || this.line_width != line_width)
        {
            ChatMessage message = new ChatMessage();
            message.channel = ChatMessageChannel.EMSGTYPE_SYSTEM;
            message.messageText = Content;
            message.senderID = -1;

            content_view = ChatSystemGUI.GenerateMessageView(message, line_width - CommonText.str18leftStyles[0].fontSize, false, false, false, null, CommonText.str18leftStyles[0]);
            this.line_width = line_width;
        }

        return content_view;
    }
}

public class GuildFacility : IconObject
{
    public GuildFacilityType type;
    public string name;
    public short level;
    public string desc;

    //规定：以下值为-1表示该属性当前等级不具有
    public int max_hp = -1;
    public int attack_value = -1;
    public int defend_value = -1;

    //规定：以下值为-1表示当前等级已满级
    public short upgrade_guild_lv_req = -1;
    public byte upgrade_cost_type = 1;
    public int upgrade_cost_count;
    public int next_max_hp = -1;
    public int next_attack_value = -1;
    public int next_defend_value = -1;
}

public class GuildActivity : IconObject
{
    public GuildActivityType type;
    public string name;
    public short guild_level_req;
    public byte join_days_req;
    public string open_time_desc;
    public string desc;
    public string content;
    public List<Reward> rewards = new List<Reward>();

    //0:未开;1:正在倒计时;2:正在战斗
    public byte state;
    public float battle_ready_time;
    public float get_ready_time;


    /// <summary>
    /// Frees the inherited main icon, then every reward whose texIcon is set, clearing texIcon so a
    /// repeated call skips it.
    /// </summary>
    public override void FreeIcon()
    {
        base.FreeIcon();
        for (int i = 0; i < rewards.Count; i++)
        {
            if (rewards[i].texIcon)
            {
                Resource.FreeIcon(rewards[i].strIcon);
                rewards[i].texIcon = null;
            }
        }
    }

    public bool is_self_joined;

    public BattleState battle_state = BattleState.Ended;

    public short team_max_player = 30;

    public List<BattlePlayer> self_teams = new List<BattlePlayer>();

    public long enemy_guild_id = -1;
    public string enemy_guild_name = string.Empty;
    public int enemy_server_id = -1;
    public string enemy_server_name = string.Empty;
    public List<BattlePlayer> enemy_teams = new List<BattlePlayer>();

    /// <summary>
    /// Counts down from a snapshot: battle_ready_time minus the Time.time elapsed since
    /// get_ready_time, clamped at 0. Example: 60 stamped at Time.time 100 gives 45 at 115 and 0
    /// from 160 on.
    /// </summary>
    public float BattleStartLeftTime { get { return Mathf.Max(0, battle_ready_time - (Time.time - get_ready_time)); } }

    /// <summary>
    /// Adds the elapsed time instead of subtracting it, so it counts up from battle_ready_time: 60
    /// stamped at 100 gives 75 at 115.
    /// </summary>
    public float BattleFightTickCount { get { return Mathf.Max(0, battle_ready_time + (Time.time - get_ready_time)); } }

    /// <summary>
    /// Mission never tips; HomeLoot, HomeBoss, HomeRobber and LandWar tip whenever state is not 0;
    /// Arena and ArenaCS also need battle_state to be Fighting; any other type gives false.
    /// </summary>
    public bool need_tip
    {
        get
        {
            switch (type)
            {
                case GuildActivityType.Mission:
                    return false;
                case GuildActivityType.HomeLoot:
                case GuildActivityType.HomeBoss:
                case GuildActivityType.HomeRobber:
                case GuildActivityType.LandWar:
                    return state != 0;
                case GuildActivityType.Arena:
                case GuildActivityType.ArenaCS:
                    return state != 0 && battle_state == BattleState.Fighting;
                default:
                    return false;
            }
        }
    }

    public static implicit operator bool(GuildActivity exists)
    {
        return exists != null;
    }
}

public class GuildHomeMonster : IconObject
{
    public string name;
    public short level;
    public EMonsterType type;
    public short spa_count_req;
}

public class BattlePlayer
{
    public int id;
    public string name;
    public byte profession;
    public short level;
    public int damage;
    public int hp;
    public int full_hp;
}

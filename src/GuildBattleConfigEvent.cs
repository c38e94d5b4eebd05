/*
 * Adapts one GuildActivity to BattleConfigEvent. Each property reads the activity on every get, so
 * values such as left_start_time stay current; self_title is the one exception and reads the
 * player's own guild instead. Join, leave, open, close and kick requests go through GuildManager
 * tagged with guild_activity.type. Tapping an allied player opens a GameMenuGUI whose chosen label
 * comes back to OnMenuCallBack.
 */
using System.Collections.Generic;

public class GuildBattleConfigEvent : BattleConfigEvent
{
    private GuildActivity guild_activity;

    private static Dictionary<string, int> mu;

    // 构造函数
    public GuildBattleConfigEvent(GuildActivity guild_activity)
    {
        // Every property and request below dereferences this field, so a null activity fails on
        // first use.
        this.guild_activity = guild_activity;
    }

    // 界面标题
    public string gui_title
    {
        get
        {
            return guild_activity.name;
        }
    }

    // 玩法说明
    public string rule_desc
    {
        get
        {
            return guild_activity.content;
        }
    }

    // 比赛状态
    public BattleState state
    {
        get
        {
            return guild_activity.battle_state;
        }
    }

    // 每队玩家数
    public int team_max_player
    {
        get
        {
            return guild_activity.team_max_player;
        }
    }

    // 本方标题
    public string self_title
    {
        get
        {
            // Comes from GuildManager.PlayerGuild, not from the activity.
            return GuildManager.PlayerGuild.name;
        }
    }

    // 本方队伍
    public List<BattlePlayer> self_team
    {
        get
        {
            return guild_activity.self_teams;
        }
    }

    // 本人是否参赛
    public bool is_self_joined
    {
        get
        {
            return guild_activity.is_self_joined;
        }
    }

    // 敌方标题
    public string enemy_title
    {
        get
        {
            return guild_activity.enemy_guild_name;
        }
    }

    // 敌方队伍
    public List<BattlePlayer> enemy_team
    {
        get
        {
            return guild_activity.enemy_teams;
        }
    }

    // 活动开始倒计时
    public float left_start_time
    {
        get
        {
            return guild_activity.BattleStartLeftTime;
        }
    }

    // 交战Tick计时
    public float fight_tick_count
    {
        get
        {
            return guild_activity.BattleFightTickCount;
        }
    }

    // 点击参赛按钮
    public void OnClickJoinBattle()
    {
        GuildManager.JoinGuildTeam(true, guild_activity.type, null);
    }

    // 点击取消参赛按钮
    public void OnClickLeaveBattle()
    {
        GuildManager.LeaveGuildTeam(true, guild_activity.type, null);
    }

    // 打开GUI回调
    public void OnOpenGUI()
    {
        GuildManager.GetGuildTeamInfo(true, guild_activity.type, null);
    }

    // 关闭GUI回调
    public void OnCloseGUI()
    {
        // Only an Ended battle triggers StopGuildTeamInfo on close; in any other state closing the
        // screen sends nothing.
        if (guild_activity.battle_state == BattleState.Ended)
        {
            GuildManager.StopGuildTeamInfo(true, guild_activity.type, null);
        }
    }

    // 点击聊天室按钮
    public void OnClickChat()
    {
        // The guild channel is set before opening, so the window opens on that channel.
        ChatMainGUI.Instance.SetChannel(ChatMessageChannel.EMSGTYPE_GUILD);
        Control.guiManager.OpenGUI(ChatMainGUI.Instance);
    }

    // 点击队友按钮
    public void OnClickPlayer(BattlePlayer player, bool is_enemy)
    {
        // Enemies and the player's own entry get no menu.
        if (player.id != PlayerManager.player.id && !is_enemy)
        {
            List<string> menu_items = new List<string>() { "查看", "聊天", "复制名称" };
            // The kick entry is appended last and only when the guild duty holds KickMember, so
            // the other three entries keep indexes 0 to 2.
            if (GuildManager.PlayerDuty.authorities.Contains(GuildAuthority.KickMember))
            {
                menu_items.Add("踢出");
            }

            Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, player,
                 OnMenuCallBack, menu_items.ToArray()));
        }
    }

    // 弹出菜单回调
    public void OnMenuCallBack(string menu_item, int item_index, object obj)
    {
        // The cast throws if obj is not a BattlePlayer.
        BattlePlayer battle_player = (BattlePlayer)obj;
        // Matching is on the label text, so each case must equal a string built in OnClickPlayer;
        // an unknown label reaches default and does nothing.
        switch (menu_item)
        {
            case "查看":
                // 查看玩家信息
                Control.playerManager.RequestOtherPlayerData(true, battle_player.id, null);
                break;
            case "聊天":
                // 进入私聊
                ChatSystemGUI.SetToPrivateChat(battle_player.id, battle_player.name, battle_player.profession);
                break;
            case "踢出":
                // 踢出帮会队伍
                GuildManager.KickGuildTeam(true, guild_activity.type, battle_player.id, null);
                break;
            case "复制名称":
                // 复制玩家名字
                ChatMainGUI.Instance.InputContent += battle_player.name;
                // The name is appended to any text already in the chat input, then the chat window
                // opens to show it.
                Control.guiManager.OpenGUI(ChatMainGUI.Instance);
                break;
            default:
                break;
        }
    }
}

/*
 * Keeps a client-side cache of leaderboards, leaderboard rows and ranking activities, filled from
 * server messages. Each public method handles both directions: with isReq true it builds and sends
 * a request and ignores the msg argument, and with isReq false it reads the server reply from msg
 * in a fixed field order. Every reply starts with a short status: 0 goes on to parsing, listed
 * failure codes show a red tip and return, and any unlisted value also falls through to parsing.
 * The three static collections are shared state, exposed through the properties and emptied
 * together by Reset.
 */
using System.Collections.Generic;
using UnityEngine;

public static class RankManager
{
    /// <summary>
    /// Top-level boards, each holding its sub-boards; an InitRankBoards reply clears and rebuilds
    /// this list.
    /// </summary>
    static List<RankBoard> all_rankboards = new List<RankBoard>();
    /// <summary>
    /// Rows per sub-board id. A key is added as soon as a request for that id is sent, so the key's
    /// presence also marks the id as already requested.
    /// </summary>
    static Dictionary<int, List<RankData>> all_rankdatas = new Dictionary<int, List<RankData>>();
    /// <summary>
    /// Activities with their reward tiers; an InitRankActivity reply clears and replaces this list.
    /// </summary>
    static List<RankActivity> all_rankactivities = new List<RankActivity>();

    /// <summary>
    /// These properties return the live collections, so callers see later updates and any change
    /// they make alters the cache itself.
    /// </summary>
    public static List<RankBoard> AllRankBoards
    {
        get { return RankManager.all_rankboards; }
    }

    public static Dictionary<int, List<RankData>> AllRankDatas
    {
        get { return RankManager.all_rankdatas; }
    }

    public static List<RankActivity> AllRankAcitivies
    {
        get { return RankManager.all_rankactivities; }
    }

    /// <summary>
    /// Empties all three caches. Because the reserved keys in all_rankdatas are gone too,
    /// GetRankData will send requests again for ids fetched before.
    /// </summary>
    public static void Reset()
    {
        all_rankactivities.Clear();
        all_rankboards.Clear();
        all_rankdatas.Clear();
    }

    /// <summary>
    /// 初始化所有榜单
    /// </summary>
    public static void InitRankBoards(bool isReq, Message msg)
    {
        if (isReq)
        {
            // The request carries no payload; the incoming msg is replaced by a new outgoing
            // message.
            msg = new Message(2600);
            msg.Send();
        }
        else
        {
            switch (msg.GetShort())
            {
                case 0:
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "初始化排行榜失败(错误码:-1)", Color.red));
                    return;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "初始化排行榜失败,服务器错误(错误码:-2)", Color.red));
                    return;
            }

            // Cleared only after a success status, so a failed reply leaves the previous boards in
            // place.
            all_rankboards.Clear();

            // Wire layout: board count, then for each board its name and sub-board count, then for
            // each sub-board its id, name, description and one '|'-joined column header string.
            short rank_board_count = msg.GetShort();
            for (int i = 0; i < rank_board_count; ++i)
            {
                RankBoard rankboard = new RankBoard();
                rankboard.name = msg.GetString();

                short sub_rank_board_count = msg.GetShort();
                for (int j = 0; j < sub_rank_board_count; ++j)
                {
                    SubRankBoard subrankboard = new SubRankBoard();
                    subrankboard.id = msg.GetInt();
                    subrankboard.name = msg.GetString();
                    subrankboard.desc = msg.GetString();
                    // Column titles arrive as one string split on '|', so "A|B|C" gives three
                    // entries, and an empty string gives one empty entry.
                    subrankboard.col_names = new List<string>(msg.GetString().Split('|'));
                    rankboard.sub_rank_boards.Add(subrankboard);
                }

                all_rankboards.Add(rankboard);
            }
        }
    }

    /// <summary>
    /// 获取排行榜数据
    /// </summary>
    public static void GetRankData(bool isReq, int id, Message msg)
    {
        if (isReq)
        {
            // An id already present is either cached or still pending, so each id is requested at
            // most once until Reset.
            if (all_rankdatas.ContainsKey(id))
                return;

            msg = new Message(2601);
            msg.PutInt(id);
            msg.Send();

            // The key is reserved with an empty list right after sending, so a second call before
            // the reply arrives is also suppressed.
            all_rankdatas.Add(id, new List<RankData>());
        }
        else
        {
            switch (msg.GetShort())
            {
                case 0:
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取榜单数据失败(错误码:-1)", Color.red));
                    return;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取榜单数据失败,服务器错误(错误码:-2)", Color.red));
                    return;
            }

            // The reply carries its own id, which overrides the argument; rows go to that id's
            // list, which is created here if no request reserved it.
            id = msg.GetInt();
            List<RankData> ranks = null;
            if (all_rankdatas.ContainsKey(id))
            {
                ranks = all_rankdatas[id];
            }
            else
            {
                ranks = new List<RankData>();
                all_rankdatas.Add(id, ranks);
            }

            // Rows are appended to whatever list is already stored under the id, not swapped in as
            // a new list.
            short count = msg.GetShort();
            for (int i = 0; i < count; ++i)
            {
                RankData rank = new RankData();
                rank.role_id = msg.GetInt();
                rank.role_name = msg.GetString();
                rank.role_camp = msg.GetByte();
                rank.role_profession = msg.GetByte();
                rank.value = msg.GetInt();
                rank.attach_value = msg.GetInt();
                rank.attach_str = msg.GetString();

                ranks.Add(rank);
            }
        }
    }

    /// <summary>
    /// 获取排行活动
    /// </summary>
    public static void InitRankActivity(bool isReq, Message msg)
    {
        if (isReq)
        {
            msg = new Message(2602);
            msg.Send();
        }
        else
        {
            switch (msg.GetShort())
            {
                case 0:
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取排行活动失败(错误码:-1)", Color.red));
                    return;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "获取排行活动失败,服务器错误(错误码:-2)", Color.red));
                    return;
            }

            // As with boards, the list is cleared only on success, so a failed reply keeps the old
            // activities.
            all_rankactivities.Clear();

            // Nested layout: each activity's fields, then its reward tiers (each a rank range
            // followed by its items), then the player's own rank and a claimed-flag byte.
            short count = msg.GetShort();
            for (int i = 0; i < count; ++i)
            {
                RankActivity rank_activity = new RankActivity();

                rank_activity.id = msg.GetInt();
                rank_activity.type = msg.GetShort();
                rank_activity.name = msg.GetString();
                rank_activity.desc = msg.GetString();
                rank_activity.rule = msg.GetString();
                rank_activity.time = msg.GetString();

                short reward_count = msg.GetShort();
                for (int j = 0; j < reward_count; ++j)
                {
                    RankReward reward = new RankReward();

                    // The tier's rank bounds are stored exactly as sent; nothing here checks their
                    // order.
                    reward.min_rank = msg.GetShort();
                    reward.max_rank = msg.GetShort();

                    short item_count = msg.GetShort();
                    for (int k = 0; k < item_count; ++k)
                    {
                        Reward rewardItem = new Reward();
                        rewardItem.iType = msg.GetByte();
                        rewardItem.id = msg.GetInt();
                        rewardItem.iNum = msg.GetInt();
                        rewardItem.strName = msg.GetString();
                        rewardItem.strIcon = msg.GetString();
                        rewardItem.iQuality = msg.GetByte();
                        rewardItem.iPlayerLevel = msg.GetShort();
                        rewardItem.strDes = msg.GetString();

                        reward.rewards.Add(rewardItem);
                    }

                    rank_activity.reward.Add(reward);
                }

                rank_activity.player_rank = msg.GetInt();
                // Only a byte equal to 1 counts as already claimed; every other value reads as
                // false.
                rank_activity.collected_reward = msg.GetByte() == 1;

                all_rankactivities.Add(rank_activity);
            }
        }
    }

    /// <summary>
    /// 领取活动奖励
    /// </summary>
    public static void CollectActivityReward(bool isReq, int acitvity_id, Message msg)
    {
        if (isReq)
        {
            msg = new Message(2603);
            msg.PutInt(acitvity_id);
            msg.Send();
        }
        else
        {
            switch (msg.GetShort())
            {
                case 0:
                    // Success shows a tip and breaks out to apply the reply payload; every listed
                    // failure code returns before reading further.
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "领取成功"));
                    break;
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "领取奖励失败(错误码:-1)", Color.red));
                    return;
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "领取奖励失败,服务器错误(错误码:-2)", Color.red));
                    return;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "领取奖励失败,背包已满", Color.red));
                    return;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "领取奖励失败,该奖励已领取", Color.red));
                    return;
                case -5:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2, "领取奖励失败,奖励为空", Color.red));
                    return;
            }

            // 服务器领取奖励成功,客户端更新数据
            acitvity_id = msg.GetInt();
            // Each entry is a byte economic-value type and an int amount, applied to the player in
            // the order received.
            short count = msg.GetShort();
            for (int i = 0; i < count; ++i)
            {
                byte type = msg.GetByte();
                int value = msg.GetInt();
                PlayerManager.player.AddOrReduceEconomicValue((EnumManager.EnumEconomicValue)type, value, 3);
            }

            // The matching cached activity is marked as claimed. If the list was cleared or never
            // loaded, only a debug log is written, and the currency changes above still stand.
            RankActivity rank_activity = all_rankactivities.Find(item => item.id == acitvity_id);
            if (rank_activity == null)
            {
                Debuger.Log(string.Format("客户端未找到ID为{0}的排行活动数据",acitvity_id));
                return;
            }

            rank_activity.collected_reward = true;
        }
    }
}

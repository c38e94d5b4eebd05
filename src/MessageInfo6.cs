/*
 * Holds short request and reply codes for arena, fashion, dig, horde and other features, grouped
 * by region. Each S2C reply equals its C2S request plus 10000, e.g. 1500 and 11500. Several
 * requests sit outside the range named by their region, namely 1203, 1204, 1022 and 1023, and
 * their replies still follow the same +10000 rule. A code added to one region must not reuse a
 * value from another region or from the sibling MessageInfo classes.
 */
using UnityEngine;

public class MessageInfo6
{
    #region 4:GameService,9:copy -> 2056-2062

    //登陆乱斗场地活动
    public const short C2S_GET_LEITAI_INFO = 2056;
    /// <summary>
    /// Requests here climb by one from 2056 to 2062 without gaps.
    /// </summary>
    public const short C2S_NOTIFY_SIGNUP_LEITAI = 2057;
    public const short C2S_SIGNUP_LEITAI = 2058;
    public const short C2S_NOTIFY_JOIN_LEITAI = 2059;
    public const short C2S_JOIN_LEITAI = 2060;
    public const short C2S_LEITAI_FIGHT_RESULT = 2061;
    public const short C2S_EXIT_LEITAI = 2062;
    
    //使用替身符
    public const short C2S_USE_TISHEN = 1204;

    /// <summary>
    /// Replies list the same seven steps in the same order, each at request + 10000.
    /// </summary>
    public const short S2C_GET_LEITAI_INFO = 12056;
    public const short S2C_NOTIFY_SIGNUP_LEITAI = 12057;
    public const short S2C_SIGNUP_LEITAI = 12058;
    public const short S2C_NOTIFY_JOIN_LEITAI = 12059;
    public const short S2C_JOIN_LEITAI = 12060;
    public const short S2C_LEITAI_FIGHT_RESULT = 12061;
    public const short S2C_EXIT_LEITAI = 12062;
    /// <summary>
    /// Pairs with C2S_USE_TISHEN at 1204, which lies outside the 2056-2062 block it is grouped
    /// with.
    /// </summary>
    public const short S2C_USE_TISHEN = 11204;
    #endregion

    #region 4:GameService,15:arena -> 1500-1512

    /// <summary>
    /// Thirteen arena requests fill 1500-1512 with no gaps.
    /// </summary>
    public const short C2S_GET_ARENA_INFO = 1500;
    public const short C2S_CREATE_ARENA = 1501;
    public const short C2S_LEAVE_ARENA = 1502;
    public const short C2S_INVITE_ARENA = 1503;
    public const short C2S_REPLY_INVITE_ARENA = 1504;
    public const short C2S_FORCE_LEAVE_ARENA = 1505;
    public const short C2S_TRANSFER_ARENA_LEADER = 1506;
    public const short C2S_SYNC_ARENA_INFO = 1507;
    public const short C2S_MATCH_ARENA = 1508;
    public const short C2S_NOTIFY_JOIN_ARENA_FIGHT = 1509;
    public const short C2S_JOIN_ARENA_FIGHT = 1510;
    public const short C2S_REPORT_ARENA_RESULT = 1511;
    public const short C2S_NOTIFY_ARENA_JINJI = 1512;
    //直接使用竞技场勋章
    public const short C2S_USE_JIFEN_SHANGXIAN = 1203;

    public const short S2C_GET_ARENA_INFO = 11500;
    public const short S2C_CREATE_ARENA = 11501;
    public const short S2C_LEAVE_ARENA = 11502;
    public const short S2C_INVITE_ARENA = 11503;
    public const short S2C_REPLY_INVITE_ARENA = 11504;
    public const short S2C_FORCE_LEAVE_ARENA = 11505;
    public const short S2C_TRANSFER_ARENA_LEADER = 11506;
    public const short S2C_SYNC_ARENA_INFO = 11507;
    public const short S2C_MATCH_ARENA = 11508;
    public const short S2C_NOTIFY_JOIN_ARENA_FIGHT = 11509;
    public const short S2C_JOIN_ARENA_FIGHT = 11510;
    public const short S2C_REPORT_ARENA_RESULT = 11511;
    public const short S2C_NOTIFY_ARENA_JINJI = 11512;
    /// <summary>
    /// Pairs with C2S_USE_JIFEN_SHANGXIAN at 1203, outside the 1500-1512 arena range.
    /// </summary>
    public const short S2C_USE_JIFEN_SHANGXIAN = 11203;
    #endregion

    #region 4:GameService,14:clothing -> 1700-1706

    public const short C2S_GET_FASHION_INFO = 1700;
    public const short C2S_COMPOSITE_FASHION = 1701;
    public const short C2S_STRENGTHEN_FASHION = 1702;
    public const short C2S_CHANGE_FASHION = 1703;
    public const short C2S_DELETE_FASHION = 1704;
    public const short C2S_USE_FASHION = 1705;
    public const short C2S_SPLIT_FASHION = 1706;
    /// <summary>
    /// 1023 lies outside 1700-1706, yet it is grouped with the fashion codes; its reply is 11023.
    /// </summary>
    public const short C2S_FASHION_DRESS_SYN = 1023;

    public const short S2C_GET_FASHION_INFO = 11700;
    public const short S2C_COMPOSITE_FASHION = 11701;
    public const short S2C_STRENGTHEN_FASHION = 11702;
    public const short S2C_CHANGE_FASHION = 11703;
    public const short S2C_DELETE_FASHION = 11704;
    public const short S2C_USE_FASHION = 11705;
    public const short S2C_SPLIT_FASHION = 11706;
    public const short S2C_FASHION_DRESS_SYN = 11023;
    #endregion

    #region 4:GameService,6:money -> 1007-1008,1022
    /// <summary>
    /// The region lists 1007-1008 and 1022, so the third code stands apart from the first two in
    /// value.
    /// </summary>
    public const short C2S_REFRESH_TILI = 1007;
    public const short C2S_BUY_SHUZHI = 1008;
    public const short C2S_GET_BUY_SHUZHI_INFO = 1022;

    public const short S2C_REFRESH_TILI = 11007;
    public const short S2C_BUY_SHUZHI = 11008;
    public const short S2C_GET_BUY_SHUZHI_INFO = 11022;
    #endregion

    #region 4:GameService,39:hongyunTouzi -> 3700-3701

    /// <summary>
    /// Only two codes here, with replies at 13700 and 13701.
    /// </summary>
    public const short C2S_INIT_INVEST = 3700;
    public const short C2S_GET_INVESTBACK = 3701;

    public const short S2C_INIT_INVEST = 13700;
    public const short S2C_GET_INVESTBACK = 13701;
    #endregion

    #region 4:GameService,27:dig -> 2700-2702

    /// <summary>
    /// Exit is 2701 and dig is 2702, so the numeric order differs from the order a player would use
    /// them.
    /// </summary>
    public const short C2S_INIT_DIG = 2700;
    public const short C2S_EXIT_DIG = 2701;
    public const short C2S_DIG = 2702;

    public const short S2C_INIT_DIG = 12700;
    public const short S2C_EXIT_DIG = 12701;
    public const short S2C_DIG = 12702;
    #endregion

    #region 2408.msgRechargeCardManager -> 2408-2409

    /// <summary>
    /// Replies are 12408 and 12409.
    /// </summary>
    public const short C2S_RECHARGE_CARD_LIST = 2408;
    public const short C2S_GET_RECHARGE_CARD = 2409;

    public const short S2C_RECHARGE_CARD_LIST = 12408;
    public const short S2C_GET_RECHARGE_CARD = 12409;
    #endregion

    #region 4500.msgPrerogativeFubenManager -> 4500-4510

    /// <summary>
    /// Eleven codes fill 4500-4510 for prerogative, wine party, kill monsters and collection
    /// features.
    /// </summary>
    public const short C2S_PREROGATIVE_FUBEN_INIT = 4500;
    public const short C2S_PREROGATIVE_FUBEN_LOGIN = 4501;
    public const short C2S_WINE_PARTY_INIT = 4502;
    public const short C2S_UPDATE_TOAST_TEXT = 4503;
    public const short C2S_WINE_PARTY_RECHARGE = 4504;
    public const short C2S_WINE_PARTY_INVITE = 4505;
    public const short C2S_WINE_PARTY_START = 4506;
    public const short C2S_WINE_PARTY_END = 4507;
    public const short C2S_KILL_MONSTERS_INIT = 4508;
    public const short C2S_COLLECTION_INIT = 4509;
    /// <summary>
    /// This name has no feature prefix, unlike its neighbours; only its value 4510 ties it to this
    /// block.
    /// </summary>
    public const short C2S_GET_AWARDS = 4510;

    public const short S2C_PREROGATIVE_FUBEN_INIT = 14500;
    public const short S2C_PREROGATIVE_FUBEN_LOGIN = 14501;
    public const short S2C_WINE_PARTY_INIT = 14502;
    public const short S2C_UPDATE_TOAST_TEXT = 14503;
    public const short S2C_WINE_PARTY_RECHARGE = 14504;
    public const short S2C_WINE_PARTY_INVITE = 14505;
    public const short S2C_WINE_PARTY_START = 14506;
    public const short S2C_WINE_PARTY_END = 14507;
    public const short S2C_KILL_MONSTERS_INIT = 14508;
    public const short S2C_COLLECTION_INIT = 14509;
    public const short S2C_GET_AWARDS = 14510;
    #endregion

    #region 3800.msgHordeManager,3803.msgHordeVoteManager,3805.msgHordeWelfareManager,3806.msgHordeTreasureManager -> 3800-3808

    /// <summary>
    /// The nine codes 3800-3808 run without gaps even though the region spans several managers.
    /// </summary>
    public const short C2S_INIT_HORDE = 3800;
    public const short C2S_JOIN_HORDE = 3801;
    public const short C2S_TRANSFER_HORDE = 3802;
    public const short C2S_HORDE_VOTE_INIT = 3803;
    public const short C2S_HORDE_VOTE = 3804;
    public const short C2S_HORDE_WELFARE_INIT = 3805;
    public const short C2S_HORDE_TREASURE_INIT = 3806;
    public const short C2S_HORDE_SWEEPSTAKE = 3807;
    public const short C2S_HORDE_ACTIVITY_INIT = 3808;

    /// <summary>
    /// Replies mirror the requests at 13800-13808.
    /// </summary>
    public const short S2C_INIT_HORDE = 13800;
    public const short S2C_JOIN_HORDE = 13801;
    public const short S2C_TRANSFER_HORDE = 13802;
    public const short S2C_HORDE_VOTE_INIT = 13803;
    public const short S2C_HORDE_VOTE = 13804;
    public const short S2C_HORDE_WELFARE_INIT = 13805;
    public const short S2C_HORDE_TREASURE_INIT = 13806;
    public const short S2C_HORDE_SWEEPSTAKE = 13807;
    public const short S2C_HORDE_ACTIVITY_INIT = 13808;
    #endregion
}

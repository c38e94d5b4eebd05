/// <summary>
/// Holds short message codes, each either a C2S request or an S2C reply, grouped into regions by
/// feature. Every pair follows one rule: the S2C value is the C2S value plus 10000, so 507 answers
/// with 10507 and 6402 with 16402. Because the type is short, that rule only fits requests up to
/// 22767, since 22767 + 10000 = 32767 is the largest short. S2C_NPC_TALK is the one code here
/// without a paired request. No value repeats across MessageInfo5, MessageInfo6 and MessageInfo7,
/// so a new code should be checked against all three.
/// </summary>
public class MessageInfo5
{
    #region 20.signTable -> 507-512

    public const short C2S_CHECK_NETWORK = 507;
    public const short S2C_CHECK_NETWORK = 10507;

    /// <summary>
    /// 508 and 509 fall inside the 507-512 range of this region but no constant here uses them.
    /// </summary>
    public const short C2S_BINDING_ACCOUNT = 510;
    public const short C2S_UNBINDING_ACCOUNT = 511;
    /// <summary>
    /// The binding replies are 510 + 10000 and 511 + 10000.
    /// </summary>
    public const short S2C_BINDING_ACCOUNT = 10510;
    public const short S2C_UNBINDING_ACCOUNT = 10511;

    #endregion

    #region 1007.msgChargeHandlerManager,1008.msgGemHandlerManager -> 1009-1011

    public const short C2S_GET_RECHARGE_LIST = 1009;
    public const short C2S_GET_RECHARGE_ORDER = 1010;
    public const short C2S_SYNC_ZUANSHI = 1011;

    public const short S2C_GET_RECHARGE_LIST = 11009;
    public const short S2C_GET_RECHARGE_ORDER = 11010;
    public const short S2C_SYNC_ZUANSHI = 11011;

    #endregion

    #region 1420.msgTaskHandlerManager -> 1420-1424,1426-1427
    public const short C2S_TASK_INIT = 1420;
    public const short C2S_TASK_ACCEPT = 1421;
    public const short C2S_TASK_EVENT = 1422;
    public const short C2S_TASK_SYNC_EVENT = 1423;
    public const short C2S_TASK_FINISH = 1424;
    /// <summary>
    /// 1425 is skipped in both directions, so daily award pairs 1426 with 11426.
    /// </summary>
    public const short C2S_TASK_DAILY_AWARD = 1426;
    public const short C2S_TASK_REFRESH_COMPETE = 1427;


    public const short S2C_TASK_INIT = 11420;
    public const short S2C_TASK_ACCEPT = 11421;
    public const short S2C_TASK_EVENT = 11422;
    public const short S2C_TASK_SYNC_EVENT = 11423;
    public const short S2C_TASK_FINISH = 11424;
    public const short S2C_TASK_DAILY_AWARD = 11426;
    public const short S2C_TASK_REFRESH_COMPETE = 11427;
    #endregion

    #region ClsHeroSoulHandlerManager -> 1600-1604

    public const short C2S_HEROSOUL_INIT = 1600;
    public const short C2S_HEROSOUL_CHANGE_VALUE = 1601;
    public const short C2S_HEROSOUL_DRAG_SKILL = 1602;
    public const short C2S_HEROSOUL_SWALLOW = 1603;
    public const short C2S_HEROSOUL_ACTIVATE = 1604;

    public const short S2C_HEROSOUL_INIT = 11600;
    public const short S2C_HEROSOUL_CHANGE_VALUE = 11601;
    public const short S2C_HEROSOUL_DRAG_SKILL = 11602;
    public const short S2C_HEROSOUL_SWALLOW = 11603;
    public const short S2C_HEROSOUL_ACTIVATE = 11604;
    #endregion

    #region Gm -> 4000-4002
    public const short C2S_GM_INIT_CMD_LIST = 4000;
    public const short C2S_GM_EXEC_CMD = 4001;

    public const short S2C_GM_INIT_CMD_LIST = 14000;
    public const short S2C_GM_EXEC_CMD = 14001;

    /// <summary>
    /// Feedback shares the 4000 block with the GM codes and keeps the same +10000 reply rule.
    /// </summary>
    public const short C2S_FEEDBACK = 4002;
    public const short S2C_FEEDBACK = 14002;

    #endregion


    #region 4700.physical -> 4700-4701

    public const short C2S_RESOURCE_INIT = 4700;
    public const short C2S_RESOURCE_RECEIVE_REWARD = 4701;

    public const short S2C_RESOURCE_INIT = 14700;
    public const short S2C_RESOURCE_RECEIVE_REWARD = 14701;

    #endregion

    #region rechargeAward -> 4900-4903,4905

    public const short C2S_RECHARGE_AWARDS_INIT = 4900;
    public const short C2S_RECHARGE_AWARDS_GET_AWARDS = 4901;
    public const short C2S_RECHARGE_AWARDS_NOTIFY = 4902;
    public const short C2S_RECHARGE_AWARDS_RANKING = 4903;
    /// <summary>
    /// 4904 is left unassigned, so the consume pair sits at 4905 and 14905.
    /// </summary>
    public const short C2S_RECHARGE_AWARDS_CONSUME = 4905;


    public const short S2C_RECHARGE_AWARDS_INIT = 14900;
    public const short S2C_RECHARGE_AWARDS_GET_AWARDS = 14901;
    public const short S2C_RECHARGE_AWARDS_NOTIFY = 14902;
    public const short S2C_RECHARGE_AWARDS_RANKING = 14903;
    public const short S2C_RECHARGE_AWARDS_CONSUME = 14905;
    #endregion

    #region 12109[ClsNpc] -> 12109

    /// <summary>
    /// The only code in this class with no request partner; 12109 - 10000 = 2109, and no C2S
    /// constant here has that value.
    /// </summary>
    public const short S2C_NPC_TALK = 12109;
    #endregion

    #region 顽元秘药 mystery->6400-6402

    public const short C2S_INIT_MYSTERY = 6400;
    public const short C2S_REFRESH_MYSTERY = 6401;
    public const short C2S_BUY_ITEM_MYSTERY = 6402;

    public const short S2C_INIT_MYSTERY = 16400;
    public const short S2C_REFRESH_MYSTERY = 16401;
    public const short S2C_BUY_ITEM_MYSTERY = 16402;

    #endregion

    #region 每日活动

    /// <summary>
    /// 4400 lies between the 4000 and 4700 blocks even though it is declared last; declaration
    /// order has no effect on const values.
    /// </summary>
    public const short C2S_SCHEDULE_INIT = 4400;
    public const short C2S_ACTIVITY_NOTIFY = 4401;

    public const short S2C_SCHEDULE_INIT = 14400;
    public const short S2C_ACTIVITY_NOTIFY = 14401;

    #endregion
}

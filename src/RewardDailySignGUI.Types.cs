/// <summary>
/// RewardDailySignGUI button events.
/// </summary>
public enum EnumRewardDailySignEvent
{
    /// <summary>
    /// Each value is the event id that one RewardDailySignGUI button reports; the comments name the
    /// buttons.
    /// </summary>
    SignEvent = 0,                          //签到
    BuQianEvent = 1,                        //补签
    ViewDayRewardDetailEvent = 2,           //查看特殊日子的签到礼包
    ExplainEvent = 3,                       //说明
    ViewSeriesDayRewardDetailEvent = 4,     //查看连续登陆对应天数奖励
    GetSeriesDayRewardEvent = 5,            //领取连续登陆奖励
    ViewMonthSignRewardDetailEvent = 6,     //查看本月累计签到对应天数奖励
    GetMonthSignRewardEvent = 7,            //领取本月累计签到奖励
}

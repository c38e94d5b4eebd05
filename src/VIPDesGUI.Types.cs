/// <summary>
/// VIP reward iFlag: 0-已领取 1-可领取 2-不可领取.
/// </summary>
public enum VIPRewardState
{
    GotReward = 0,
    CanGet = 1,
    NotReach = 2,
}

/// <summary>
/// Reward show flags ResourceGUI sends with GetRewardsShowInfo.
/// </summary>
public static class EnumExItemType
{
    /// <summary>资源奖励</summary>
    public const int ItemBase = (int)DailyLoginManager.EnumRewardShow.ziyuanjiangli;
}

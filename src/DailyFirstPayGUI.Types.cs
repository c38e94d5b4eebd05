/// <summary>
/// Activity type key of RechargeAwardsManager.acts.
/// </summary>
public enum DailyType
{
	DAILY_FIRST_PAY = 4,	//每日首冲
}

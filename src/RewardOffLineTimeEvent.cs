/// <summary>
/// Countdown of a missed-activity compensation: when the needed online time is reached, it can be
/// claimed.
/// </summary>
public class RewardOffLineTimeEvent : EventTimer
{
	private int activityId;

	public RewardOffLineTimeEvent(float interval) : base(interval, true)
	{
	}

	public void SetRewardData(int activityId)
	{
		this.activityId = activityId;
	}

	public override void Process()
	{
		if (DailyLoginManager.aOffLineRewards == null)
		{
			return;
		}
		foreach (DailyLoginManager.OffLineRewards reward in DailyLoginManager.aOffLineRewards)
		{
			if (reward != null && reward.iActivityId == activityId && reward.leftTimeEvent == this)
			{
				reward.iFlag = 1;
				reward.leftTimeEvent = null;
				Control.dailyLoginManager.CheckAllRewardState();
				break;
			}
		}
	}
}

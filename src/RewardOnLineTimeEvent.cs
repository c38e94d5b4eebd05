/// <summary>
/// Countdown of an online-reward round: when it runs out, the round can be claimed and the next
/// pending round starts its countdown.
/// </summary>
public class RewardOnLineTimeEvent : EventTimer
{
	private int round;

	public RewardOnLineTimeEvent(float interval) : base(interval, true)
	{
	}

	public void SetRewardData(int round)
	{
		this.round = round;
	}

	public override void Process()
	{
		if (DailyLoginManager.aOnLineRewards == null)
		{
			return;
		}
		foreach (DailyLoginManager.OnLineRewards reward in DailyLoginManager.aOnLineRewards)
		{
			if (reward != null && reward.iOnLineRound == round && reward.leftTimeEvent == this)
			{
				reward.iFlag = 1;
				reward.iOnLineLeftTime = 0;
				reward.leftTimeEvent = null;
				Control.dailyLoginManager.SetCurRoundTiming();
				Control.dailyLoginManager.CheckAllRewardState();
				break;
			}
		}
	}
}

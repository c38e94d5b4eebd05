/// <summary>
/// Countdown of the multi-reward event; MultipleRewardsGUI shows its time left.
/// </summary>
public class MultipleRewardsLimitTimeEvent : EventTimer
{
	public MultipleRewardsLimitTimeEvent(float interval, bool once) : base(interval, once)
	{
	}
}

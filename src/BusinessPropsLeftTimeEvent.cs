/// <summary>
/// Countdown of a store or auction good (time on sale, purchase-limit refresh, listing time); the
/// windows show the time left and the expired text at 0.
/// </summary>
public class BusinessPropsLeftTimeEvent : EventTimer
{
	public BusinessPropsLeftTimeEvent(float interval, bool once) : base(interval, once)
	{
	}
}

/// <summary>
/// Time until stamina refreshes: when it runs out, the new stamina is asked for.
/// </summary>
public class TiLiRefreshLimitTimeEvent : EventTimer
{
	public TiLiRefreshLimitTimeEvent(float interval, bool once) : base(interval, once)
	{
	}

	public override void Process()
	{
		// A zero time means nothing to wait for; asking again would only bring another zero.
		if (interval > 0)
		{
			Control.playerManager.HandleRefreshTili(true, null);
		}
	}
}

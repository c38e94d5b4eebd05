/// <summary>
/// Time until the mystery shop's own refresh: when it runs out, the new goods are asked for
/// (refresh type 0, the free one).
/// </summary>
public class MysteryShopTimer : EventTimer
{
	public MysteryShopTimer(float interval, bool once) : base(interval, once)
	{
	}

	public override void Process()
	{
		// A zero time means no refresh is due; asking would only bring another zero.
		if (interval > 0)
		{
			Control.mysteryShopManager.Refresh(true, 0);
		}
	}
}

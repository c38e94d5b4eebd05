/// <summary>
/// Lucky store countdowns: type 0 is the store's closing (the window then shows the next round's
/// countdown), type 1 the next round's opening (the store data is asked for again; a zero time
/// means no round is set).
/// </summary>
public class LuckyStoreTimeEvent : EventTimer
{
	private int type;

	public LuckyStoreTimeEvent(float interval, bool once) : base(interval, once)
	{
	}

	public void SetType(int type)
	{
		this.type = type;
	}

	public override void Process()
	{
		if (type == 0)
		{
			BusinessManager.luckyStoreBaseData.iLeftTime = 0;
		}
		else if (interval > 0)
		{
			Control.businessManager.InitLuckyLotteryData(true, null);
		}
	}
}

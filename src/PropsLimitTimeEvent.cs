/// <summary>
/// Time limit of an item: when it runs out, the server is told the item with that guid expired.
/// </summary>
public class PropsLimitTimeEvent : EventTimer
{
	private long guid;

	public PropsLimitTimeEvent(float interval, bool once) : base(interval, once)
	{
	}

	public void SetPropsGuid(long guid)
	{
		this.guid = guid;
	}

	public override void Process()
	{
		Control.packageManager.PropsTimeOut(true, guid, null);
	}
}

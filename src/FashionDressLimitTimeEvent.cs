/// <summary>
/// Time limit of an outfit: when it runs out, the fashion manager flags the outfit of that slot
/// and id as expired.
/// </summary>
public class FashionDressLimitTimeEvent : EventTimer
{
	private int buwei;
	private int id;

	public FashionDressLimitTimeEvent(float interval, bool once) : base(interval, once)
	{
	}

	public void SetFashionGuid(int buwei, int id)
	{
		this.buwei = buwei;
		this.id = id;
	}

	public override void Process()
	{
		Control.fashionManager.SetFashionFlagByID(buwei, id);
	}
}

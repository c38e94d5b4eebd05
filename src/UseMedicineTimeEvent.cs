/// <summary>
/// Lock of the potion request: when it runs out, a potion may be asked for again even if no reply
/// came.
/// </summary>
public class UseMedicineTimeEvent : EventTimer
{
	public UseMedicineTimeEvent(float interval, bool once) : base(interval, once)
	{
	}

	public override void Process()
	{
		PackageManager.isCanUseMedicine = true;
	}
}

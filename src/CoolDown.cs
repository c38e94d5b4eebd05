/// <summary>
/// Plain data holder: frameNum, status and period, with no behavior.
/// </summary>
public class CoolDown
{
	public int frameNum;
	public byte status;
	public int period;
}

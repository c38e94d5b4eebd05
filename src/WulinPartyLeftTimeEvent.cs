/// <summary>
/// Time left of a wine party: when it ends, an open activity window asks for the party state again.
/// </summary>
public class WulinPartyLeftTimeEvent : EventTimer
{
	public WulinPartyLeftTimeEvent(float interval, bool once) : base(interval, once)
	{
	}

	public override void Process()
	{
		if (Control.guiManager.FindGUI(GUIDef.GUI_PayActivityMainGUI) != null)
		{
			Control.prerogativeActivityManager.HandleWuLinPartyInit(true);
		}
	}
}

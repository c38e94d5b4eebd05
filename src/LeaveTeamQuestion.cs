/// <summary>
/// Confirmation for leaving the athletics team.
/// </summary>
public class LeaveTeamQuestion : IGUIEvent
{
	public void ProcessOK()
	{
		Control.athleticsTeamManager.HandleLeaveArena(true, null);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}
}

/// <summary>
/// Confirmation for removing a member from the athletics team.
/// </summary>
public class MoveOutTeamQuestion : IGUIEvent
{
	private int roleId;

	public MoveOutTeamQuestion(int roleId)
	{
		this.roleId = roleId;
	}

	public void ProcessOK()
	{
		Control.athleticsTeamManager.HandleForceLeaveArena(true, roleId, null);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}
}

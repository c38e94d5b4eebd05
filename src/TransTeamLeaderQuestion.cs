/// <summary>
/// Confirmation for handing the athletics team's lead to a member.
/// </summary>
public class TransTeamLeaderQuestion : IGUIEvent
{
	private int roleId;

	public TransTeamLeaderQuestion(int roleId)
	{
		this.roleId = roleId;
	}

	public void ProcessOK()
	{
		Control.athleticsTeamManager.HandleTransferArenaLeader(true, roleId, null);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}
}

/*
 * Answers an arena team invitation from a dialog: both buttons pass the stored team and leader ids
 * to the team manager, then close the current window.
 */
using UnityEngine;

public class AthleticsInvitationQuestion : IGUIEvent
{
	private int leaderID;
	private long teamID;
	
	public AthleticsInvitationQuestion(long teamID, int roleID)
	{
		this.teamID = teamID;
		this.leaderID = roleID;
	}

    public void ProcessOK()
	{
		Control.athleticsTeamManager.HandleReplyInviteArena(true, 0, this.teamID, this.leaderID, null);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		// Cancel sends reply code 1 where OK sends 0; every other argument matches.
		Control.athleticsTeamManager.HandleReplyInviteArena(true, 1, this.teamID, this.leaderID, null);
		Control.guiManager.CloseGUI();
	}
}

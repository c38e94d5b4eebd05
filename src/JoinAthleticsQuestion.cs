/*
 * Handles the join-arena-fight dialog: OK accepts through the team manager; Cancel closes the
 * window, shows a decline tip and, for the local leader, sends a match reply with code 1.
 */
using UnityEngine;

public class JoinAthleticsQuestion : IGUIEvent
{
	public JoinAthleticsQuestion()
	{

	}

	public void ProcessOK()
	{
		Control.athleticsTeamManager.HandleJoinArenaFight(true, null);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
		Control.guiManager.OpenGUI(new TipsInfoGUI(2, "你已拒绝本次竞技战斗！", false));
		if(Control.athleticsTeamManager.IsLocalPlayerLeader())
			Control.athleticsTeamManager.HandleMatchArena(true, 1, null);
	}
}

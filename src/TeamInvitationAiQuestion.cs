using UnityEngine;

/// <summary>
/// Confirm handler for an AI team invite. It stores the role and scene ids, and OK sends them with
/// a fixed last argument of 1. Cancel closes without replying.
/// </summary>
public class TeamInvitationAiQuestion : IGUIEvent
{
    private int invitationId;
    private int fubenID;

    public TeamInvitationAiQuestion(int role, int sceneID)
    {
        invitationId = role;
        fubenID = sceneID;
    }

    public void ProcessOK()
    {
        TeamManager.HandleTeamAIInvite(true, invitationId, fubenID,1);
        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}

using UnityEngine;

/// <summary>
/// Reply handler for a team invite. Both answers send a reply for the stored role and scene: 0 on
/// OK and 1 on cancel. Both then remove that role's team invite entry and close the prompt.
/// </summary>
public class TeamInvitationQuestion : IGUIEvent
{
    private int invitationId;
    private int fubenID;

    public TeamInvitationQuestion(int role, int sceneID)
    {
        invitationId = role;
        fubenID = sceneID;
    }

    public void ProcessOK()
    {
        TeamManager.HandleReplyTeamInvite(true, 0, invitationId, fubenID);
        // The entry is removed before the close, on both answers.
        TeamManager.RemoveInviteGUI(invitationId, EInvitationType.Team);
        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel()
    {
        TeamManager.HandleReplyTeamInvite(true, 1, invitationId, fubenID);
        TeamManager.RemoveInviteGUI(invitationId, EInvitationType.Team);
        Control.guiManager.CloseGUI();
    }
}

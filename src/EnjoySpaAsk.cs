/*
 * Question-dialog answer handler: OK calls GuildManager.EnjoyGuildSPA before closing the dialog;
 * Cancel only closes it.
 */
using UnityEngine;

public class EnjoySpaAsk : IGUIEvent
{
    public void ProcessOK()
    {
        GuildManager.EnjoyGuildSPA(true, 1, null);
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }
}

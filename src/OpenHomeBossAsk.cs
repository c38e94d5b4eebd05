/*
 * Question-dialog answer handler: OK calls GuildManager.OpenGuildHomeBoss before closing the
 * dialog; Cancel only closes it.
 */
using UnityEngine;

public class OpenHomeBossAsk : IGUIEvent
{
    public void ProcessOK()
    {
        GuildManager.OpenGuildHomeBoss(true, null);
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }
}

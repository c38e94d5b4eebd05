using UnityEngine;

/// <summary>
/// OK refreshes the trials task and then closes the question window by its id. Cancel only closes
/// it.
/// </summary>
public class TrialsBuyInfo : IGUIEvent
{
    public void ProcessOK()
    {
        TrialsManager.RefeshTrialsTask(true);
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);

    }
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI(GUIDef.GUI_QuestionGUI);
    }
}

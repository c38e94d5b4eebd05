using UnityEngine;

public class TrialsBuyInfo : IGUIEvent
{
    public void ProcessOK()
    {
        TrialsManager.RefeshTrialsTask(true);
        Control.guiManager.CloseGUI(EnumGUI.ID.ST_TrialsInfoGUI);

    }
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI(EnumGUI.ID.ST_TrialsInfoGUI);
    }
}

using UnityEngine;

/// <summary>
/// Confirm handler for a make-up daily sign-in. SetData stores the day, and OK sends the request
/// for it before closing the prompt.
/// </summary>
public class RepairSignQuestion : IGUIEvent
{
    private int iRepairDay;

    public void ProcessOK()
    {
        Control.dailyLoginManager.HandleRepairSign(true, iRepairDay);
        Control.guiManager.CloseGUI();
    }
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
    public void SetData(int iRepairDay)
    {
        this.iRepairDay = iRepairDay;
    }
}

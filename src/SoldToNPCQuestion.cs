using UnityEngine;

/// <summary>
/// OK sells the currently selected package item by its id, with no guid list, then closes. Cancel
/// only closes.
/// </summary>
public class SoldToNPCQuestion : IGUIEvent
{
    public void ProcessOK()
    {
        Control.businessManager.SoldToNPC(true, Control.packageManager.CurSelectProps.id, null);
        Control.guiManager.CloseGUI();
    }
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }
}

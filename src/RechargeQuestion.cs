using UnityEngine;

/// <summary>
/// OK closes the prompt and starts a recharge. Cancel only closes.
/// </summary>
public class RechargeQuestion: IGUIEvent
{
    public  void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        Control.playerManager.HandleRecharge();
    }

    public  void ProcessCancel()
    {
        Control.guiManager.CloseGUI();    
    }
}

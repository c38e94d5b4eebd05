using UnityEngine;

/// <summary>
/// Confirm handler for refreshing BaGua dungeon rewards. SetData picks the type. OK starts the
/// BaGua window playing if it is open, sends the reward request with that type, then closes the
/// prompt.
/// </summary>
public class RefreshBaGuaQuestion : IGUIEvent
{
    private byte bType;

    public void ProcessOK()
    {
        BaGuaFuBenGUI gui = (BaGuaFuBenGUI)Control.guiManager.FindGUI(GUIDef.GUI_BaGuaFuBenGUI);

        if (gui != null)
        {
            gui.StartPlaying();
        }

        // The request is sent even when the BaGua window is not open.
        MagicWeaponManager.InitFuBenReward(true, bType);       
        Control.guiManager.CloseGUI();
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }

    public void SetData(byte bType)
    {
        this.bType = bType;
    }
}

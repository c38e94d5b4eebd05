using UnityEngine;

/// <summary>
/// Confirm handler for refreshing the mystery shop with the refresh type given at construction. OK
/// closes the prompt and then sends the refresh. Cancel only closes.
/// </summary>
public class MysteryShopQuestion: IGUIEvent
{      
    private int refreshType = 0;          
    public MysteryShopQuestion(int refreshType)
    {
        this.refreshType = refreshType;
    }
     
    public  void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        Control.mysteryShopManager.Refresh(true, refreshType);
    }
    public  void ProcessCancel()
    {
        Control.guiManager.CloseGUI();        
    }
}

/*
 * Confirm handler that closes the current window and opens a store of the chosen type, DaoJu
 * unless SetJumpType changed it. Cancel only closes the window.
 */
using UnityEngine;

public class JumpToStoreQuestion : IGUIEvent
{
    private BusinessManager.EnumStoreType type = BusinessManager.EnumStoreType.DaoJu;

    public  void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        StoreBusinessGUI gui = new StoreBusinessGUI(type);
        Control.guiManager.OpenGUI(gui);
    }
    public  void ProcessCancel()
    {  
        Control.guiManager.CloseGUI();  
    }

    public void SetJumpType( BusinessManager.EnumStoreType jumpType )
    {
        type = jumpType;
    }

}

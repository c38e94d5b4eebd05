using UnityEngine;

/// <summary>
/// Either answer closes the prompt and starts installing the client package.
/// </summary>
public class RestartClientInstall : IGUIEvent
{
    public void ProcessOK()
    {        
        Control.guiManager.CloseGUI();
        Control.updateManager.InstallAPK();        
    }
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
        Control.updateManager.InstallAPK();
    }
}

using UnityEngine;

/// <summary>
/// Either answer closes the top window and frees the account data, so the prompt works as a notice.
/// </summary>
public class QuitAccount : IGUIEvent
{

    public void ProcessOK()
    {
        Control.guiManager.CloseGUI();
        Control.actorManager.QuitAccountFreeData();
    }
    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
        Control.actorManager.QuitAccountFreeData();
    }
}

using UnityEngine;

/// <summary>
/// Both answers close every window and free the account data, so the prompt acts as a notice rather
/// than a choice.
/// </summary>
public class JumpToUserLogin : IGUIEvent
{

    public void ProcessOK()
    {
        Control.guiManager.CloseAllGUI();
        Control.actorManager.QuitAccountFreeData();
    }
    public void ProcessCancel()
    {
        Control.guiManager.CloseAllGUI();
        Control.actorManager.QuitAccountFreeData();
    }
}

using UnityEngine;

/// <summary>
/// Both answers save the login account name, store an empty password under that name, close every
/// window and open a new login window.
/// </summary>
public class RegisterSuccessInfo : IGUIEvent
{
    public void ProcessOK()
    {
        Config.SaveUsername(PlayerManager.strLoginAccount);
        Config.SavePassword(PlayerManager.strLoginAccount, string.Empty);

        Control.guiManager.CloseAllGUI();
        UserLoginGUI gui = new UserLoginGUI();
        Control.guiManager.OpenGUI(gui);
    }

    public void ProcessCancel()
    {
        Config.SaveUsername(PlayerManager.strLoginAccount);
        Config.SavePassword(PlayerManager.strLoginAccount, string.Empty);

        Control.guiManager.CloseAllGUI();
        UserLoginGUI gui = new UserLoginGUI();
        Control.guiManager.OpenGUI(gui);
    }
}

using UnityEngine;

/// <summary>
/// Either answer closes all windows and quits the game.
/// </summary>
public class QuitGame : IGUIEvent
{

    public void ProcessOK()
    {
        Control.guiManager.CloseAllGUI();
        Control.QuitGame();
    }
    public void ProcessCancel()
    {
        Control.guiManager.CloseAllGUI();
        Control.QuitGame();
    }
}

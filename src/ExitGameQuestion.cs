/// <summary>
/// Confirmation for leaving the game (the back key); OK quits.
/// </summary>
public class ExitGameQuestion : IGUIEvent
{
	public void ProcessOK()
	{
		Control.guiManager.CloseAllGUI();
		Control.QuitGame();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}
}

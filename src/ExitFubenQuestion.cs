/// <summary>
/// Confirmation for leaving the current dungeon or scene for the main city.
/// </summary>
public class ExitFubenQuestion : IGUIEvent
{
	public void ProcessOK()
	{
		Control.guiManager.CloseGUI();
		FubenManager.HandleExitCheckpoint(true, null);
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}
}

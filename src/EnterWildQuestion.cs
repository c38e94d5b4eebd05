/// <summary>
/// Offer to go to the wild to catch pets: OK closes the windows and opens the map to pick a wild
/// area.
/// </summary>
public class EnterWildQuestion : IGUIEvent
{
	public void ProcessOK()
	{
		Control.guiManager.CloseAllGUI();
		Control.guiManager.OpenGUI(new MapGUI());
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}
}

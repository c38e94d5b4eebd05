/// <summary>
/// Asked when the reward window closes with rewards left: OK (come back later) closes the reward
/// window too.
/// </summary>
public class CloseRewardGUIQuestion : IGUIEvent
{
	public void ProcessOK()
	{
		Control.guiManager.CloseGUI();
		Control.guiManager.CloseGUI(GUIDef.GUI_RewardMainGUI);
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}
}

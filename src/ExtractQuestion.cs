/// <summary>
/// Refines the currently selected package item.
/// </summary>
public class ExtractQuestion : IGUIEvent
{
	public void ProcessOK()
	{
		Control.packageManager.PropsExtract(true, Control.packageManager.CurSelectProps.id, null);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}
}

/// <summary>
/// Confirmation for breaking down an outfit item.
/// </summary>
public class FashionBreakQuestion : IGUIEvent
{
	private long lGuid;

	public void ProcessOK()
	{
		Control.fashionManager.HandleSplitFashion(true, lGuid, null);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}

	public void SetGuid(long guid)
	{
		lGuid = guid;
	}
}

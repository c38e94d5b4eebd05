/// <summary>
/// Confirmation for putting on an equipment that binds when worn.
/// </summary>
public class BindingQuestion : IGUIEvent
{
	private int iPosition;
	private long lGuid;

	public void ProcessOK()
	{
		Control.equipmentManager.ChangeEquipment(true, iPosition, lGuid, null);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}

	public void SetData(int position, long guid)
	{
		iPosition = position;
		lGuid = guid;
	}
}

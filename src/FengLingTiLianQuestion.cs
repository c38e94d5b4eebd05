/// <summary>
/// Confirmation for refining the spirit of the equipment at a position into spirit points.
/// </summary>
public class FengLingTiLianQuestion : IGUIEvent
{
	private int iPosition;

	public void ProcessOK()
	{
		Control.equipmentManager.EquipLingQiTiLian(true, iPosition, null);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}

	public void SetData(int position)
	{
		iPosition = position;
	}
}

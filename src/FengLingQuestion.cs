/// <summary>
/// Confirmation for sealing the refined spirit into a hole of the equipment, replacing what is
/// there.
/// </summary>
public class FengLingQuestion : IGUIEvent
{
	private int iPosition;
	private int iHole;

	public void ProcessOK()
	{
		Control.equipmentManager.EquipFengLing(true, iPosition, iHole);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}

	public void SetData(int position, int hole)
	{
		iPosition = position;
		iHole = hole;
	}
}

/// <summary>
/// Confirmation for spending spirit points to raise the level of a hole's spirit.
/// </summary>
public class FengLingLevelUpQuestion : IGUIEvent
{
	private int iPosition;
	private int iHole;

	public void ProcessOK()
	{
		Control.equipmentManager.LevelUpLingXing(true, iPosition, iHole);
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

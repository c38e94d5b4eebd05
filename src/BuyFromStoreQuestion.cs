/// <summary>
/// Confirmation for buying a number of portions of a store good.
/// </summary>
public class BuyFromStoreQuestion : IGUIEvent
{
	private int iBianHao;
	private int iNum;

	public void ProcessOK()
	{
		Control.businessManager.BuyFromStore(true, iBianHao, iNum, null);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}

	public void SetData(int bianhao, int num)
	{
		iBianHao = bianhao;
		iNum = num;
	}
}

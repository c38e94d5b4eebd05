/// <summary>
/// Confirmation for buying from an NPC shop: a shop number with guid -1, or a buy-back guid with
/// number -1.
/// </summary>
public class BuyFromNPCQuestion : IGUIEvent
{
	private int iBianHao;
	private long lGuid;
	private int iNum;

	public void ProcessOK()
	{
		Control.businessManager.BuyFromNPC(true, iBianHao, iNum, lGuid, null);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}

	public void SetData(int bianhao, long guid, int num)
	{
		iBianHao = bianhao;
		lGuid = guid;
		iNum = num;
	}
}

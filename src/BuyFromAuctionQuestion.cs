/// <summary>
/// Confirmation for buying an auction listing by its number.
/// </summary>
public class BuyFromAuctionQuestion : IGUIEvent
{
	private int iBianHao;

	public void ProcessOK()
	{
		Control.businessManager.BuyFromAuction(true, iBianHao, null);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}

	public void SetData(int bianhao)
	{
		iBianHao = bianhao;
	}
}

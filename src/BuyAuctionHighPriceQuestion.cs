/// <summary>
/// Warning box before a high-priced auction purchase: OK goes on to the normal purchase
/// confirmation with the given text.
/// </summary>
public class BuyAuctionHighPriceQuestion : IGUIEvent
{
	private int iBianHao;
	private string strContext;

	public void ProcessOK()
	{
		Control.guiManager.CloseGUI(GUIDef.GUI_ShowInfoGUI);
		BuyFromAuctionQuestion question = new BuyFromAuctionQuestion();
		question.SetData(iBianHao);
		Control.guiManager.OpenGUI(new QuestionGUI(strContext, question, false, -1f, true));
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI(GUIDef.GUI_ShowInfoGUI);
	}

	public void SetData(int bianhao, string context)
	{
		iBianHao = bianhao;
		strContext = context;
	}
}

/// <summary>
/// Confirmation for paying to activate a hero-soul suit.
/// </summary>
public class HeroSoulActivateQuestion : IGUIEvent
{
	private int suitId;

	public HeroSoulActivateQuestion(int suitId)
	{
		this.suitId = suitId;
	}

	public void ProcessOK()
	{
		Control.heroSoulManager.ACTIVATE(true, suitId, null);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}
}

/// <summary>
/// Offers to swallow piece index of a suit found in the bag; "next" goes on to the following
/// pieces.
/// </summary>
public class HeroSoulSwallowQuestion : IGUIEvent
{
	private MySuits mySuits;
	private int index;

	public HeroSoulSwallowQuestion(MySuits mySuits, int index)
	{
		this.mySuits = mySuits;
		this.index = index;
	}

	public void ProcessOK()
	{
		Control.heroSoulManager.SWALLOW(true, mySuits.id, (byte)index, null);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
		Control.heroSoulManager.CheckSwallow(index + 1, mySuits);
	}
}

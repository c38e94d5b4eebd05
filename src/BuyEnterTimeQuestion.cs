using ComponentEngine;

/// <summary>
/// Confirmation for buying one more entry into a scene of the given type.
/// </summary>
public class BuyEnterTimeQuestion : IGUIEvent
{
	private ESceneType type;
	private int scene;

	public BuyEnterTimeQuestion(ESceneType type, int scene)
	{
		this.type = type;
		this.scene = scene;
	}

	public void ProcessOK()
	{
		FubenManager.HandleBuyEnterTime(true, type, scene, null);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}
}

/// <summary>
/// Cooldown of the sort button: when it runs out, the package (type 1) or warehouse (type 2) window
/// unlocks its button.
/// </summary>
public class ArrangePackageTimeEvent : EventTimer
{
	private int packageType;

	public ArrangePackageTimeEvent(float interval, bool once) : base(interval, once)
	{
	}

	public void SetPackageType(int type)
	{
		packageType = type;
	}

	public override void Process()
	{
		FullScreenGUI fullGUI = (FullScreenGUI)Control.guiManager.FindGUI(GUIDef.GUI_FullScreenGUI);
		if (fullGUI == null)
		{
			return;
		}
		if (packageType == 1 && fullGUI.GetPackageGUI() != null)
		{
			fullGUI.GetPackageGUI().SetIsInLimitTime(false);
		}
		else if (packageType == 2 && fullGUI.GetWareHouseGUI() != null)
		{
			fullGUI.GetWareHouseGUI().SetIsInLimitTime(false);
		}
	}
}

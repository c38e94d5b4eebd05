/// <summary>
/// Confirmation for paying to expand the package or warehouse to a size.
/// </summary>
public class ExpandPackageQuestion : IGUIEvent
{
	private int iPackage;
	private int iWeiZhi;

	public void ProcessOK()
	{
		Control.packageManager.ExpandPackage(true, iPackage, iWeiZhi, null);
		Control.guiManager.CloseGUI();
	}

	public void ProcessCancel()
	{
		Control.guiManager.CloseGUI();
	}

	public void SetData(int package, int weizhi)
	{
		iPackage = package;
		iWeiZhi = weizhi;
	}
}

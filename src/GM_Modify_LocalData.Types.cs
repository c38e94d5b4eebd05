/// <summary>
/// Constants the GM data window uses.
/// </summary>
public class ConstDefine
{
	public enum GUI_SystemInformationGUI_EVENT
	{
		Close = 0,
		Confirm = 1,
	}

	/// <summary>
	/// Indices into the CommonText style arrays.
	/// </summary>
	public enum PlayerEquip_Cell_Color
	{
		Own = 0,
		Fine = 1,
	}
}

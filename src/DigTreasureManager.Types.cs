/// <summary>
/// Maps the pay activity main window name to its GUIDef id.
/// </summary>
public enum GUIZindex
{
	PayActivityMainGUI = GUIDef.GUI_PayActivityMainGUI,
}

/// <summary>
/// Gives CollectionActivity the same integer value as GUIDef.GUI_CollectionGUI.
/// </summary>
public enum GuiIconId
{
	CollectionActivity = GUIDef.GUI_CollectionGUI,
}

/// <summary>
/// Ids (GUIDef) of the FullScreenGUI panels FashionManager looks up.
/// </summary>
public enum EnumFullScreenChildGUIType
{
	PlayerEquipGUI = GUIDef.GUI_PlayerEquipGUI,
	FashionGUI = GUIDef.GUI_FashionStrengthenGUI,
}

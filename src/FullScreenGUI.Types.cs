public enum EEvent
{
	EEvent_Close = 0,
}

/// <summary>
/// Ids (GUIDef) of the panels FullScreenGUI shows side by side.
/// </summary>
public enum EGUIWindow
{
	EWindow_Package = GUIDef.GUI_PackageGUI,
	EWarehouseEquip = GUIDef.GUI_WareHouseGUI,
	EWindow_Equip = GUIDef.GUI_PlayerEquipGUI,
	EWindow_Strengthen = GUIDef.GUI_EquipStrengthenGUI,
	EWindow_XiangQian = GUIDef.GUI_StonesComposeGUI,
	Econ_FashionStrengthen = GUIDef.GUI_FashionStrengthenGUI,
	of_GuildOtherPlayerInfo = GUIDef.GUI_OtherPlayerAttrGUI,
	EWindow_Character_2 = GUIDef.GUI_PlayerAttributeGUI,
}

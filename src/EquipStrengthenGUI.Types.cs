/// <summary>
/// Maps the full screen, enhance and stone compose windows to GUIDef ids.
/// </summary>
public enum UiName
{
	fullScreen = GUIDef.GUI_FullScreenGUI,
	equipEnhance = GUIDef.GUI_EquipStrengthenGUI,
	stoneComposite = GUIDef.GUI_StonesComposeGUI,
}

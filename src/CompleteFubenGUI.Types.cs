/// <summary>
/// GI_CompleteFuben takes its integer value from GUIDef.GUI_CompleteFubenGUI, so casts match.
/// </summary>
public enum GuiIndex
{
	GI_CompleteFuben = GUIDef.GUI_CompleteFubenGUI,
}

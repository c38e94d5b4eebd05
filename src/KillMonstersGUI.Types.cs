public enum UIBASE
{
	KILL_MONSTER_GIFT = GUIDef.GUI_KillMonstersGUI,
}

/// <summary>
/// Activity type of PrerogativeActivityManager.HandleGetAwards (0 party, 1 kill monsters, 2 collection).
/// </summary>
public enum ACTIVITYTYPE
{
	KILLMONSTERACTIVITY = 1,
}

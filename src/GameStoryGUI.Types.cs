/// <summary>
/// GUIEvent codes of the story windows.
/// </summary>
public static class EnumEventType
{
	public const int NONE = -1;
	public const int CLOSE_WINDOW = 0;
}

/// <summary>
/// The flag TaskManager.TaskEventState sends for a task step: a finished talk completes it (1).
/// </summary>
public static class EnumTaskEventRequire
{
	public const byte ETR_TALK = 1;
}

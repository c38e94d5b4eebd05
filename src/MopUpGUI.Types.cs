/// <summary>
/// Events every window handles alike.
/// </summary>
public enum EnumGUIEvents
{
    HideGUI = 100,
}

/// <summary>
/// MopUpGUI button events.
/// </summary>
public enum EnumMopUpGUIEvent
{
    MOPUP_CLOSE = 0,
    MOPUP_MOPUP = 1,
    MOPUP_START = 2,
    MOPUP_GETREWARD = 3,
    MOPUP_1 = 4,
    MOPUP_5 = 5,
}

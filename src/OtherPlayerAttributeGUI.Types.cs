/// <summary>
/// OtherPlayerAttributeGUI events.
/// </summary>
public enum GUIEvents
{
    BUTTONCLICK = 0,
}

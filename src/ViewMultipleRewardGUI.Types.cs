/// <summary>
/// ViewMultipleRewardGUI events.
/// </summary>
public enum ViewMultipleRewardGUIEvent
{
    Close = 0,
    View = 1,
}

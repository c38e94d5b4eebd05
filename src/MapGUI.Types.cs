/// <summary>
/// MapGUI button events: close, go to the flight window, toggle the description, send the
/// player's coordinates to chat.
/// </summary>
public enum EGuiEvent
{
    Close = 0,
    Event1 = 1,
    Event2 = 2,
    Event3 = 3,
}

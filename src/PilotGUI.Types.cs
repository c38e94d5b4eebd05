/// <summary>
/// PilotGUI button events.
/// </summary>
public enum FlightUI
{
    flightClose = 0,
    flgith = 1,
    flightShowMap = 2,
    flightChooseFuben = 3,
}

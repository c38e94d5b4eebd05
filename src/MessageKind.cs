/// <summary>
/// Direction offsets of message codes: a server-to-client reply is its request code plus sendToClient.
/// </summary>
public class MessageKind
{
	public const short sendToClient = 10000;
}

/// <summary>
/// Timed event Control registers at start: every interval seconds (once = false) it sends a heartbeat
/// on the game server connection.
/// </summary>
public class SendHeartPacketEvent : EventTimer
{
	public SendHeartPacketEvent(float interval, bool once) : base(interval, once)
	{
	}

	public override void Process()
	{
		Control.messageHandler.SendHeartPacket();
	}
}

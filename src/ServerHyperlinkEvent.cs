/// <summary>
/// Server name (server id, name): shows the name the server list knows for the id, on any server;
/// clicking does nothing.
/// </summary>
public class ServerHyperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD { get { return "<server>"; } }
	public override string TAG_END { get { return "</server>"; } }
	public override bool CAN_CROSS_SERVER { get { return true; } }

	public override void OnSetData(ChatHyperlink hyperlink_data)
	{
		ServerInfo server_info = Control.messageHandler.GetServerList().GetServerByID((int)hyperlink_data.lFirst);
		if (server_info != null)
		{
			hyperlink_data.sSecond = server_info.name;
		}
	}
}

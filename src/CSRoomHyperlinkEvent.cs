/// <summary>
/// Chat room link (role id, name, profession): a click opens the private chat room with that
/// player.
/// </summary>
public class CSRoomHyperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD { get { return "<csroom>"; } }
	public override string TAG_END { get { return "</csroom>"; } }

	public override string TextColor(ChatHyperlink hyperlink_data)
	{
		return ChatSystemGUI.PlayerNameColorCode;
	}

	public override void OnClick(ChatHyperlink hyperlink_data)
	{
		ChatSystemGUI.SetToPrivateChat((int)hyperlink_data.lFirst, hyperlink_data.sSecond, (byte)hyperlink_data.iThird);
	}
}

using UnityEngine;

/// <summary>
/// Guild link (guild id, name): a click opens the guild's member list.
/// </summary>
public class GuildHyperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD { get { return ChatMessage.TAG_GUILD_HEAD; } }
	public override string TAG_END { get { return ChatMessage.TAG_GUILD_END; } }

	public override string TextColor(ChatHyperlink hyperlink_data)
	{
		return ViewBlock.ColorCode(Color.yellow);
	}

	public override void OnClick(ChatHyperlink hyperlink_data)
	{
		Control.guiManager.OpenGUI(new GuildViewGUI(hyperlink_data.lFirst));
	}
}

using UnityEngine;

/// <summary>
/// Call to back a guild founding (guild id): a click asks whether to back it.
/// </summary>
public class GuildResponseHyperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD { get { return ChatMessage.TAG_GUILD_RESPONSE_HEAD; } }
	public override string TAG_END { get { return ChatMessage.TAG_GUILD_RESPONSE_END; } }

	public override string TextColor(ChatHyperlink hyperlink_data)
	{
		return ViewBlock.ColorCode(Color.green);
	}

	public override void OnClick(ChatHyperlink hyperlink_data)
	{
		Control.guiManager.OpenGUI(new QuestionGUI("确定响应该公会?\n(一旦响应将无法再响应其他公会)", new GuildResponseGUI.AskResponseEvent(hyperlink_data.lFirst), false, -1f, true));
	}
}

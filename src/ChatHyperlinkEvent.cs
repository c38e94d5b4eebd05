/// <summary>
/// 聊天超链接事件: one kind of chat link, wrapped in TAG_HEAD and TAG_END. OnSetData turns the parsed
/// fields into what is shown, TextColor gives the colour code of the shown text (empty: the
/// channel colour), OnClick does what the link names. A link from another server is only clickable
/// when CAN_CROSS_SERVER.
/// </summary>
public abstract class ChatHyperlinkEvent
{
	public abstract string TAG_HEAD { get; }
	public abstract string TAG_END { get; }
	public virtual bool CAN_CROSS_SERVER { get { return false; } }

	public virtual void OnSetData(ChatHyperlink hyperlink_data)
	{
	}

	public virtual string TextColor(ChatHyperlink hyperlink_data)
	{
		return string.Empty;
	}

	public virtual void OnClick(ChatHyperlink hyperlink_data)
	{
	}
}

/// <summary>
/// Item link (guid, name, item id, quality, owner id) in its quality's colour: a click asks for the
/// item's details and shows them.
/// </summary>
public class PropHyperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD { get { return ChatMessage.TAG_PROP_HEAD; } }
	public override string TAG_END { get { return ChatMessage.TAG_PROP_END; } }

	public override string TextColor(ChatHyperlink hyperlink_data)
	{
		return ViewBlock.ColorCode(CommonText.textColors[hyperlink_data.iFourth]);
	}

	public override void OnClick(ChatHyperlink hyperlink_data)
	{
		Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, hyperlink_data.lFirst, hyperlink_data.iThird, hyperlink_data.iFifth);
	}
}

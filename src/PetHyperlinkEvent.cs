/// <summary>
/// Pet link (pet id, name, owner id, quality) in its quality's colour: a click shows the owner's
/// pet.
/// </summary>
public class PetHyperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD { get { return ChatMessage.TAG_PET_HEAD; } }
	public override string TAG_END { get { return ChatMessage.TAG_PET_END; } }

	public override string TextColor(ChatHyperlink hyperlink_data)
	{
		return ViewBlock.ColorCode(CommonText.textColors[hyperlink_data.iFourth]);
	}

	public override void OnClick(ChatHyperlink hyperlink_data)
	{
		PlayerManager.petManager.HandleCheckPet(true, hyperlink_data.iThird, (int)hyperlink_data.lFirst, null);
	}
}

using UnityEngine;

/// <summary>
/// Team call (team id, text, scene id): a click asks to join that team.
/// </summary>
public class TeamHyeperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD { get { return ChatMessage.TAG_TEAM_HEAD; } }
	public override string TAG_END { get { return ChatMessage.TAG_TEAM_END; } }

	public override string TextColor(ChatHyperlink hyperlink_data)
	{
		return ViewBlock.ColorCode(Color.green);
	}

	public override void OnClick(ChatHyperlink hyperlink_data)
	{
		TeamManager.HandleJoinTeam(true, hyperlink_data.iThird, (int)hyperlink_data.lFirst, null);
	}
}

using UnityEngine;

/// <summary>
/// NPC link (npc id, name): a click walks to the NPC.
/// </summary>
public class NPCHyperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD { get { return "<npc>"; } }
	public override string TAG_END { get { return "</npc>"; } }

	public override string TextColor(ChatHyperlink hyperlink_data)
	{
		return ViewBlock.ColorCode(Color.green);
	}

	public override void OnClick(ChatHyperlink hyperlink_data)
	{
		Control.npcManager.TrackNPC((int)hyperlink_data.lFirst, true);
	}
}

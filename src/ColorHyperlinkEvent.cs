using UnityEngine;

/// <summary>
/// Coloured text (rgba, text): shown in its colour on any server; clicking does nothing.
/// </summary>
public class ColorHyperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD { get { return ChatMessage.TAG_COLOR_HEAD; } }
	public override string TAG_END { get { return ChatMessage.TAG_COLOR_END; } }
	public override bool CAN_CROSS_SERVER { get { return true; } }

	public override string TextColor(ChatHyperlink hyperlink_data)
	{
		long rgba = hyperlink_data.lFirst;
		return ViewBlock.ColorCode(new Color32((byte)(rgba >> 24), (byte)(rgba >> 16), (byte)(rgba >> 8), (byte)rgba));
	}
}

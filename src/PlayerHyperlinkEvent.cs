/*
 * OnClick turns a chat player link into a menu. It packs the link's id, name and profession into a
 * SocialBody and opens GameMenuGUI with five items. OnMenuCallBack casts its obj back to
 * SocialBody and acts on the chosen item's text.
 */
using UnityEngine;

/// <summary>
/// Player link (id, name, profession, server id): a click opens the player menu at the pointer.
/// </summary>
public class PlayerHyperlinkEvent : ChatHyperlinkEvent
{
	public override string TAG_HEAD { get { return ChatMessage.TAG_PLAYER_HEAD; } }
	public override string TAG_END { get { return ChatMessage.TAG_PLAYER_END; } }

	public override string TextColor(ChatHyperlink hyperlink_data)
	{
		return ChatSystemGUI.PlayerNameColorCode;
	}

	public override void OnClick(ChatHyperlink hyperlink_data)
	{
		SocialBody body = new SocialBody();
		body.id = (int)hyperlink_data.lFirst;
		body.name = hyperlink_data.sSecond;
		body.profession = (byte)hyperlink_data.iThird;
		Control.guiManager.OpenGUI(new GameMenuGUI(Control.inputManager.ScaledScreenMousePosition, body, OnMenuCallBack, "查看玩家", "聊天", "发送邮件", "添加好友", "加黑名单"));
	}

	private void OnMenuCallBack(string item, int item_index, object obj)
	{
		SocialBody body = (SocialBody)obj;
		// The cases match the item texts passed to GameMenuGUI, so a label changed in one place
		// but not the other makes that choice do nothing.
		switch (item)
		{
			case "查看玩家":
				Control.playerManager.RequestOtherPlayerData(true, body.id, null);
				break;
			case "聊天":
				ChatSystemGUI.SetToPrivateChat(body.id, body.name, body.profession);
				break;
			case "发送邮件":
				SocialGUI.WriteMailToPlayer(body.id, body.name);
				break;
			case "添加好友":
				// The fourth argument is 1 for 添加好友 and 2 for 加黑名单.
				SocialManager.Add(true, body.name, body.id, 1, null);
				break;
			case "加黑名单":
				SocialManager.Add(true, body.name, body.id, 2, null);
				break;
		}
	}
}

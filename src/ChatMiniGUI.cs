using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 迷你聊天框: the last few chat messages in a box on the fight HUD, above the stick; a tap on it
/// opens the chat window (which hides the box while it is open). Reset clears it and listens for
/// new messages again. After the NPC talk window has closed, the next Open is skipped.
/// </summary>
public class ChatMiniGUI
{
	const int MAX_MESSAGE = 3;

	public static bool isJustCloseNPCTalkGUI;

	GuiData guiData;
	Texture2D bg_texture;
	LinkedList<MessageView> view_list = new LinkedList<MessageView>();

	private ChatMiniGUI()
	{
		guiData = new GuiData();
		guiData.isShow = true;
		guiData.id = GUIDef.GUI_ChatMiniGUI;
		// 480 x 110 scaled, right of the stick area, just above the bottom edge.
		guiData.width = 480f * Utils.scaleX;
		guiData.height = 110f * Utils.scaleY;
		guiData.x = 360f * Utils.fightGUIScale;
		guiData.y = Screen.height - guiData.height - 20f * Utils.scaleY;
		bg_texture = Resources.Load("UI/ui_liaotian_di") as Texture2D;
	}

	private static ChatMiniGUI instance = null;
	public static ChatMiniGUI Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ChatMiniGUI();
			}
			return instance;
		}
	}

	public void Open()
	{
		if (isJustCloseNPCTalkGUI)
		{
			isJustCloseNPCTalkGUI = false;
			return;
		}
		guiData.isShow = true;
	}

	public void Close()
	{
		guiData.isShow = false;
	}

	/// <summary>
	/// Nothing to step: the box changes only when a message arrives.
	/// </summary>
	public void Action()
	{
	}

	/// <summary>
	/// Messages are stacked from the bottom of the box up, the newest lowest.
	/// </summary>
	public void Draw()
	{
		if (!guiData.isShow)
		{
			return;
		}
		Rect rect = new Rect(guiData.x, guiData.y, guiData.width, guiData.height);
		GUI.DrawTexture(rect, bg_texture);
		GUI.BeginGroup(rect);
		float y = guiData.height;
		for (LinkedListNode<MessageView> node = view_list.Last; node != null && y > 0f; node = node.Previous)
		{
			y -= node.Value.maxHeight;
			node.Value.Draw(y, guiData.height, false);
		}
		GUI.EndGroup();
		if (GUI.Button(rect, string.Empty, GUIStyle.none))
		{
			Control.guiManager.OpenGUI(ChatMainGUI.Instance);
		}
	}

	public void Reset()
	{
		view_list.Clear();
		ChatSystemGUI.AddMessageListener(OnNewMessage);
	}

	void OnNewMessage(ChatMessage message)
	{
		MessageView view = ChatSystemGUI.GenerateMessageView(message, 470f * Utils.scaleX, true, false, true);
		if (view == null)
		{
			return;
		}
		view_list.AddLast(view);
		if (view_list.Count > MAX_MESSAGE)
		{
			view_list.RemoveFirst();
		}
	}
}

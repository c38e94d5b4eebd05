/*
 * Runs a full-size chat window on Unity's immediate-mode GUI. Each incoming chat message is laid
 * out as a message view and filed into per-channel linked lists, with a running total height per
 * channel. The current tab's list is drawn as a scrolling list whose offset comes from a Slide.
 * One shared instance is created lazily. Reset must run before messages arrive or the window
 * opens, because it builds the lists and heights and subscribes OnNewMessage. Draw renders and
 * catches clicks on each GUI pass, Action polls the touch keyboard and updates the slide each
 * frame, and button clicks go through GUIEvent, which acts only while the window has focus.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChatMainGUI : IGUI
{
	/// <summary>
	/// Event codes passed to GUIEvent. Codes without a case in its switch (2, 3, 9, 10) only get
	/// recorded on the GUI manager.
	/// </summary>
	public const int EVENT_PRIVATE_CHAT = 2;
	public const int EVENT_RED_ENVELOPE = 3;
	public const int EVENT_MAX_MIN = 5;
	public const int EVENT_SET_BAN = 12;
	public const int EVENT_FUNCTION = 6;
	public const int EVENT_SEND = 7;
	public const int EVENT_CHANGE_CHANNEL = 8;
	public const int EVENT_VOICE = 9;
	public const int EVENT_CLICK_HYPERLINK = 10;
	public const int EVENT_CLOSE = 11;

	/// <summary>
	/// Toolbar tab order: selected_tag_index indexes this array. Reset builds channel_titles, the
	/// lists and the heights from it in the same order, so index 0 is the combined All tab.
	/// </summary>
	public static readonly ChatMessageChannel[] channels_to_show = {
		ChatMessageChannel.EMSGTYPE_ALL,
		ChatMessageChannel.EMSGTYPE_WORLD,
		ChatMessageChannel.EMSGTYPE_NATIVE,
		ChatMessageChannel.EMSGTYPE_TEAM,
		ChatMessageChannel.EMSGTYPE_GUILD,
		ChatMessageChannel.EMSGTYPE_CAMP,
		ChatMessageChannel.EMSGTYPE_SYSTEM,
	};

	/// <summary>
	/// Maximum number of views kept per channel list; past it the oldest view is dropped. Every
	/// channel OnNewMessage files into needs an entry here, or the lookup throws.
	/// </summary>
	private static Dictionary<ChatMessageChannel, int> msg_view_limit
		= new Dictionary<ChatMessageChannel, int>()
	{
		{ ChatMessageChannel.EMSGTYPE_ALL, 100},
		{ ChatMessageChannel.EMSGTYPE_WORLD, 100},
		{ ChatMessageChannel.EMSGTYPE_NATIVE, 100},
		{ ChatMessageChannel.EMSGTYPE_TEAM, 100},
		{ ChatMessageChannel.EMSGTYPE_GUILD, 100},
		{ ChatMessageChannel.EMSGTYPE_CAMP, 200},
		{ ChatMessageChannel.EMSGTYPE_DAMAGE, 100},
		{ ChatMessageChannel.EMSGTYPE_MONSTER, 100},
		{ ChatMessageChannel.EMSGTYPE_GAIN, 100},
		{ ChatMessageChannel.EMSGTYPE_SYSTEM, 100},
		{ ChatMessageChannel.EMSGTYPE_TRUMPET, 200},
	};

	private static string[] channel_titles = null;

	/// <summary>
	/// Views per channel in arrival order, and the sum of their maxHeight, kept in step so the
	/// scroll length is known without walking the list. Reset recreates both empty.
	/// </summary>
	private static Dictionary<ChatMessageChannel, LinkedList<MessageView>> msg_view_lists = null;
	private static Dictionary<ChatMessageChannel, float> msg_view_heights = null;

	/// <summary>
	/// Latest trumpet message, laid out to the width of rects[45]. While it is non-null, the banner
	/// background is drawn.
	/// </summary>
	private static MessageView trumpet_view = null;

	private GUIResource guiRes;
	private GuiData guiData;

	ChatMessageChannel current_send_channel = ChatMessageChannel.EMSGTYPE_WORLD;
	int current_chat_player_id = -1;
	string current_chat_player_name = string.Empty;
	string input_content = string.Empty;
	int selected_tag_index = 0;
	bool is_max_size = false;

	GUIStyle tag_toolbar_style;

	/// <summary>
	/// Static, so at most one touch keyboard is tracked at a time. Action clears it once typing is
	/// done.
	/// </summary>
	private static TouchScreenKeyboard keyboard = null;

	private Slide slide;

	private static ChatMainGUI instance = null;

	/// <summary>
	/// Uses the 4:3 layout scaled from a 1024x768 base (a 2048x1536 screen scales by 2 on both
	/// axes), otherwise the default layout. It then sizes guiData from the layout and stores itself
	/// as the shared instance read by Instance.
	/// </summary>
	private ChatMainGUI() 
	{
		if (guiRes == null)
		{
			if (GUIManager.is43Screen)
			{
				guiRes = new GUIResource("ChatMainGUI4_3", false);
				guiRes.Scale(Screen.width / 1024f, Screen.height / 768f);
			}
			else
			{
				guiRes = new GUIResource("ChatMainGUI", true);
			}
		}
		
		guiData = new GuiData();
		guiData.isShow = false;
		guiData.id = GUIDef.GUI_ChatMainGUI;
		guiData.x = (int)guiRes.ox;
		guiData.y = (int)guiRes.oy;
		guiData.width = guiRes.width;
		guiData.height = guiRes.height;
		guiData.ForceShowScene = true;
		guiData.isShowBlack = false;

		tag_toolbar_style = new GUIStyle();
		tag_toolbar_style.onNormal.background = guiRes.images[3];
		tag_toolbar_style.onNormal.textColor = CommonText.textColors[12];
		tag_toolbar_style.normal.textColor = CommonText.textColors[10];
		tag_toolbar_style.normal.background = guiRes.images[4];
		tag_toolbar_style.alignment = TextAnchor.MiddleCenter;
		tag_toolbar_style.font = CommonFont.commonFont;
		tag_toolbar_style.fontSize = CommonFont.Size20;

		// The slide scrolls the message area rects[21]. Its length is set later from
		// msg_view_heights.
		slide = new Slide(guiRes.rects[21], Control.inputManager, -1, SlideType.UpDown, 1000);

		instance = this;
	}

	public void OnNewMessage(ChatMessage chatMessage)
	{
		// Only channels registered by Reset have lists; messages for any other channel except
		// trumpet are ignored, and this call fails if Reset has not yet created msg_view_lists.
		if (!msg_view_lists.ContainsKey(chatMessage.channel)
			&& chatMessage.channel != ChatMessageChannel.EMSGTYPE_TRUMPET)
		{
			return;
		}

		// Optional coloured title put in front of the sender, filled only for camp, world and
		// guild messages.
		string extension_string = null;

		//职位称号
		if (chatMessage.channel == ChatMessageChannel.EMSGTYPE_CAMP
			|| chatMessage.channel == ChatMessageChannel.EMSGTYPE_WORLD)
		{
			if(Control.hordeManager.hordes != null)	//收到消息时本地有可能还未加载阵营信息
			{
				// Scans every horde's managers for the sender and stops at the first match. The
				// colour depends on whether that horde's id equals the local player's
				// bProfessionCamp.
				for (int i = 0; i < Control.hordeManager.hordes.Length; i++)
				{
					if(Control.hordeManager.hordes[i] == null)
					{
						continue;
					}

					var manager = Array.Find<HordeManager.Horde.HordeManager>(Control.hordeManager.hordes[i].managers, 
						(item)=> { return item.id == chatMessage.senderID; } );

					if (manager != null)
					{
						if (Control.hordeManager.hordes[i].id == ComponentEngine.DomeSceneCore.Instance.LocalPlayerUnit.bProfessionCamp)
						{
							extension_string = string.Format("<color={0}>[{1}]</color>", CommonText.strTextColors[2], manager.zhiweiName);
						}
						else
						{
							extension_string = string.Format("<color={0}>[{1}]</color>", CommonText.strTextColors[7], manager.zhiweiName);
						}
						break;
					}
				}
			}
		}

		//	伙盟称号
		if (chatMessage.channel == ChatMessageChannel.EMSGTYPE_GUILD
			&& (bool)GuildManager.PlayerGuild)
		{
			// Only the cached member list of the player's own guild is searched. Members whose
			// duty_type is ChengYuan, or who have no duty, get no title.
			if (GuildManager.GuildsMemberCache.ContainsKey(GuildManager.PlayerGuild.id))
			{
				var members = GuildManager.GuildsMemberCache[GuildManager.PlayerGuild.id];
				var member = members.Find((item) => { return item.id == chatMessage.senderID; });
				if ((bool)member
					&& member.duty_type != GuildDutyType.ChengYuan
					&& (bool)member.duty)
				{
					extension_string = string.Format("<color={0}>[{1}]</color>", 
						ChatSystemGUI.PlayerTitleColorCode, 
						member.duty.name);
				}
			}
		}

		if (chatMessage.channel == ChatMessageChannel.EMSGTYPE_TRUMPET)
		{
			// Trumpet messages also get a banner-width view. Trumpet is not a tab, so its regular
			// view below can only land in the All list.
			trumpet_view = ChatSystemGUI.GenerateMessageView(
				chatMessage,
				guiRes.rects[45].width - ChatSystemGUI.textStyle.fontSize,
				true, true, true,
				extension_string,
				null);
		}

		MessageView msg_view = ChatSystemGUI.GenerateMessageView(
			chatMessage,
			guiRes.rects[21].width - ChatSystemGUI.textStyle.fontSize,
			true, true, true,
			extension_string,
			null);

		ChatMessageChannel[] channel_to_display;
		// ChatMsgBannedMask holds one bit per channel value, and a set bit keeps the message out
		// of the All list. For example, a channel with value 3 is tested against bit value 8.
		if ((ChatSystemGUI.ChatMsgBannedMask & (1 << (int)chatMessage.channel)) != 0)
		{
			channel_to_display = new ChatMessageChannel[] { chatMessage.channel };
		}
		else
		{
			channel_to_display = new ChatMessageChannel[] { chatMessage.channel, ChatMessageChannel.EMSGTYPE_ALL };
		}

		// Both lists share the same view object. Each list adds its maxHeight to its own total
		// and, once over its limit, removes its oldest view and subtracts that view's height. For
		// example, the 101st view in the All list pushes the first one out.
		for (int i = 0; i < channel_to_display.Length; i++)
		{
			if (!msg_view_lists.ContainsKey(channel_to_display[i]))
			{
				continue;
			}
			var lview = msg_view_lists[channel_to_display[i]];
			lview.AddLast(msg_view);

			msg_view_heights[channel_to_display[i]] += msg_view.maxHeight;

			if (lview.Count > msg_view_limit[channel_to_display[i]])
			{
				var removed = lview.First.Value;
				lview.RemoveFirst();
				msg_view_heights[channel_to_display[i]] -= removed.maxHeight;
			}
		}

		// Scrolls to the newest message only when the visible tab is this channel or All. Other
		// tabs keep their scroll position.
		if (chatMessage.channel == channels_to_show[selected_tag_index]
			|| channels_to_show[selected_tag_index] == ChatMessageChannel.EMSGTYPE_ALL)
		{
			slide.MoveToBottom(msg_view_heights[channels_to_show[selected_tag_index]]);
		}
	}

	public static ChatMainGUI Instance
	{
		get 
		{
			if (instance == null)
			{
				new ChatMainGUI();
			}
			return instance;
		}
	}

	/// <summary>
	/// Every write is cut to InputStringLimitEN by CutStringEN, and a two-second tip appears when
	/// anything was cut. Routing input through this property keeps the limit applied.
	/// </summary>
	public string InputContent
	{
		get { return input_content; }
		set
		{
			input_content = ChatSystemGUI.CutStringEN(value, ChatSystemManager.InputStringLimitEN);
			if (input_content.Length != value.Length)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "输入字符数超出限制,截断超出部分"));
			}
		}
	}

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	/// <summary>
	/// Unsubscribes the handler that Reset registered.
	/// </summary>
	~ChatMainGUI()
	{
		ChatSystemGUI.RemoveMessageListener(OnNewMessage);
	}

	public void Init()
	{
	}

	/// <summary>
	/// Sets the scroll length from the current tab's total height before showing, and hides the
	/// mini chat window. Close reopens it.
	/// </summary>
	public void Open()
	{
		this.slide.MaxLength = msg_view_heights[channels_to_show[selected_tag_index]];
		ChatMiniGUI.Instance.Close();
		this.guiData.isShow = true;
	}

	public void Close()
	{
		ChatMiniGUI.Instance.Open();
		this.guiData.isShow = false;
	}

	/// <summary>
	/// Drops all history and the trumpet banner, then rebuilds empty lists, zero heights and titles
	/// for each tab channel before subscribing to new messages.
	/// </summary>
	public void Reset()
	{
		trumpet_view = null;
		channel_titles = new string[channels_to_show.Length];
		msg_view_lists = new Dictionary<ChatMessageChannel, LinkedList<MessageView>>();
		msg_view_heights = new Dictionary<ChatMessageChannel, float>();
		for (int i = 0; i < channels_to_show.Length; i++)
		{
			channel_titles[i] = ChatSystemGUI.ChatChannelTitle[channels_to_show[i]];
			msg_view_lists.Add(channels_to_show[i], new LinkedList<MessageView>());
			msg_view_heights.Add(channels_to_show[i], 0.0f);
		}

		ChatSystemGUI.AddMessageListener(OnNewMessage);
	}

	public void Action() 
	{
		if(this.guiData == null || !this.guiData.isShow)
		{
			return;
		}

		// Keyboard text is copied through InputContent only when the keyboard reports done. The
		// keyboard is then dropped, so the next tap on the input field opens a fresh one.
		if (keyboard != null && keyboard.done)
		{
			this.InputContent = keyboard.text;
			keyboard.active = false;
			keyboard = null;
		}

		slide.Update();
	}

	public void Draw() 
	{
		if(guiData != null && guiData.isShow)
		{
			GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
			this.WindowFunc(guiData.id);
			GUI.EndGroup();
		}
	}

	private void WindowFunc(int id)
	{
		// IMGUI calls this for layout, input and repaint events. Message textures and labels are
		// drawn only on Repaint, while buttons run on every event so they can receive clicks.
		bool is_repaint = Event.current.type == EventType.Repaint;
		if (trumpet_view != null)
		{
			Graphics.DrawTextureWithPixBorder(guiRes.rects[2], guiRes.images[2], 10);
			GUI.BeginGroup(guiRes.rects[45]);
			GUI.EndGroup();
		}
		int old_index = selected_tag_index;
		// A tab change plays a sound and raises EVENT_CHANGE_CHANNEL, which changes the send
		// channel and scrolls the new tab to its bottom.
		selected_tag_index = GUI.Toolbar(guiRes.rects[33], selected_tag_index, channel_titles, tag_toolbar_style);
		if (old_index != selected_tag_index)
		{
			Control.audioManager.PlaySound("yx_ui_tabqiehuan");
			GUIEvent(8);
		}

		Graphics.DrawTextureWithPixBorder(guiRes.rects[12], guiRes.images[2], 10);

		GUI.BeginGroup(guiRes.rects[21]);
		LinkedList<MessageView> msg_view_list = msg_view_lists[channels_to_show[selected_tag_index]];
		LinkedListNode<MessageView> view_node = msg_view_list.First;
		// CurrSlidePos is the list's vertical offset. top_slide_pos tracks each view's bottom
		// edge. Views that end above the area are skipped but still advance viewpos_y, and the
		// loop stops once a view starts below the area. For example, with offset -150 and views 60
		// high, the first two end at -90 and -30 and are skipped, and the third is drawn from -30.
		float viewpos_y = slide.CurrSlidePos;
		float top_slide_pos = slide.CurrSlidePos;
		Rect clk_rect = new Rect();
		while (view_node != null)
		{
			var view = view_node.Value;
			top_slide_pos += view.maxHeight;
			if (top_slide_pos < 0)
			{
				viewpos_y += view.maxHeight;
				view_node = view_node.Next;
				continue;
			}
			if (viewpos_y > guiRes.rects[21].height)
			{
				break;
			}
			// Hyperlink hit areas are invisible buttons shifted by the view's top. They react only
			// while focused and while the slide reports a click rather than a drag.
			for (int j = 0; j < view.hyperlinks.Count; j++)
			{
				if (view.hyperlinks[j] == null)
				{
					continue;
				}
				clk_rect.x = view.hyperlinks[j].rect.x;
				clk_rect.y = viewpos_y + view.hyperlinks[j].rect.y;
				clk_rect.width = view.hyperlinks[j].rect.width;
				clk_rect.height = view.hyperlinks[j].rect.height;
				if (guiData.isFocus
					&& slide.IsClick
					&& GUI.Button(clk_rect, string.Empty, GUIStyle.none))
				{
					ChatSystemGUI.HandleLinkClicked(view.hyperlinks[j]);
					Control.audioManager.PlaySound("yx_ui_dianji");
				}
			}
			if (is_repaint)
			{
				for (int j = 0; j < view.viewBlocks.Count; j++)
				{
					clk_rect.x = view.viewBlocks[j].rect.x;
					clk_rect.y = viewpos_y + view.viewBlocks[j].rect.y;
					clk_rect.width = view.viewBlocks[j].rect.width;
					clk_rect.height = view.viewBlocks[j].rect.height;
					if (view.viewBlocks[j].isImage)
					{
						// Image blocks use their content string as the key into faceTextures.
						GUI.DrawTexture(clk_rect, ChatSystemGUI.faceTextures[view.viewBlocks[j].content]);
					}
					else
					{
						GUI.Label(clk_rect, view.viewBlocks[j].content, ChatSystemGUI.textStyle);
					}
				}
			}
			viewpos_y += view.maxHeight;
			view_node = view_node.Next;
		}

		slide.DrawSlideBar(guiRes.rects[21], 10, null);

		GUI.EndGroup();

		if (GUI.Button(guiRes.rects[39], string.Empty, GUIStyle.none))
		{
			Control.guiManager.OpenGUI(ChatRoomGUI.Instance);
		}
		if (GUI.Button(guiRes.rects[40], string.Empty, GUIStyle.none))
		{
			this.GUIEvent(1);
		}
		if (GUI.Button(guiRes.rects[35], string.Empty, GUIStyle.none))
		{
			this.GUIEvent(EVENT_SET_BAN);
		}
		if (GUI.Button(guiRes.rects[36], string.Empty, GUIStyle.none))
		{
			Control.audioManager.PlaySound("yx_ui_dianji");
			this.GUIEvent(EVENT_MAX_MIN);
		}
		// Unread room count badge; counts above 99 show as 99+.
		if (is_repaint)
		{
			GUI.DrawTexture(guiRes.rects[35], guiRes.images[35]);
			if (is_max_size)
			{
				GUI.DrawTexture(guiRes.rects[36], guiRes.images[36]);
			}
			else
			{
				GUI.DrawTexture(guiRes.rects[37], guiRes.images[37]);
			}
			GUI.DrawTexture(guiRes.rects[40], guiRes.images[40]);
			GUI.DrawTexture(guiRes.rects[39], guiRes.images[39]);
			if (ChatRoomGUI.Instance.TotalNewCount > 0)
			{
				GUI.DrawTexture(guiRes.rects[47], guiRes.images[47]);
				if (ChatRoomGUI.Instance.TotalNewCount > 99)
				{
					GUI.Label(guiRes.rects[47], "99+", CommonText.str16middleStyles[0]);
				}
				else
				{
					GUI.Label(guiRes.rects[47], ChatRoomGUI.Instance.TotalNewCount.ToString(), CommonText.str16middleStyles[0]);
				}
			}
		}
		GUI.DrawTexture(guiRes.rects[18], guiRes.images[18]);
		// Send controls are live only for channels IsCanSend accepts. Otherwise they are drawn
		// grayed with a fixed notice.
		if (IsCanSend(current_send_channel))
		{
			if (GUI.Button(guiRes.rects[38], string.Empty, GUIStyle.none))
			{
				this.GUIEvent(1);
			}
			GUI.DrawTexture(guiRes.rects[38], guiRes.images[38]);
			if (GUI.Button(guiRes.rects[41], string.Empty, GUIStyle.none))
			{
				this.GUIEvent(EVENT_FUNCTION);
			}
			GUI.DrawTexture(guiRes.rects[41], guiRes.images[41]);
			string inputtip = string.Format("发送消息到{0}频道", ChatSystemGUI.ChatChannelTitle[current_send_channel]);
			if (current_send_channel == ChatMessageChannel.EMSGTYPE_PRIVATE
				&& current_chat_player_name.Length > 0)
			{
				inputtip = "@" + current_chat_player_name + ":";
			}
			// Remaining cooldown in whole seconds, rounded to nearest. For example, a 10 s
			// cooldown sent 3.7 s ago gives (int)(10 - 3.7 + 0.5) = 6. Once the cooldown has
			// passed the value is zero or negative, and the normal send button shows.
			int countdown_sec = 0;
			if (ChatSystemManager.SendMsgCD[current_send_channel] > 0.0f)
			{
				countdown_sec = (int)(ChatSystemManager.SendMsgCD[current_send_channel]
							- (Time.time - ChatSystemManager.LastSendTime[current_send_channel]) + 0.5f);
			}
			// The hint text is drawn under the input only while the input is empty.
			if (input_content.Length <= 0)
			{
				GUI.Label(guiRes.rects[31], inputtip, CommonText.str22leftStyles[9]);
			}
			GUI.Label(guiRes.rects[31], input_content, ChatSystemGUI.editStyle);
			if (GUI.Button(guiRes.rects[31], string.Empty, GUIStyle.none))
			{
				if (keyboard == null)
				{
					// Opens the keyboard on the current input with the hint as placeholder, or
					// reactivates the keyboard that is already open.
					keyboard = TouchScreenKeyboard.Open(input_content, TouchScreenKeyboardType.Default, false, false, false, false, inputtip);
				}
				else
				{
					keyboard.active = true;
				}
			}
			Event e = Event.current;
			// Releasing the keyboard on Return clears the reference, so Action no longer polls it.
			if (guiData.isFocus && e.type == EventType.KeyUp && e.keyCode == KeyCode.Return && keyboard != null)
			{
				keyboard.active = false;
				keyboard = null;
			}

			// The send button is grayed during a cooldown (with the seconds shown) and while a
			// send is in progress.
			if (countdown_sec > 0)
			{
				MyGUI.Label(guiRes.rects[20], string.Format("发送({0})", countdown_sec), CommonStyle.buttonGrayStyle);
			}
			else if (ChatSystemManager.IsSendingMessage)
			{
				MyGUI.Label(guiRes.rects[20], "发送", CommonStyle.buttonGrayStyle);
			}
			else if (MyGUI.Button(guiRes.rects[20], "发送", CommonStyle.buttonStyle))
			{
				Control.audioManager.PlaySound("yx_ui_dianji");
				this.GUIEvent(EVENT_SEND);
			}
		}
		else
		{
			Graphics.DrawGrayTexture(guiRes.rects[38], guiRes.images[38]);
			Graphics.DrawGrayTexture(guiRes.rects[41], guiRes.images[41]);
			GUI.Label(guiRes.rects[31], "该频道无法发送消息", CommonText.str22leftStyles[9]);
			MyGUI.Label(guiRes.rects[20], "发送", CommonStyle.buttonGrayStyle);
		}
		// The close button is active only in the normal, non-maximised size.
		if (!is_max_size && GUI.Button(guiRes.rects[34], string.Empty, GUIStyle.none))
		{
			Control.audioManager.PlaySound("yx_ui_dianji");
			this.GUIEvent(EVENT_CLOSE);
		}
	}

	public int CurrentClickButton()
	{
		return -1;
	}

	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
	}

	public GuiData GetGUIData()
	{

		return this.guiData;
	}

	/// <summary>
	/// The code is recorded on the GUI manager even without focus, but actions run only while
	/// focused.
	/// </summary>
	public void GUIEvent(Int32 eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (!this.guiData.isFocus)
		{
			return;
		}
		switch (eventType)
		{
			case EVENT_MAX_MIN:
				// Toggles the size by the height of rects[34]. Every rect above the top of
				// rects[12] moves up by that amount when maximising and down when restoring. The
				// keys are copied first because the dictionary is written during the loop.
				// rects[12] and rects[21] are then rebuilt from their saved values, growing
				// upward. For example, with rects[34] 40 high, maximising raises rects[21].y by 40
				// and adds 40 to its height.
				is_max_size = !is_max_size;
				Rect rect1 = guiRes.rects[EVENT_SET_BAN];
				Rect rect2 = guiRes.rects[21];
				float offset_y = guiRes.rects[34].height;
				if (!is_max_size)
				{
					offset_y = -offset_y;
				}
				int[] r_keys = new int[guiRes.rects.Keys.Count];
				guiRes.rects.Keys.CopyTo(r_keys, 0);
				for(int i = 0; i < r_keys.Length; i++)
				{
					int key = r_keys[i];
					Rect rect = guiRes.rects[key];
					if (rect.y < rect1.y)
					{
						rect.y -= offset_y;
					}
					guiRes.rects[key] = rect;
				}
				guiRes.rects[EVENT_SET_BAN] = new Rect(rect1.x, rect1.y - offset_y, rect1.width, rect1.height + offset_y);
				guiRes.rects[21] = new Rect(rect2.x, rect2.y - offset_y, rect2.width, rect2.height + offset_y);
				// Keeps the slide's touch area matched to the resized message area.
				slide.ResizeTouchRect(guiRes.rects[21]);
				break;
			case EVENT_SET_BAN:
				Control.guiManager.OpenGUI(new ChatConfigGUI());
				break;
			case EVENT_FUNCTION:
				Control.guiManager.OpenGUI(new ChatFunctionGUI(OnFunctionGUIInput, Screen.width, guiRes.rects[41].y));
				break;
			case EVENT_SEND:
				// Input, channel and private target are passed by ref so the send can update them.
				// On failure, the callback restores the text through InputContent.
				ChatSystemGUI.SendChatMessage(ref input_content, ref current_send_channel, ref current_chat_player_id, ref current_chat_player_name, OnSendMessageFailed);
				break;
			case EVENT_CHANGE_CHANNEL:
				SetChannel(channels_to_show[selected_tag_index]);
				break;
			case EVENT_CLOSE:
				Control.guiManager.CloseGUI();
				break;
			default:
				break;
		}
	}

	public void SetChannel(ChatMessageChannel channel)
	{
		// Expects a tab channel: FindIndex gives -1 for any other, and msg_view_heights has no key
		// for it. The All tab sends to World, because All itself cannot be sent to.
		selected_tag_index = Array.FindIndex(channels_to_show, (item) => item == channel);
		slide.MoveToBottom(msg_view_heights[channel]);
		switch (channel)
		{
			case ChatMessageChannel.EMSGTYPE_ALL:
				current_send_channel = ChatMessageChannel.EMSGTYPE_WORLD;
				break;
			default:
				current_send_channel = channel;
				break;
		}
	}

	/// <summary>
	/// Camp needs a nonzero bCamp on the player. Channels not listed are refused.
	/// </summary>
	public bool IsCanSend(ChatMessageChannel channel)
	{
		switch (channel)
		{
			case ChatMessageChannel.EMSGTYPE_ALL:
			case ChatMessageChannel.EMSGTYPE_SYSTEM:
			case ChatMessageChannel.EMSGTYPE_NOTICE:
				return false;
			case ChatMessageChannel.EMSGTYPE_PRIVATE:
			case ChatMessageChannel.EMSGTYPE_NATIVE:
			case ChatMessageChannel.EMSGTYPE_TEAM:
			case ChatMessageChannel.EMSGTYPE_GUILD:
			case ChatMessageChannel.EMSGTYPE_WORLD:
			case ChatMessageChannel.EMSGTYPE_TRUMPET:
				return true;
			case ChatMessageChannel.EMSGTYPE_CAMP:
				if (PlayerManager.player.bCamp != 0)
				{
					return true;
				}
				return false;
			default:
				return false;
		}
	}

	public void SetFoucs(bool ok)
	{
		// Focus gates both GUIEvent actions and the slide's input handling.
		this.slide.Enable = this.guiData.isFocus = ok;
	}

	private void OnFunctionGUIInput(string content)
	{
		// Text picked in the function panel is appended through the property, so the length limit
		// still applies.
		InputContent += content;
	}

	private void OnSendMessageFailed(string content)
	{
		InputContent = content;
	}
}

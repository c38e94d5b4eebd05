/*
 * A chat window drawn with Unity's immediate-mode GUI, for private chats with separate
 * conversations or for one shared group conversation. All member and message state is cached per
 * logged-in player id, so each character sees its own lists. OnNewMessage, registered with
 * ChatSystemGUI, files each message under the right conversation and builds a MessageView for it.
 * It trims each list to show_count and keeps a running total height. WindowFunc draws the member
 * list and only the messages that fall inside the scroll area, then sends the draft through
 * ChatSystemGUI subject to a per-channel cooldown. Text is entered through a touch keyboard that
 * Action polls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Other code can reach a shared instance through Instance, which uses the default private mode and
/// channel. The public constructor also allows separate windows for other modes and channels.
/// </summary>
public class ChatRoomGUI : IGUI
{
    /// <summary>
    /// player_slide scrolls the member list, and slide scrolls the message area.
    /// </summary>
    private Slide player_slide;
    private Slide slide;

    private GUIResource guiRes;
    /// <summary>
    /// This is the vertical gap added after each message. It is the height of the rect at index 8
    /// minus that at index 39, the content rect whose size also bounds the message text.
    /// </summary>
    private float message_space;
    private GuiData guiData;
    /// <summary>
    /// The two bubble styles mirror each other's horizontal borders, so the stretched pointed side
    /// sits on the left for others and on the right for the player.
    /// </summary>
    private GUIStyle others_bg;
    private GUIStyle self_bg;

    /// <summary>
    /// max_height always equals the sum of maxHeight plus message_space over the views in list;
    /// adding and trimming both update it. input_content holds the unsent draft for this
    /// conversation, so switching members keeps each draft.
    /// </summary>
    private class MessageViewList
    {
        public float max_height;
        public LinkedList<MessageView> list = new LinkedList<MessageView>();
        public string input_content = string.Empty;
    }

    /// <summary>
    /// Holds all chat state for one logged-in player id.
    /// </summary>
    private class ChatMemberManager
    {
        public List<ChatMember> chat_members = new List<ChatMember>();
        public Dictionary<int, MessageViewList> chat_view_lists = new Dictionary<int, MessageViewList>();
        public MessageViewList group_chat_view_list = new MessageViewList();
    }

    /// <summary>
    /// Entries are added lazily by the three properties below and are never removed in this class.
    /// </summary>
    private Dictionary<long, ChatMemberManager> member_cache = new Dictionary<long, ChatMemberManager>();
    /// <summary>
    /// A null value means nothing is selected, and WindowFunc then draws placeholders and returns
    /// early.
    /// </summary>
    private MessageViewList current_view_list;
    private ChatMember current_chat_member;

    private ChatMode mode;
    private ChatMessageChannel listen_channel;
    /// <summary>
    /// Counts messages that arrived while hidden, plus the unread totals added by Close. Open
    /// resets it to zero.
    /// </summary>
    private int total_new_count;

    /// <summary>
    /// This caps each conversation's list. For example, adding the 101st message drops the oldest
    /// one.
    /// </summary>
    private int show_count = 100;

    /// <summary>
    /// Window rects come from the GUIResource origin. The Slide areas are moved into screen space
    /// with OffsetRect, while drawing inside the group uses the rects unshifted.
    /// </summary>
    public ChatRoomGUI(ChatMode mode = ChatMode.Private, ChatMessageChannel listen_channel = ChatMessageChannel.EMSGTYPE_PRIVATE)
    {
        guiRes = new GUIResource("ChatRoomGUI");
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_ChatRoomGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        others_bg = new GUIStyle();
        others_bg.normal.background = guiRes.images[20];
        others_bg.border = new RectOffset(20, 8, 25, 10);
        self_bg = new GUIStyle();
        self_bg.normal.background = guiRes.images[15];
        self_bg.border = new RectOffset(8, 20, 25, 10);
        message_space = guiRes.rects[8].height - guiRes.rects[39].height;

        player_slide = new Slide(OffsetRect(guiRes.rects[1], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000);
        slide = new Slide(OffsetRect(guiRes.rects[4], guiData.x, guiData.y), Control.inputManager, -1, SlideType.UpDown, 1000);
        this.mode = mode;
        this.listen_channel = listen_channel;
        SocialManager.OnGetRoleProfession += OnGetRoleProfession;
        Reset();
    }

    private static ChatRoomGUI instance = null;
    public static ChatRoomGUI Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ChatRoomGUI();
            }
            return instance;
        }
    }

    /// <summary>
    /// Reading this creates the current player's ChatMemberManager on first access, so any of these
    /// three properties may add a cache entry.
    /// </summary>
    public List<ChatMember> chat_members
    {
        get
        {
            if (!member_cache.ContainsKey(PlayerManager.player.id))
                member_cache.Add(PlayerManager.player.id, new ChatMemberManager());
            return member_cache[PlayerManager.player.id].chat_members;
        }
    }

    private Dictionary<int, MessageViewList> chat_view_lists
    {
        get
        {
            if (!member_cache.ContainsKey(PlayerManager.player.id))
                member_cache.Add(PlayerManager.player.id, new ChatMemberManager());
            return member_cache[PlayerManager.player.id].chat_view_lists;
        }
    }

    private MessageViewList group_chat_view_list
    {
        get
        {
            if (!member_cache.ContainsKey(PlayerManager.player.id))
                member_cache.Add(PlayerManager.player.id, new ChatMemberManager());
            return member_cache[PlayerManager.player.id].group_chat_view_list;
        }
    }

    public int TotalNewCount
    {
        get { return total_new_count; }
    }

    /// <summary>
    /// Adds this window's GUIResource to the GUI manager's resource list.
    /// </summary>
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    ~ChatRoomGUI()
    {
        ChatSystemGUI.RemoveMessageListener(OnNewMessage);
    }

    /// <summary>
    /// Clears the selection and registers OnNewMessage with ChatSystemGUI.
    /// </summary>
    public void Reset()
    {
        current_chat_member = null;
        current_view_list = null;
        ChatSystemGUI.AddMessageListener(OnNewMessage);
    }

    public void Init()
    {
    }
    /// <summary>
    /// In private mode with no selection, it picks the first member with unread messages and leaves
    /// that count as it is. Failing that, it picks the first member and zeroes its count. This
    /// relies on AddChatMember having created a view list for every member id.
    /// </summary>
    public void Open()
    {
        if (mode == ChatMode.Private && current_chat_member == null && chat_members.Count > 0)
        {
            current_chat_member = chat_members.Find(item => item.unread_msg > 0);
            if (current_chat_member == null)
            {
                current_chat_member = chat_members[0];
                current_chat_member.unread_msg = 0;
            }
            current_view_list = chat_view_lists[current_chat_member.id];
        }
        total_new_count = 0;
        guiData.isShow = true;
    }

    /// <summary>
    /// Adds every member's unread count to total_new_count, on top of the hidden-time counts that
    /// OnNewMessage adds.
    /// </summary>
    public void Close()
    {
        guiData.isShow = false;
        for (int i = 0; i < chat_members.Count; ++i)
        {
            total_new_count += chat_members[i].unread_msg;
        }
    }

    /// <summary>
    /// Runs only while the window is shown and focused. A mouse press outside the window rect
    /// closes it.
    /// </summary>
    public void Action()
    {
        if ((!guiData.isFocus) || (!guiData.isShow)) return;

        player_slide.Update();
        slide.Update();

        if (Control.inputManager.GetMouseButton(0))
        {
            if (!new Rect(guiData.x, guiData.y, guiData.width, guiData.height).Contains(Control.inputManager.ScaledScreenMousePosition))
            {
                Control.guiManager.CloseGUI(this);
            }
        }

        // The finished keyboard text goes through InputContent, so it is truncated to the input
        // limit before it is stored.
        if (keyboard != null && keyboard.done && current_view_list != null)
        {
            InputContent = keyboard.text;
            keyboard.active = false;
            keyboard = null;
        }
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Runs for every IMGUI event, inside the group that Draw begins, so guiRes rects are
    /// window-relative here.
    /// </summary>
    private void WindowFunc(int id)
    {
        // Message blocks are skipped in the Layout event.
        bool is_layout = Event.current.type == EventType.Layout;

        Graphics.DrawTextureWithPixBorder(guiRes.rects[29], guiRes.images[29], 10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[25], guiRes.images[25], 10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[26], guiRes.images[25], 10);

        if (chat_members.Count > 0)
        {
            GUI.BeginGroup(guiRes.rects[1]);
            // Subtracting the group's own position turns window-relative rects into group-local
            // ones, and CurrSlidePos shifts all rows. Row i is drawn at CurrSlidePos plus i times
            // the row height of the rect at index 3.
            float origin_x = -guiRes.rects[1].x;
            float origin_y = player_slide.CurrSlidePos - guiRes.rects[1].y;

            for (int i = 0; i < chat_members.Count; ++i)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[2], origin_x, origin_y), guiRes.images[2]);
                //职业图标
                GUI.DrawTexture(OffsetRect(guiRes.rects[10], origin_x, origin_y), CommonIcon.ProfessorIcon[chat_members[i].profession]);
                GUI.Label(OffsetRect(guiRes.rects[31], origin_x, origin_y), chat_members[i].name, CommonText.str20middleStyles[10]);
                GUI.Label(OffsetRect(guiRes.rects[30], origin_x, origin_y), chat_members[i].social_type_name, CommonText.str20middleStyles[10]);
                // A press selects a member only when player_slide reports IsClick as well as the
                // button firing. In group mode a press only plays the sound.
                if (GUI.Button(OffsetRect(guiRes.rects[2], origin_x, origin_y), string.Empty, GUIStyle.none) && player_slide.IsClick)
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    if (mode == ChatMode.Private)
                    {
                        current_chat_member = chat_members[i];
                        current_view_list = chat_view_lists[current_chat_member.id];
                        // A newly selected conversation opens scrolled to its bottom, and its
                        // unread badge is cleared.
                        slide.SlideToBottom(current_view_list.max_height);
                        current_chat_member.unread_msg = 0;
                    }
                }

                if (chat_members[i].unread_msg > 0)
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[9], origin_x, origin_y), guiRes.images[9]);
                    GUI.Label(OffsetRect(guiRes.rects[9], origin_x, origin_y), chat_members[i].unread_msg.ToString(), CommonText.str16middleStyles[0]);
                }
                if (current_chat_member == chat_members[i])
                {
                    GUI.DrawTexture(OffsetRect(guiRes.rects[48], origin_x, origin_y), guiRes.images[48]);
                }
                origin_y += guiRes.rects[3].height;
            }
            // Each frame the scroll length is set to the row height times the member count.
            player_slide.MaxLength = guiRes.rects[3].height * chat_members.Count;
            player_slide.DrawSlideBar(guiRes.rects[1], 10, null);
            GUI.EndGroup();
        }
        else
        {
            GUI.Label(guiRes.rects[1], "没有聊天对象", CommonText.str24middleStyles[9]);
        }

        GUI.DrawTexture(guiRes.rects[46], guiRes.images[46]);
        MyGUI.Label(guiRes.rects[11], "私  聊", CommonText.str30middleStyles[0]);
        if (mode == ChatMode.Private && current_chat_member != null)
        {
            GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);
            GUI.Label(guiRes.rects[38], current_chat_member.name, CommonText.str24middleStyles[10]);
            GUI.DrawTexture(guiRes.rects[27], guiRes.images[27]);
            // This button removes the selected member. RemoveChatMember picks another member or
            // clears the selection, and it closes the window when no members remain.
            if (GUI.Button(guiRes.rects[27], string.Empty, CommonStyle.circleEmptyButtonStyle))
            {
                Control.audioManager.PlaySound("yx_ui_dianji");
                RemoveChatMember(current_chat_member);
            }
        }

        //表情按钮
        GUI.DrawTexture(guiRes.rects[22], guiRes.images[22]);
        //文本输入区域背景
        GUI.DrawTexture(guiRes.rects[21], guiRes.images[21]);
        // Opens ChatFunctionGUI, whose chosen content is appended to the draft through
        // OnFunctionGUIInput.
        if (GUI.Button(guiRes.rects[7], string.Empty, GUIStyle.none))
        {
            Control.guiManager.OpenGUI(new ChatFunctionGUI(OnFunctionGUIInput, Screen.width, guiRes.rects[7].y + guiData.y));
        }
        GUI.DrawTexture(guiRes.rects[7], guiRes.images[7]);

        if (current_view_list == null)
        {
            GUI.Label(guiRes.rects[4], "没有聊天消息", CommonText.str24middleStyles[9]);
            MyGUI.Label(guiRes.rects[24], "发送", CommonStyle.buttonGrayStyle);
            return;
        }

        GUI.BeginGroup(guiRes.rects[4]);
        //绘制滚动区域内的内容
        Vector2 current_real_msg_pos = Vector2.zero;
        var it = current_view_list.list.First;
        // min_y tracks the top of the current message and max_y its bottom, both in group space
        // starting from the scroll offset. Messages wholly above the area are skipped, and the
        // loop stops once a top passes the area height. For example, with offset -500 and a
        // 120-high message plus a 10 gap, max_y is -370, so that message is skipped.
        float min_y = slide.CurrSlidePos;
        float max_y = slide.CurrSlidePos;
        Rect r = new Rect();
        while (it != null)
        {
            MessageView mv = it.Value;
            max_y += mv.maxHeight + message_space;
            if(max_y < 0)
            {
                min_y += mv.maxHeight + message_space;
                it = it.Next;
                continue;
            }
            if (min_y > guiRes.rects[4].height)
                break;
            float origin_x = -guiRes.rects[4].x;
            float origin_y = min_y - guiRes.rects[4].y;

            //绘制气泡
            if (mv.message.senderID == PlayerManager.player.id)
            {
                //自己的消息
                //绘制接收时间
                GUI.Label(OffsetRect(guiRes.rects[41], origin_x, origin_y), mv.recv_time_info, CommonText.str20rightStyles[9]);
                //气泡尖角
                GUI.DrawTexture(OffsetRect(new Rect(guiRes.rects[16].x + guiRes.rects[16].width, guiRes.rects[16].y, -guiRes.rects[16].width, guiRes.rects[16].height),
                    origin_x, origin_y), guiRes.images[18]);
                GUI.DrawTexture(OffsetRect(guiRes.rects[17], origin_x, origin_y), CommonIcon.ProfessorIcon[PlayerManager.player.iProfessionID]);
                // The bubble keeps its right edge fixed and grows leftward by maxWidth. Its height
                // grows by maxHeight less the content rect height.
                GUI.Label(OffsetRect(new Rect(guiRes.rects[15].x - mv.maxWidth, guiRes.rects[15].y,
                            guiRes.rects[15].width + mv.maxWidth, guiRes.rects[15].height + mv.maxHeight - guiRes.rects[39].height), origin_x, origin_y), string.Empty, self_bg);
                // The text starts maxWidth to the left of the content rect's right edge, so it
                // lines up on the right. Subtracting the group rect's position makes it
                // group-local.
                current_real_msg_pos.Set(guiRes.rects[39].xMax - guiRes.rects[4].x - mv.maxWidth, guiRes.rects[39].y - guiRes.rects[4].y);
            }
            else
            {
                //绘制接收时间
                GUI.Label(OffsetRect(guiRes.rects[42], origin_x, origin_y), mv.recv_time_info, CommonText.str20leftStyles[9]);
                //气泡尖角
                GUI.DrawTexture(OffsetRect(guiRes.rects[18], origin_x, origin_y), guiRes.images[18]);

                //头像占位(他人头像)
                GUI.DrawTexture(OffsetRect(guiRes.rects[19], origin_x, origin_y), CommonIcon.ProfessorIcon[mv.chat_member.profession]);
                //气泡
                GUI.Label(OffsetRect(new Rect(guiRes.rects[20].x, guiRes.rects[20].y,
                            guiRes.rects[20].width + mv.maxWidth, guiRes.rects[20].height + mv.maxHeight - guiRes.rects[39].height), origin_x, origin_y), string.Empty, others_bg);
                current_real_msg_pos.Set(guiRes.rects[39].x - guiRes.rects[4].x, guiRes.rects[39].y - guiRes.rects[4].y);
            }

            //绘制超链接按钮
            for (int i = 0; i < mv.hyperlinks.Count; ++i)
            {
                if (mv.hyperlinks[i] == null) continue;

                r.x = mv.hyperlinks[i].rect.x + current_real_msg_pos.x;
                r.y = min_y + mv.hyperlinks[i].rect.y + current_real_msg_pos.y;
                r.width = mv.hyperlinks[i].rect.width;
                r.height = mv.hyperlinks[i].rect.height;
                if (guiData.isFocus && slide.IsClick && GUI.Button(r, string.Empty, GUIStyle.none))
                {
                    Control.audioManager.PlaySound("yx_ui_dianji");
                    ChatSystemGUI.HandleLinkClicked(mv.hyperlinks[i]);
                }
            }

            if (!is_layout)
            {
                //绘制消息块
                for (int i = 0; i < mv.viewBlocks.Count; ++i)
                {
                    r.x = mv.viewBlocks[i].rect.x + current_real_msg_pos.x;
                    r.y = min_y + mv.viewBlocks[i].rect.y + current_real_msg_pos.y;
                    r.width = mv.viewBlocks[i].rect.width;
                    r.height = mv.viewBlocks[i].rect.height;
                    if (mv.viewBlocks[i].isImage)
                    {
                        // Image blocks use their content as the key into faceTextures, while text
                        // blocks are drawn as labels.
                        GUI.DrawTexture(r, ChatSystemGUI.faceTextures[mv.viewBlocks[i].content]);
                    }
                    else
                    {
                        GUI.Label(r, mv.viewBlocks[i].content, ChatSystemGUI.textStyle);
                    }
                }
            }
            // Advances the top to the next message, keeping min_y in step with max_y.
            min_y += mv.maxHeight + message_space;
            it = it.Next;
        }
        slide.MaxLength = current_view_list.max_height;
        slide.DrawSlideBar(guiRes.rects[4], 10, null);
        GUI.EndGroup();

        // The remaining wait is the cooldown minus the seconds since the last send, rounded by
        // adding 0.5 before the int cast. For example, a 5 s cooldown with 1.2 s elapsed gives
        // 4.3, which becomes 4. Once the wait runs out the result drops to 0 or below and Send
        // becomes a button.
        int send_cool_down = 0;
        if (ChatSystemManager.SendMsgCD[listen_channel] > 0)
            send_cool_down = (int)(ChatSystemManager.SendMsgCD[listen_channel] - (Time.time - ChatSystemManager.LastSendTime[listen_channel]) + 0.5f);
        if (send_cool_down > 0)
            MyGUI.Label(guiRes.rects[24], string.Format("发送({0})", send_cool_down), CommonStyle.buttonGrayStyle);
        else if (MyGUI.Button(guiRes.rects[24], "发送", CommonStyle.buttonStyle))
        {
            Control.audioManager.PlaySound("yx_ui_dianji");
            // The draft is passed by ref, so the call may change it directly, and
            // OnSendMessageFailed gets the content back on failure. Group mode passes throwaway
            // locals because ref needs variables.
            if (mode == ChatMode.Private)
            {
                ChatSystemGUI.SendChatMessage(ref current_view_list.input_content, ref listen_channel, ref current_chat_member.id, ref current_chat_member.name, OnSendMessageFailed);
            }
            else
            {
                int unuse = -1;
                string unuse_str = string.Empty;
                ChatSystemGUI.SendChatMessage(ref current_view_list.input_content, ref listen_channel, ref unuse, ref unuse_str, OnSendMessageFailed);
            }
        }

        string hint_text = "输入消息";
        if (mode == ChatMode.Private && current_chat_member.name.Length > 0)
            hint_text = "@" + current_chat_member.name + ":";
        // The hint appears only while the draft is empty, and the draft label is drawn over the
        // same rect.
        if (current_view_list.input_content.Length <= 0)
            GUI.Label(guiRes.rects[44], hint_text, CommonText.str22leftStyles[9]);
        GUI.Label(guiRes.rects[44], current_view_list.input_content, ChatSystemGUI.editStyle);

        // Tapping the input rect opens a touch keyboard seeded with the draft and hint, or
        // reactivates the one already open.
        if (GUI.Button(guiRes.rects[44], string.Empty, GUIStyle.none))
        {
            if (keyboard == null)
                keyboard = TouchScreenKeyboard.Open(current_view_list.input_content, TouchScreenKeyboardType.Default, false, false, false, false, hint_text);
            else
                keyboard.active = true;
        }

        Event e = Event.current;
        // Return while focused dismisses and releases the keyboard. Once it is null, Action has no
        // keyboard left to copy text from.
        if (guiData.isFocus && e.type == EventType.KeyDown && e.keyCode == KeyCode.Return && keyboard != null)
        {
            keyboard.active = false;
            keyboard = null;
        }
    }

    /// <summary>
    /// This is static, so all ChatRoomGUI instances share one keyboard.
    /// </summary>
    static private TouchScreenKeyboard keyboard = null;

    /// <summary>
    /// Rect is a struct, so the caller's rect is left unchanged and a moved copy is returned.
    /// </summary>
    private Rect OffsetRect(Rect src, float x, float y)
    {
        src.x += x;
        src.y += y;
        return src;
    }

    public int CurrentClickButton()
    {
        return -1;
    }

    // 画hint,tips
    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
    }

    // 取guidata数据
    public GuiData GetGUIData()
    {
        return guiData;
    }
    // 取guid事件列表
    public void GUIEvent(int eventType)
    {

    }

    /// <summary>
    /// Only the message slide follows focus, while player_slide is not toggled here.
    /// </summary>
    public void SetFoucs(bool ok)
    {
        slide.Enable = guiData.isFocus = ok;
    }

    /// <summary>
    /// Messages on other channels are ignored. The player's own outgoing messages go to the
    /// receiver's conversation and are dropped if that member is unknown. Messages from an unknown
    /// sender create a member through AddChatMember.
    /// </summary>
    private void OnNewMessage(ChatMessage message)
    {
        if (listen_channel != message.channel) return;

        ChatMember member = null;
        if (message.senderID == PlayerManager.player.id)
        {
            member = chat_members.Find(item => item.id == message.recverID);
            if (member == null)
            {
                Debuger.Log("聊天室未找到聊天对象ID:" + message.recverID);
                return;
            }
        }
        else
        {
            member = chat_members.Find(item => item.id == message.senderID);
            if (member == null)
            {
                member = new ChatMember();
                member.id = (int)message.senderID;
                member.name = message.senderName;
                member.profession = message.senderProfession;
                AddChatMember(member);
            }
        }
        // The unread count rises only for a member other than the selected one. A new sender that
        // AddChatMember just made current, because the window was hidden or nothing was selected,
        // gets no unread increment.
        if (member != current_chat_member)
        {
            member.unread_msg++;
            member.last_send_time = Time.time;
        }
        if (!guiData.isShow)
            ++total_new_count;

        MessageViewList mvl = null;
        // Group mode files every message in the shared list. Private mode uses the member's own
        // list and plays the whisper sound even if no list exists.
        if (mode == ChatMode.Group)
        {
            mvl = group_chat_view_list;
        }
        else
        {
            if (chat_view_lists.ContainsKey(member.id))
            {
                mvl = chat_view_lists[member.id];
            }
            Control.audioManager.PlaySound("yx_ui_xx_miyu");
        }
        if (mvl == null) return;
        // Wraps the text to the content rect's width minus one font size.
        MessageView mv = ChatSystemGUI.GenerateMessageView(message, guiRes.rects[39].width - ChatSystemGUI.textStyle.fontSize);
        mv.chat_member = member;
        mv.recv_time_info = Utils.TimeFormatToDate(message.recvTime);
        mvl.list.AddLast(mv);
        // Keeps max_height equal to the sum over the list, adding on append and subtracting the
        // dropped view on trim.
        mvl.max_height += mv.maxHeight + message_space;
        if (mvl.list.Count > show_count)
        {
            MessageView first_mv = mvl.list.First.Value;
            mvl.list.RemoveFirst();
            mvl.max_height -= first_mv.maxHeight + message_space;
        }
        // New messages auto-scroll only the conversation currently shown.
        if (current_view_list == mvl)
        {
            slide.SlideToBottom(mvl.max_height);
        }

    }

    public void AddChatMember(int player_id, string name, byte profession)
    {
        ChatMember member = new ChatMember();
        member.id = player_id;
        member.name = name;
        member.profession = profession;
        AddChatMember(member);
    }

    /// <summary>
    /// Ensures the id has a view list. If a member with that id is already listed, that existing
    /// object is kept and updated, and the passed one is discarded. In private mode the member
    /// becomes selected when the window is hidden or nothing is selected. A profession of 0
    /// triggers a lookup that OnGetRoleProfession answers.
    /// </summary>
    public void AddChatMember(ChatMember member)
    {
        if (!chat_view_lists.ContainsKey(member.id))
        {
            chat_view_lists.Add(member.id, new MessageViewList());
        }
        ChatMember origin_member = chat_members.Find(item => item.id == member.id);
        if (origin_member == null)
            chat_members.Add(member);
        else member = origin_member;
        member.social_type_name = SocialManager.SocialTypeNames[SocialManager.GetSocialType(member.id)];
        if (mode == ChatMode.Private)
        {
            if ((!guiData.isShow) || current_chat_member == null)
            {
                current_chat_member = member;
                current_view_list = chat_view_lists[member.id];
            }
        }
        if (member.profession == 0)
        {
            SocialManager.GetRoleProfession(true, member.id);
        }
    }

    public void RemoveChatMember(ChatMember member)
    {
        RemoveChatMember(member.id);
    }

    /// <summary>
    /// Ids without a view list are ignored. The view list itself stays in chat_view_lists, so
    /// re-adding the same id brings back its history. When the selected member is removed and
    /// others remain, the first remaining member becomes selected.
    /// </summary>
    public void RemoveChatMember(int player_id)
    {
        if (!chat_view_lists.ContainsKey(player_id)) return;

        chat_members.RemoveAll(item => item.id == player_id);
        if (mode == ChatMode.Private)
        {
            if (current_chat_member != null && current_chat_member.id == player_id && chat_members.Count > 0)
            {
                current_chat_member = chat_members[0];
                current_view_list = chat_view_lists[current_chat_member.id];
            }
            else
            {
                current_chat_member = null;
                current_view_list = null;
            }
        }
        if (chat_members.Count < 1)
            Control.guiManager.CloseGUI(this);
    }

    /// <summary>
    /// The ids are copied first because RemoveChatMember changes chat_members, which would break a
    /// loop over that list.
    /// </summary>
    public void RemoveAllMembers()
    {
        List<int> ids = new List<int>();
        for (int i = 0; i < chat_members.Count; ++i)
        {
            ids.Add(chat_members[i].id);
        }
        for (int i = 0; i < ids.Count; ++i )
        {
            RemoveChatMember(ids[i]);
        }
        ids.Clear();
        current_chat_member = null;
        current_view_list = null;
        Control.guiManager.CloseGUI(this);
    }

    /// <summary>
    /// Resets max_height together with the list so that the running total stays consistent with the
    /// empty list.
    /// </summary>
    public void RemoveGroupMessage()
    {
        group_chat_view_list.list.Clear();
        group_chat_view_list.input_content = string.Empty;
        group_chat_view_list.max_height = 0;

    }

    /// <summary>
    /// Puts the unsent text back into the draft, where InputContent truncates it again.
    /// </summary>
    void OnSendMessageFailed(string content)
    {
        InputContent = content;
    }

    void OnFunctionGUIInput(string content)
    {
        InputContent += content;
    }

    /// <summary>
    /// Reading gives an empty string when nothing is selected, and writing is then ignored. Writing
    /// cuts the value to InputStringLimitEN with CutStringEN and shows a two-second tip whenever
    /// the length changed.
    /// </summary>
    string InputContent
    {
        get
        {
            return current_view_list == null ? string.Empty : current_view_list.input_content;
        }
        set
        {
            if (current_view_list == null) return;

            current_view_list.input_content = ChatSystemGUI.CutStringEN(value, ChatSystemManager.InputStringLimitEN);
            if (current_view_list.input_content.Length != value.Length)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "输入字符数超出限制,截断超出部分", false));
            }
        }
    }

    /// <summary>
    /// Fills in the profession that AddChatMember requested, for a member still in the list.
    /// </summary>
    void OnGetRoleProfession(int player_id, byte profession_id)
    {
        ChatMember mem = chat_members.Find(item => item.id == player_id);
        if (mem != null)
        {
            mem.profession = profession_id;
        }
    }
}

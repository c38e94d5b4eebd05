/*
 * Turns chat messages into positioned, colour-tagged blocks for drawing, and turns typed input
 * into chat messages to send. Init prepares the shared text styles, loads the face images,
 * registers the hyperlink handlers and then releases any messages queued by AddMessage to the
 * listeners. GenerateMessageView lays out one message as a MessageView. Header, hyperlinks, faces
 * and text are wrapped at a given row width, and AnalyseHyperlink checks each embedded link's
 * sign. SendChatMessage expands the placeholder strings made by the Regist* methods through
 * input_hyperlink_to_show before it hands the text to ChatSystemManager.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class ChatSystemGUI
{
    public enum TextBreakMode
    {
        all_break = 0, // 全断式,来一个字符就判断长度,一个汉字相当于是两个英文字符的换行
        word_break // 英文所有字母加起来不够一个汉字宽度的
    }

    /// <summary>
    /// Scale factor that maps a 0–255 colour component into Unity's 0–1 range. For example, 245 *
    /// per_color is about 0.961.
    /// </summary>
    public const float per_color = (1.0f / 255.0f);
    /// <summary>
    /// Chooses how GenerateMessageView measures text before wrapping: one character at a time, or
    /// up to the next space, '&lt;' or '^'.
    /// </summary>
    public static TextBreakMode BreakMode = TextBreakMode.all_break;

    public static readonly Color PlayerTitleColor = new Color(245.0f*per_color, 128.0f*per_color, 3.0f*per_color);
    public static readonly string PlayerTitleColorCode = ViewBlock.ColorCode(PlayerTitleColor);

    public static readonly Color PlayerNameColor = new Color32(180,201,127,255);
    public static readonly string PlayerNameColorCode = ViewBlock.ColorCode(PlayerNameColor);

    public static readonly Color SelfNameColor = new Color32(103,118,229,255);
    public static readonly string SelfNameColorCode = ViewBlock.ColorCode(SelfNameColor);

    /// <summary>
    /// The (ChatMessageChannel)(-1) key stands for the combined view. GetShowChannels puts it
    /// first, so it needs a colour, a colour code and a title like the real channels.
    /// </summary>
    public static readonly Dictionary<ChatMessageChannel, Color> messageChannelColor = new Dictionary<ChatMessageChannel, Color>()
    {
        {ChatMessageChannel.EMSGTYPE_PRIVATE,new Color32(141,50,171,255)}, // 私聊 品红色
        {ChatMessageChannel.EMSGTYPE_NATIVE,new Color32(138,138,138,255)}, // 本地 灰色
        {ChatMessageChannel.EMSGTYPE_TEAM,new Color32(35,159,255,255)}, // 队伍 蓝色
        {ChatMessageChannel.EMSGTYPE_GUILD,new Color32(145,255,19,255)}, // 公会 绿色
        {ChatMessageChannel.EMSGTYPE_WORLD,new Color32(199,160,139,255)}, // 世界 棕褐色
        {ChatMessageChannel.EMSGTYPE_CAMP,new Color32(63,174,76,255)}, // 阵营 绿色
        {ChatMessageChannel.EMSGTYPE_SYSTEM,new Color32(245,128,3,255)}, // 系统 橙色
        {ChatMessageChannel.EMSGTYPE_ACTIVITY,new Color32(255,213,16,255)}, // 活动 金色
        {ChatMessageChannel.EMSGTYPE_TRUMPET,new Color32(255,213,16,255)}, // 喇叭 金色
        {ChatMessageChannel.EMSGTYPE_NOTICE,new Color32(255,213,16,255)}, // 公告 金色
        {(ChatMessageChannel)(-1),Color.white} // 多频道聊天显示时 前面显示的 频道标志[聊天]  显示颜色
    };
    /// <summary>
    /// Rich-text colour codes built once from messageChannelColor. GenerateMessageView indexes this
    /// by the message's channel, so any channel that reaches it must be a key here, or the lookup
    /// throws KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<ChatMessageChannel,string> messageChannelColorCode = new Dictionary<ChatMessageChannel, string>()
    {
        {ChatMessageChannel.EMSGTYPE_PRIVATE,ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_PRIVATE])},
        {ChatMessageChannel.EMSGTYPE_NATIVE,ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_NATIVE])},
        {ChatMessageChannel.EMSGTYPE_TEAM,ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_TEAM])},
        {ChatMessageChannel.EMSGTYPE_GUILD,ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_GUILD])},
        {ChatMessageChannel.EMSGTYPE_WORLD,ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_WORLD])},
        {ChatMessageChannel.EMSGTYPE_CAMP,ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_CAMP])},
        {ChatMessageChannel.EMSGTYPE_SYSTEM,ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_SYSTEM])},
        {ChatMessageChannel.EMSGTYPE_NOTICE,ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_NOTICE])},
        {ChatMessageChannel.EMSGTYPE_ACTIVITY,ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_ACTIVITY])},
        {ChatMessageChannel.EMSGTYPE_TRUMPET,ViewBlock.ColorCode(messageChannelColor[ChatMessageChannel.EMSGTYPE_ACTIVITY])},
        {(ChatMessageChannel)(-1),ViewBlock.ColorCode(messageChannelColor[(ChatMessageChannel)(-1)])}
    };

    /// <summary>
    /// Short channel names used for the "[title]" prefix when attachChannel is set. A channel
    /// missing from this table gets no prefix rather than an error.
    /// </summary>
    public static readonly Dictionary<ChatMessageChannel,string> ChatChannelTitle = new Dictionary<ChatMessageChannel, string>(){
        {ChatMessageChannel.EMSGTYPE_PRIVATE,"私聊"},
        {ChatMessageChannel.EMSGTYPE_NATIVE,"本地"},
        {ChatMessageChannel.EMSGTYPE_TEAM,"队伍"},
        {ChatMessageChannel.EMSGTYPE_GUILD,"公会"},
        {ChatMessageChannel.EMSGTYPE_WORLD,"世界"},
        {ChatMessageChannel.EMSGTYPE_CAMP,"阵营"},
        {ChatMessageChannel.EMSGTYPE_SYSTEM,"系统"},
        {ChatMessageChannel.EMSGTYPE_NOTICE,"公告"},
        {ChatMessageChannel.EMSGTYPE_ACTIVITY,"活动"},
        {ChatMessageChannel.EMSGTYPE_TRUMPET,"喇叭"},        
        {(ChatMessageChannel)(-1),"综合"},
    };

    public delegate void NewMessageDelegate(ChatMessage message);

    /// <summary>
    /// Multicast delegate combined by AddMessageListener and split by RemoveMessageListener. Reset
    /// sets it to null, which drops every listener at once.
    /// </summary>
    static NewMessageDelegate message_listeners = null;

    /// <summary>
    /// Copied from Config during Init, so changes to the config after Init are not seen here.
    /// </summary>
    public static int ChatMsgBannedMask = 0;

    public static List<ChatMessageChannel> channel_can_banned = new List<ChatMessageChannel>()
    {ChatMessageChannel.EMSGTYPE_WORLD,ChatMessageChannel.EMSGTYPE_NATIVE,ChatMessageChannel.EMSGTYPE_TEAM, ChatMessageChannel.EMSGTYPE_GUILD,ChatMessageChannel.EMSGTYPE_CAMP,ChatMessageChannel.EMSGTYPE_ACTIVITY
    };

    public static GUIStyle textStyle = new GUIStyle();
    public static GUIStyle editStyle = new GUIStyle();

    static Vector2 imageSize = new Vector2(30f, 30f);
    /// <summary>
    /// Created only once, on the first Init, and keyed by the lowercased texture name. Free clears
    /// it but leaves the dictionary object in place.
    /// </summary>
    public static Dictionary<string, Texture2D> faceTextures = null;  // 表情资源
    /// <summary>
    /// Lowercased face names in load order. GenerateMessageView checks a face code with IndexOf on
    /// this list, not with the dictionary.
    /// </summary>
    private static List<string> faceList = new List<string>();  // 表情资源列表

    /// <summary>
    /// Maps a placeholder shown in the input box to the hyperlink string that replaces it when the
    /// message is sent. Entries are added by the Regist* methods and removed only by Reset.
    /// </summary>
    public static Dictionary<string, string> input_hyperlink_to_show = new Dictionary<string, string>();
    /// <summary>
    /// Goes up by one for each placeholder added, so two items with the same display name still get
    /// different keys, such as "[0,Sword]" and "[1,Sword]".
    /// </summary>
    public static int hyperlink_to_show_counter = 0;

    /// <summary>
    /// Holds messages that arrive before Init, and also carries each new message until AddMessage
    /// hands it to the listeners.
    /// </summary>
    static Queue<ChatMessage> msgBuffer = new Queue<ChatMessage>();

    static bool bInited = false;

    public static void AddMessageListener(NewMessageDelegate event_call)
    {
        message_listeners += event_call;
    }

    public static void RemoveMessageListener(NewMessageDelegate event_call)
    {
        message_listeners -= event_call;
    }

    public static bool Inited { get { return bInited; } }

    /// <summary>
    /// Drops the listeners, pending placeholders and queued messages, and resets the chat windows.
    /// The face textures and styles are left alone, so Init does not need to reload them.
    /// </summary>
    public static void Reset()
    {
        message_listeners = null;
        input_hyperlink_to_show.Clear();
        hyperlink_to_show_counter = 0;
        msgBuffer.Clear();
        ChatMainGUI.Instance.Reset();
        ChatRoomGUI.Instance.Reset();
        ChatMiniGUI.Instance.Reset();
        ChatBillboardGUI.Instance.Reset();
        ChatBubbleGUI.Instance.Reset();
        Debuger.Log("重置聊天系统UI数据");
    }
    /// <summary>
    /// Must run before messages are shown: until bInited is set, AddMessage only queues. Styles are
    /// set up before the windows are reset, and the hyperlink events are registered before
    /// AnalyseHyperlink can match any link tag.
    /// </summary>
    public static void Init()
    {
        textStyle.font = CommonFont.commonFont;
        textStyle.fontSize = CommonFont.Size20;  
        textStyle.alignment = TextAnchor.LowerLeft;
        textStyle.normal.textColor = Color.white;
        textStyle.wordWrap = false;

        // Copies the shared left-aligned style, so turning off wrapping and clipping here does not
        // change the original style.
        editStyle = new GUIStyle(CommonText.str22leftStyles[0]);
        editStyle.wordWrap = false;
        editStyle.clipping = TextClipping.Clip;

        // Both sides of a face use scaleX, so faces stay square. At a scaleX of 1.5, a face is 60
        // by 60.
        imageSize.x = 40f * Utils.scaleX;
        imageSize.y = 40f * Utils.scaleX;

        ChatMiniGUI.Instance.Reset();
        ChatMainGUI.Instance.Reset();

        ChatBillboardGUI.Instance.Reset();
        ChatBubbleGUI.Instance.Reset();
        

        // The null check keeps the face textures from loading twice. The list and the dictionary
        // are filled in the same loop, so they hold the same lowercased names.
        if (null == faceTextures)
        {
            faceTextures = new Dictionary<string, Texture2D>();
            UnityEngine.Object[] faces = Resources.LoadAll("UI/face", typeof(Texture2D));
            for (int i = 0; i < faces.Length; ++i)
            {
                faceList.Add(faces[i].name.ToLower());
                faceTextures.Add(faces[i].name.ToLower(), (Texture2D)faces[i]);
            }
        }
        #region 超链接响应
        // AnalyseHyperlink checks these events in the order ChatSystemManager.ChatHyperlinkEvents
        // holds them and takes the first whose TAG_HEAD starts the text. A head tag that is a
        // prefix of another event's head tag can shadow it.
        ChatSystemManager.RegistChatHyperlinkEvent(new PlayerHyperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new PropHyperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new PetHyperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new ColorHyperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new GuildHyperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new GuildResponseHyperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new TeamHyeperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new CSRoomHyperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new ServerHyperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new NPCHyperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new GoForwardHyperlinkEvent());
        ChatSystemManager.RegistChatHyperlinkEvent(new SendCoordinateHyperlinkEvent());

        #endregion

        // Set last, just before the flag that lets queued messages through.
        ChatMsgBannedMask = Config.ChatMsgBannedMask;

        bInited = true;
    }

    /// <summary>
    /// The message is always queued first. Before Init it just waits. After Init the loop empties
    /// the queue in arrival order, so messages held from before Init come out ahead of this one.
    /// With no listener, the dequeued messages are simply dropped.
    /// </summary>
    public static void AddMessage(ChatMessage msg)
    {
        msgBuffer.Enqueue(msg);
        if (!bInited)
        {
            return;
        }
        while (msgBuffer.Count > 0)
        {
            ChatMessage message = msgBuffer.Dequeue();            
            if (null != message_listeners)
            {
                message_listeners(message);
            }
        }
    }

    /// <summary>
    /// Reads the hyperlink at the start of content and sets length to the number of characters from
    /// the head tag to the end of the end tag. It returns null, with length left at 0 or at that
    /// span, when no tag matches, when the end tag is missing, when the payload is empty, when the
    /// sign does not match or when a field does not parse.
    /// </summary>
    static ChatHyperlink AnalyseHyperlink(string content, out int length)
    {
        ChatHyperlinkEvent chat_hyperlink_event = null;
        string right_tag = string.Empty;
        string left_tag = string.Empty;

        // Despite their names, right_tag receives the event's head tag and left_tag receives its
        // end tag.
        foreach (ChatHyperlinkEvent event_ in ChatSystemManager.ChatHyperlinkEvents)
        {
            if (content.StartsWith(event_.TAG_HEAD))
            {
                right_tag = event_.TAG_HEAD;
                left_tag = event_.TAG_END;
                chat_hyperlink_event = event_;
                break;
            }
        }
        length = 0;
        if (chat_hyperlink_event != null)
        {

            // The first end tag after the start closes the link, so an end tag inside the payload
            // would cut the link short.
            int idx2 = content.IndexOf(left_tag, 0);
            if (idx2 == -1) return null;
            length = idx2 + left_tag.Length;
            // idx2 must be greater than the head length, which means at least one payload
            // character lies between the tags.
            if (idx2 != -1 && idx2 > right_tag.Length)
            {
                #region hyper head analisis

                // hyperlink is the full tagged span that the sign covers. hyperlink_left is
                // everything after it, where the sign is expected.
                string hyperlink_left = content.Substring(length);
                string hyperlink = content.Substring(0, length);
                string hyperlink_left_upper = hyperlink_left;

                #region sign authenticate
                string sign = hyperlink_left_upper; // 这里获取生成的校验码数据
                // The sign is a hash of the UTF-8 bytes of the tagged span with a fixed seed. It
                // is written as eight lowercase hex digits, and it only has to appear somewhere in
                // the text after the link.
                uint numsign = ChatMessage.GenSign(System.Text.Encoding.UTF8.GetBytes(hyperlink), ChatMessage.str_sign_seed);
                if (!sign.Contains(numsign.ToString("x8")))
                {
                    Debuger.Log(hyperlink + " : " + hyperlink_left + " auth failed!");
                    return null;
                }
                #endregion
                // 这里获取的数据是以 右标签] 做为分隔
                hyperlink = content.Substring(right_tag.Length, (idx2 - right_tag.Length));
                // The payload is comma-separated in this order: hex id, name, then up to four hex
                // integers. Any that are missing keep their defaults: value1 -1, value2 0, value3
                // -1, value4 -1.
                string[] split = hyperlink.Split(',');
                if (split.Length > 0)
                {
                    long id = -1;
                    string targetName = string.Empty;

                    int value1 = -1;
                    int value2 = 0;
                    int value3 = -1;
                    int value4 = -1;

                    try
                    {

                        // Every '-' is removed and the result is negated after hex parsing. For
                        // example, "-1a" parses as 0x1a = 26 and becomes -26.
                        bool negative1 = false; ;
                        if (split[0].Contains("-"))
                        {
                            split[0] = split[0].Replace("-", string.Empty);
                            negative1 = true;
                        }
                        // Base-16 parsing throws on text that is not hex or that overflows. The
                        // catch below turns that into a null result, so one bad field rejects the
                        // whole link.
                        id = System.Convert.ToInt64(split[0], 16);
                        id = negative1 ? -id : id;

                        if (split.Length > 1)
                        {
                            targetName = split[1];
                        }
                        // Fields 2 to 5 go through the same remove-dash, parse-hex and negate
                        // steps as the id, but as 32-bit values.
                        if (split.Length > 2)
                        {
                            bool negative2 = false; ;
                            if (split[2].Contains("-"))
                            {
                                split[2] = split[2].Replace("-", string.Empty);
                                negative2 = true;
                            }
                            value1 = System.Convert.ToInt32(split[2], 16);
                            value1 = negative2 ? -value1 : value1;
                        }
                        if (split.Length > 3)
                        {
                            bool negative3 = false; ;
                            if (split[3].Contains("-"))
                            {
                                split[3] = split[3].Replace("-", string.Empty);
                                negative3 = true;
                            }
                            value2 = System.Convert.ToInt32(split[3], 16);
                            value2 = negative3 ? -value2 : value2;
                        }
                        if (split.Length > 4)
                        {
                            bool negative4 = false; ;
                            if (split[4].Contains("-"))
                            {
                                split[4] = split[4].Replace("-", string.Empty);
                                negative4 = true;
                            }
                            value3 = System.Convert.ToInt32(split[4], 16);
                            value3 = negative4 ? -value3 : value3;
                        }
                        if (split.Length > 5)
                        {
                            bool negative5 = false; ;
                            if (split[5].Contains("-"))
                            {
                                split[5] = split[5].Replace("-", string.Empty);
                                negative5 = true;
                            }
                            value4 = System.Convert.ToInt32(split[5], 16);
                            value4 = negative5 ? -value4 : value4;
                        }
                        // The position and height are left at zero. GenerateMessageView sets the
                        // real rectangle once it knows where the link lands.
                        return new ChatHyperlink(0f, 0f, 0f, id, targetName, value1, value2, value3, value4, chat_hyperlink_event);
                    }
                    catch(Exception e)
                    {
                        Debuger.Log(e.Message);
                        return null;
                    }
                }
                #endregion
            }

        }

        return null;
    }
    /// <summary>
    /// 这个方法将聊天消息的文本 分割成一块一块的 ViewBlock。并且将其中的颜色文本和超链接识别出来了
    /// 这里 生成的 每个块数据是以 宽度剩余 为条件的。也就是说块的划分十分密集
    /// 这样生成的视图数据  就将原来的一个字符串分割开来，便于在绘制的时候 将不同部分的字符串 用不同的颜色进行处理
    /// </summary>
    public static MessageView GenerateMessageView(ChatMessage chatMessage, float rowWidth, bool attachChannel = false, bool indentation = false, bool attachName = false, string player_title = null, GUIStyle text_style = null)
    {
        // A null message gives a null view, and a missing style falls back to the shared textStyle
        // set up in Init.
        if (null == chatMessage) 
            return null;			
        if (null == text_style)
            text_style = textStyle;
        // Every run of ordinary text and every link without its own colour uses this channel
        // colour code.
        string msg_color_code = messageChannelColorCode[chatMessage.channel];     
        MessageView messageNode = new MessageView(text_style);
        messageNode.message = chatMessage;

        GUIContent gc = new GUIContent(); // 这个仅仅是用来计算宽度的 所以 text 会经常发生变化

        // Line height is measured on a sample string that includes tall, descending and CJK
        // glyphs, so a line of text never comes out shorter than any of them.
        float minHeight = text_style.CalcSize(new GUIContent("yY歪")).y;

        float curX = 0;
        float curY = 0;
        float curH = minHeight;
        float curIndentation = 0;

        // The header and the first run of text share this first block. Later blocks are added each
        // time a link or face is placed or a line wraps.
        ViewBlock viewBlock = new ViewBlock(curX, curY, curH);
        messageNode.viewBlocks.Add(viewBlock);

        // 增加消息 来源信息
        if (chatMessage.senderServerID == -1)
        {
            // A sender server ID of -1 marks a local message. Only local messages can get the
            // "[channel]" prefix; a cross-server message is prefixed with its server name instead,
            // whatever attachChannel says.
            if (attachChannel && ChatChannelTitle.ContainsKey(chatMessage.channel))
            {
                viewBlock.content += ViewBlock.ColorTextS(string.Format("[{0}]", ChatChannelTitle[chatMessage.channel]), msg_color_code);
                gc.text = viewBlock.content + ViewBlock.end_tag; // text + </color>              
                viewBlock.rect.width = text_style.CalcSize(gc).x;
                curX = viewBlock.rect.xMax;
                messageNode.maxWidth = Mathf.Max(messageNode.maxWidth, curX);
            }
        }
        else
        {
            // The width is measured with the closing tag added, so the open colour tag is balanced
            // when the text is measured.
            ServerInfo server_info = Control.messageHandler.GetServerList().GetServerByID(chatMessage.senderServerID);
            if (server_info != null)
            {
                viewBlock.content += ViewBlock.ColorTextS(string.Format("[{0}]", server_info.name), msg_color_code);
                gc.text = viewBlock.content + ViewBlock.end_tag;
                viewBlock.rect.width = text_style.CalcSize(gc).x;
                curX = viewBlock.rect.xMax;
                messageNode.maxWidth = Mathf.Max(messageNode.maxWidth, curX);
            }
        }

        // 增加 玩家称谓信息
        if (player_title != null && player_title.Length > 0)
        {
            // The open colour tag is closed before the title is added, so the title is drawn in
            // whatever colour its own text sets.
            viewBlock.content += ViewBlock.end_tag;
            viewBlock.content += player_title;
            gc.text = viewBlock.content;
            viewBlock.rect.width = text_style.CalcSize(gc).x;
            curX = viewBlock.rect.xMax;
            messageNode.maxWidth = Mathf.Max(messageNode.maxWidth, curX);
        }

        // 在下一行 增加 玩家信息
        if (attachName && chatMessage.channel != ChatMessageChannel.EMSGTYPE_SYSTEM && chatMessage.senderID > 0)
        {

            // The name link starts where the header ended. Its width, and for outgoing private
            // messages its x offset, are increased below so that it covers only the bracketed
            // name.
            ChatHyperlink chatHyperlink = new ChatHyperlink(curX, curY, curH, -1, string.Empty, -1, 0, -1, -1, null);
            chatHyperlink.chat_hyperlink_event = ChatSystemManager.ChatHyperlinkEvents.Find((item) => { return item.TAG_HEAD == ChatSystemManager.player_tag_head; });
            // The link is kept for clicking only if its event allows other servers or the sender
            // is local or on the server logged into. The name is still drawn either way.
            if (chatHyperlink.chat_hyperlink_event.CAN_CROSS_SERVER || chatMessage.senderServerID == -1 || chatMessage.senderServerID == Control.messageHandler.GetServerList().GetCurLoginSever().id)
            {
                messageNode.hyperlinks.Add(chatHyperlink);
            }
            if (viewBlock.content.Length > 0 && (!viewBlock.content.EndsWith(ViewBlock.end_tag)))
            {
                viewBlock.content += ViewBlock.end_tag;
            }
            if (chatMessage.channel == ChatMessageChannel.EMSGTYPE_PRIVATE)
            {
                Debuger.Log("chatMessage.senderID:" + chatMessage.senderID + "  chatMessage.recverID:" + chatMessage.recverID);
                // On an outgoing private message the clickable name is the receiver. The rectangle
                // is moved right by the width of "对" so that the prefix is not part of the link.
                if (chatMessage.senderID == PlayerManager.player.id)
                {
                    string recvName = '[' + chatMessage.recverName + ']';
                    gc.text = "对";
                    chatHyperlink.rect.x += text_style.CalcSize(gc).x;
                    gc.text = recvName;
                    chatHyperlink.rect.width += text_style.CalcSize(gc).x;
                    chatHyperlink.SetData(chatMessage.recverID, chatMessage.recverName);

                    viewBlock.content += ViewBlock.ColorTextSE("对", msg_color_code) + ViewBlock.ColorTextSE(recvName, PlayerNameColorCode) + ViewBlock.ColorTextS("说:", msg_color_code);
                }
                else
                {
                    string senderName = '[' + chatMessage.senderName + ']';
                    gc.text = senderName;
                    chatHyperlink.rect.width += text_style.CalcSize(gc).x;
                    chatHyperlink.SetData(chatMessage.senderID, chatMessage.senderName, chatMessage.senderProfession, chatMessage.senderServerID);
                    viewBlock.content += ViewBlock.ColorTextSE(senderName, PlayerNameColorCode) + ViewBlock.ColorTextS("对我说:", msg_color_code);
                }

            }
            else
            {
                string senderName = '[' + chatMessage.senderName + ']';
                gc.text = senderName;
                chatHyperlink.rect.width += text_style.CalcSize(gc).x;
                chatHyperlink.SetData(chatMessage.senderID, chatMessage.senderName, chatMessage.senderProfession, chatMessage.senderServerID);
                if (chatMessage.senderID == PlayerManager.player.id)
                {
                    viewBlock.content += ViewBlock.ColorTextSE(senderName, SelfNameColorCode) + ViewBlock.ColorTextS(":", msg_color_code);
                }
                else
                {
                    viewBlock.content += ViewBlock.ColorTextSE(senderName, PlayerNameColorCode) + ViewBlock.ColorTextS(":", msg_color_code);
                }
            }
            // The whole header block is measured again, because the name pieces were joined as
            // tagged text.
            gc.text = viewBlock.content + ViewBlock.end_tag;
            viewBlock.rect.width = text_style.CalcSize(gc).x;
            curX = viewBlock.rect.xMax;
            messageNode.maxWidth = Mathf.Max(messageNode.maxWidth, curX);
        }

        // With indentation, each wrapped line starts at the x where the header ended, so the body
        // lines up under its first character instead of at 0.
        if (indentation)
        {
            curIndentation = curX;
        }

        // A message with no text returns a view with only its header blocks.
        if (chatMessage.messageText == null || chatMessage.messageText.Length == 0)
        {
            return messageNode;
        }

        // This changes the caller's ChatMessage itself. In word_break mode the added space makes
        // sure the delimiter search below always finds an end.
        chatMessage.messageText = chatMessage.messageText.Replace("\n", string.Empty); // 屏蔽掉聊天字符串里面的换行符号 
        if (BreakMode == TextBreakMode.word_break)
            chatMessage.messageText += ' ';

        int length = chatMessage.messageText.Length;
        int i = 0;


        // Each pass adds one hyperlink, one face, or one character or word to the current block,
        // starting a new line or block as needed.
        while (i < length)
        {
            if (chatMessage.messageText[i] == '<')
            {
                int over;
                // Only a '<' that starts a valid, signed link is handled here. Anything else falls
                // through and is laid out as plain text.
                ChatHyperlink chatHyperlink = AnalyseHyperlink(chatMessage.messageText.Substring(i), out over);
                if (null != chatHyperlink)
                {
                    gc.text = '[' + chatHyperlink.sSecond + ']';
                    Vector2 sz = text_style.CalcSize(gc);

                    // An open colour run is closed first, because the link text carries its own
                    // open and close tags.
                    if (viewBlock.content.Length > 0 && (!viewBlock.content.EndsWith(ViewBlock.end_tag)))
                    {
                        viewBlock.content += ViewBlock.end_tag;
                    }

                    // A link is moved to a new line as a whole and is never split. The row width
                    // reached so far is recorded before the line is left.
                    if (viewBlock.rect.xMax + sz.x > rowWidth)
                    {
                        messageNode.maxWidth = Mathf.Max(messageNode.maxWidth, viewBlock.rect.xMax);
                        curX = curIndentation;
                        curY += curH;
                        curH = minHeight;
                        viewBlock = new ViewBlock(curX, curY, curH);
                        messageNode.viewBlocks.Add(viewBlock);
                    }

                    // The link's height is the current line height. A later face on the same line
                    // can raise it through the loop that adjusts earlier hyperlinks.
                    chatHyperlink.rect = new Rect(curX, curY, sz.x, curH);
                    if (chatHyperlink.chat_hyperlink_event.CAN_CROSS_SERVER || chatMessage.senderServerID == -1 || chatMessage.senderServerID == Control.messageHandler.GetServerList().GetCurLoginSever().id)
                    {
                        messageNode.hyperlinks.Add(chatHyperlink);
                    }
                    // An event returns an empty string to mean "use the channel colour".
                    string hyperlink_color = chatHyperlink.chat_hyperlink_event.TextColor(chatHyperlink);
                    if (hyperlink_color.Length == 0)
                    {
                        hyperlink_color = msg_color_code;
                    }
                    viewBlock.content += ViewBlock.ColorTextSE(string.Concat('[', chatHyperlink.sSecond, ']'), hyperlink_color);
                    // The block grows by the measured width of the visible "[name]" text; the tags
                    // are not measured.
                    viewBlock.rect.width += sz.x;
                    viewBlock.rect.height = curH;

                    curX = viewBlock.rect.xMax;
                    messageNode.maxWidth = Mathf.Max(messageNode.maxWidth, curX);
                    // This skips the tagged span and the eight hex digits of its sign. It assumes
                    // the sign comes straight after the end tag.
                    i += (over + 8);
                    continue;
                }
            }
            else if (chatMessage.messageText[i] == '^' && (i + 2 < length))
            {
                // A face code is '^' followed by two characters, matched against the names without
                // regard to case. For example, "^AB" looks up "ab". When no face matches, the '^'
                // is laid out as ordinary text.
                string faceName = chatMessage.messageText.Substring(i + 1, 2).ToLower();
                int idx = faceList.IndexOf(faceName);

                if (idx != -1)
                {
                    // Leaves a 3-unit gap before each face.
                    curX += 3f;
                    // An empty block is reused for the image. A block that already has text is
                    // closed, and a new block is started so the image has its own block.
                    if (viewBlock.content.Length > 0)
                    {
                        if (!viewBlock.content.EndsWith(ViewBlock.end_tag))
                            viewBlock.content += ViewBlock.end_tag;
                        viewBlock = new ViewBlock(curX, curY, imageSize.y);
                        messageNode.viewBlocks.Add(viewBlock);
                    }

                    viewBlock.isImage = true;
                    viewBlock.content = faceName;
                    // A face that does not fit moves to the next line. Only the block and the
                    // cursor move here, and the line height is set just below.
                    if (curX + imageSize.x > rowWidth)
                    {
                        messageNode.maxWidth = Mathf.Max(messageNode.maxWidth, curX);

                        curX = curIndentation;
                        curY += curH;

                    }
                    else if (curH < imageSize.y)
                    {
                        // When a face makes the current line taller, the blocks and links already
                        // on that row are raised to the face height, so they line up along the
                        // bottom. The loops go backwards and stop at the first entry on an earlier
                        // row.
                        for (int j = messageNode.viewBlocks.Count - 1; j >= 0; --j)
                        {
                            if (messageNode.viewBlocks[j].rect.y == curY)
                                messageNode.viewBlocks[j].rect.height = imageSize.y + 2f;
                            else
                                break;
                        }
                        for (int j = messageNode.hyperlinks.Count - 1; j >= 0; --j)
                        {
                            if (messageNode.hyperlinks[j].rect.y == curY)
                                messageNode.hyperlinks[j].rect.height = imageSize.y + 2f;
                            else
                                break;
                        }
                    }

                    // The line takes the face height plus 2. With a 40-unit face, for example, the
                    // next line starts 42 units lower.
                    curH = imageSize.y + 2f;

                    viewBlock.rect.x = curX;
                    viewBlock.rect.y = curY;
                    viewBlock.rect.height = curH;
                    viewBlock.rect.width = imageSize.x;
                    curX += viewBlock.rect.width;

                    // A new empty block after the image makes the next text open its own colour
                    // tag.
                    viewBlock = new ViewBlock(curX, curY, imageSize.y);
                    messageNode.viewBlocks.Add(viewBlock);
                    i += 3;
                    continue;
                }
            }            

            /////////////  以上的操作是操作表情 或者 超链接 功能
            /////////////  以下是正常的文本操作

            //! 取一个字符
            int numChars = 1;
            // In word_break mode the chunk runs through the next space, '<' or '^', and includes
            // it. For example, in "ab cd " at i = 0 it is "ab ". When the current character is
            // itself a delimiter, the chunk is that one character.
            if (BreakMode == TextBreakMode.word_break)
            {
                char[] wordDelimiters = { ' ', '<', '^' };
                int nextWordDelimit = chatMessage.messageText.IndexOfAny(wordDelimiters, i);
                // Mathf.Max stops a result of -1 (no delimiter found) from giving a chunk of zero
                // or fewer characters, and Mathf.Min stops the chunk running past the end of the
                // text.
                numChars = Mathf.Min(Mathf.Max(1, nextWordDelimit - i + 1), chatMessage.messageText.Length - i);
            }

            string firstWord = chatMessage.messageText.Substring(i, numChars);
            gc.text = firstWord;
            // This measures with text_style, so wrapping follows the style the text is drawn with.
            float newWidth = viewBlock.rect.xMax + text_style.CalcSize(gc).x;

            // The line breaks before any chunk that would pass rowWidth. A single chunk wider than
            // the whole row is still placed on its own new line.
            if (newWidth > rowWidth)
            { // 换行
                if (viewBlock.content.Length > 0 && (!viewBlock.content.EndsWith(ViewBlock.end_tag)))
                {
                    viewBlock.content += ViewBlock.end_tag;
                }

                // The new block starts with an open colour tag, and its position is set below from
                // the reset cursor.
                viewBlock = new ViewBlock(0, 0, 0);
                viewBlock.content = ViewBlock.ColorTextS(string.Empty, msg_color_code);
                messageNode.viewBlocks.Add(viewBlock);
                curX = curIndentation;
                curY += curH;
                curH = minHeight;
                viewBlock.rect.x = curX;
                viewBlock.rect.y = curY;
                viewBlock.rect.width = 0;
            }

            // A block that is empty or has just closed a colour run must open the channel colour
            // again before plain text is added.
            if (viewBlock.content.Length == 0 || viewBlock.content.EndsWith(ViewBlock.end_tag))
            {
                viewBlock.content += ViewBlock.ColorTextS(string.Empty, msg_color_code);
            }
            viewBlock.content += firstWord;

            gc.text = viewBlock.content + ViewBlock.end_tag;
            // The whole block is measured again, with its closing tag, instead of adding the
            // chunk's width. So the width matches the way the block's joined text will be
            // measured.
            viewBlock.rect.width = text_style.CalcSize(gc).x;
            viewBlock.rect.height = curH;


            curX = viewBlock.rect.xMax;
            i += numChars;
            messageNode.maxWidth = Mathf.Max(messageNode.maxWidth, viewBlock.rect.xMax);
           
        }
        // Closes any run still open, so that every text block ends balanced.
        if (viewBlock.content.Length > 0 && (!viewBlock.content.EndsWith(ViewBlock.end_tag)))
        {
            viewBlock.content += ViewBlock.end_tag;
        }

        messageNode.maxHeight = curY + curH;
        messageNode.maxWidth = Mathf.Max(messageNode.maxWidth, curX);

        return messageNode;
    }

    /// <summary>
    /// The click goes straight to the event that AnalyseHyperlink or GenerateMessageView attached
    /// to the link, so a link with no event cannot be handled here.
    /// </summary>
    public static void HandleLinkClicked(ChatHyperlink hyperlink)
    {

        hyperlink.chat_hyperlink_event.OnClick(hyperlink);
    }

    /// <summary>
    /// content, channel, target_id and target_name are passed by ref, so the input box and its
    /// private-chat target are updated in place. content is cleared only when ChatSystemManager
    /// accepts the send.
    /// </summary>
    public static void SendChatMessage(ref string content, ref ChatMessageChannel channel, ref int target_id, ref string target_name, ChatSystemManager.SendMessageFailedDelegate on_send_failed)
    {
        if (ChatSystemManager.IsSendingMessage)
        {
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您发送消息过于频繁,请稍后再试", Color.red, false));
            return;
        }
        // trim end white string
        content = content.TrimEnd(new char[] { });
        // 过滤空字符的输入
        if (content.Length == 0)
        {
            // The check above trims trailing white space first, so input made only of spaces is
            // refused here.
            Control.guiManager.OpenGUI(new TipsInfoGUI(2, "无法发送空白字符", false));
            return;
        }

        bool is_private_chat = false;
        // 私聊状态
        long target_id2 = -1;
        string target_name2 = string.Empty;
        // An "@name:" prefix switches to private chat. idx > 1 requires at least one name
        // character. For example, "@Bob:hi" gives the name "Bob" and the content "hi".
        if (content.StartsWith("@"))
        {
            int idx = content.IndexOf(':');
            if (idx > 1)
            {
                target_name2 = content.Substring(1, idx - 1);
                content = content.Substring(idx + 1);
                channel = ChatMessageChannel.EMSGTYPE_PRIVATE;
                is_private_chat = true;
            }
        }
        // In private chat, a name taken from '@' wins over the current target, and typing without
        // '@' keeps the current target. With no name at all, the message goes to the local channel
        // instead.
        if (channel == ChatMessageChannel.EMSGTYPE_PRIVATE)
        {
            if (!is_private_chat)
            { // 聊天窗口进行 私聊输入
                target_name2 = target_name;
            }
            // Sending a private message to yourself is refused before any target state changes.
            if (target_name2 == PlayerManager.player.strName)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "不能向自己发送私聊消息", Color.red, false));
                return;
            }
            else if (target_name2 == target_name)
            {
                // The known ID is reused only when the name matches the current target. Otherwise
                // target_id2 stays -1 and only the name is sent.
                target_id2 = target_id;
            }
            else if (target_name2.Length > 0)
            {
                // The caller's target becomes the new name, and its ID is cleared because this
                // method has no ID for it.
                target_name = target_name2;
                target_id = -1;
            }
            else
            {
                target_name = string.Empty;
                target_id = -1;
                channel = ChatMessageChannel.EMSGTYPE_NATIVE;
            }

        }

        // Each placeholder from the Regist* methods found in the text is swapped for its hyperlink
        // string. The input box keeps showing the short form.
        string chat_content = content;
        foreach (string hyperlink_name2 in input_hyperlink_to_show.Keys)
        {
            if (chat_content.Contains(hyperlink_name2))
            {
                chat_content = chat_content.Replace(hyperlink_name2, input_hyperlink_to_show[hyperlink_name2]);
            }
        }


        // The first argument is always true here. target_id2 and target_name2 stay at -1 and empty
        // for channels other than private.
        if (ChatSystemManager.SendChatMessage(true, chat_content, channel, target_id2, target_name2, null, on_send_failed))
        {
            content = string.Empty;
        }

    }

    /// <summary>
    /// Clears the flag, so AddMessage queues messages again until the next Init. The textures are
    /// unloaded and the dictionary emptied, but faceList is left as it is.
    /// </summary>
    public static void Free()
    {
        bInited = false;
        textStyle = null;
        if (null != faceTextures)
        {
            foreach (Texture2D texture in faceTextures.Values)
            {
                Resources.UnloadAsset(texture);
            }
            faceTextures.Clear();
        }
    }

    /// <summary>
    /// Adds the player as a member of the chat room and then opens the room window.
    /// </summary>
    public static void SetToPrivateChat(int playerID, string playerName, byte profession)
    {
        ChatRoomGUI.Instance.AddChatMember(playerID, playerName, profession);
        Control.guiManager.OpenGUI(ChatRoomGUI.Instance);
    }



    #region 输入物品数据转 str数据 从 输入框
    /// <summary>
    /// Returns null for a null item. Otherwise it returns the placeholder to put in the input box,
    /// which SendChatMessage later expands into the item's hyperlink string.
    /// </summary>
    public static string RegistPropInfo(Props prop)
    {
        if (prop == null)
            return null;
        
        string hype_url = ChatMessage.PropString(prop.id, prop.strName, prop.iPropsId, prop.iQuality, (int)PlayerManager.player.id);
        // The counter goes into the key, so the same item name added twice gets two different keys
        // and Add does not throw.
        string mask_str = string.Format("[{0},{1}]", hyperlink_to_show_counter, prop.strName);
        input_hyperlink_to_show.Add(mask_str, hype_url);
        hyperlink_to_show_counter++;
        return mask_str;
    }
    #endregion

    #region 输入宠物数据转 str数据 从 输入框
    /// <summary>
    /// Uses the same placeholder scheme as RegistPropInfo, with the pet name as the visible text.
    /// </summary>
    public static string RegistPetInfo(string name, int role, int pet, int quality)
    {
        string hype_url = ChatMessage.PetString(pet, name, role, quality);
        string mask_str = string.Format("[{0},{1}]", hyperlink_to_show_counter, name);
        input_hyperlink_to_show.Add(mask_str, hype_url);
        hyperlink_to_show_counter++;
        return mask_str;
    }
    #endregion

    #region 输入玩家数据转 str数据 从 输入框
    /// <summary>
    /// Places a player link in the input box, showing the player's name.
    /// </summary>
    public static string RegistPlayerInfo(int role_id, string name)
    {
        string hype_url = ChatMessage.PlayerString(role_id, name, 0, -1);
        string mask_str = string.Format("[{0},{1}]", hyperlink_to_show_counter, name);
        input_hyperlink_to_show.Add(mask_str, hype_url);
        hyperlink_to_show_counter++;
        return mask_str;
    }
    #endregion

    #region 输入组队数据转 str数据 从 输入框
    /// <summary>
    /// The tip text is both shown in the placeholder and passed into the team hyperlink.
    /// </summary>
    public static string RegistTeamInfo(int team_id, int scene_id, string tip_sting)
    {
        string hype_url = ChatMessage.TeamString(team_id, scene_id, tip_sting);
        string mask_str = string.Format("[{0},{1}]", hyperlink_to_show_counter, tip_sting);
        input_hyperlink_to_show.Add(mask_str, hype_url);
        hyperlink_to_show_counter++;
        return mask_str;
    }
    #endregion

    #region 输入公会数据转 str数据 从 输入框   
    public static string RegistGuildInfo(long guild_id, string guild_name)
    {
        string hype_url = ChatMessage.GuildString(guild_id, guild_name);
        string mask_str = string.Format("[{0},{1}]", hyperlink_to_show_counter, guild_name);
        input_hyperlink_to_show.Add(mask_str, hype_url);
        hyperlink_to_show_counter++;
        return mask_str;
    }
    /// <summary>
    /// The visible text is fixed, so only the counter tells two response links apart.
    /// </summary>
    public static string RegistGuildRespInfo(long guild_id)
    {
        string hype_url = ChatMessage.GuildResponseString(guild_id);
        string mask_str = string.Format("[{0},点击响应]", hyperlink_to_show_counter);
        input_hyperlink_to_show.Add(mask_str, hype_url);
        hyperlink_to_show_counter++;
        return mask_str;
    }

    #endregion

    #region 输入坐标数据转 str数据 从 输入框
    /// <summary>
    /// The key is the scene name and the x and z rounded to whole numbers, with no counter. For
    /// example, (12.6, 0, 7.2) in "Town" gives "Town(13,7)". The ContainsKey check stops a repeated
    /// coordinate from throwing.
    /// </summary>
    public static string RegistCoordInfo(int scene_id, string scene_name, Vector3 position)
    {
        string hype_url = ChatMessage.CoordinateString(scene_id, scene_name, position);
        string mask_str = string.Format("{0}({1:F0},{2:F0})", scene_name, position.x, position.z);
        if(!input_hyperlink_to_show.ContainsKey(mask_str))
        {
            input_hyperlink_to_show.Add(mask_str, hype_url);
            hyperlink_to_show_counter++;
        }
        return mask_str;
    }
    #endregion
   
    #region 输入彩色文字数据转 str数据 从 输入框     
    /// <summary>
    /// The counter key is always new, so the ContainsKey check only matters if the counter was
    /// reset while old keys remain.
    /// </summary>
    public static string RegistColorInfo(string content, uint clr)
    {
        string hype_url = ChatMessage.ColorString(clr,content);
        string mask_str = string.Format("[{0},{1}]", hyperlink_to_show_counter, content);
        if (!input_hyperlink_to_show.ContainsKey(mask_str))
        {
            input_hyperlink_to_show.Add(mask_str, hype_url);
            hyperlink_to_show_counter++;
        }
        return mask_str;
    }
    #endregion
    
    /// <summary>
    /// Cuts str so that its weighted length is no more than length, where chars above 255 count as
    /// 2. For example, "ab中文" with a length of 5 goes over at 文 (6) and becomes "ab中".
    /// </summary>
    public static string CutStringEN(string str, int length)
    {
        int totalCount = 0;
        for (int i = 0, count = str.Length; i < count; i++)
        {
            totalCount += (str[i] > 255) ? 2 : 1;
            if (totalCount > length)
            {
                str = str.Remove(i);
                break;
            }
        }
        return str;
    }
    /// <summary>
    /// Weighted length where chars above 255 count as 2. For example, "ab中" gives 4.
    /// </summary>
    public static int StringLengthEN(string str)
    {
        int totalCount = 0;
        for (int i = 0; i < str.Length; i++)
        {
            totalCount += (str[i] > 255) ? 2 : 1;
        }
        return totalCount;
    }
    /// <summary>
    /// Half the weighted length, rounded down by integer division. For example, "abc" gives 1 and
    /// "中文" gives 2.
    /// </summary>
    public static int StringLengthCH(string str)
    {
        int totalCount = 0;
        for (int i = 0; i < str.Length; i++)
        {
            totalCount += (str[i] > 255) ? 2 : 1;
        }
        return totalCount / 2;
    }


    /// <summary>
    /// Reused by every GetShowChannels call. The ToArray result is a separate array, so a caller's
    /// array does not change on the next call.
    /// </summary>
    static List<ChatMessageChannel> showChannals = new List<ChatMessageChannel>();
    private static ChatMessageChannel[] GetShowChannels(ChatMessageChannel msgChannel)
    {
        showChannals.Clear();
        // The combined channel is always first. EMSGTYPE_ALL adds nothing after it, NOTICE shares
        // the SYSTEM entry, and channels with no case, such as CAMP and TRUMPET, also get only the
        // combined channel.
        showChannals.Add((ChatMessageChannel)(-1)); // 将综合 频道 显示在正常频道之前
        switch (msgChannel)
        {
            case ChatMessageChannel.EMSGTYPE_ALL:
                break;
            case ChatMessageChannel.EMSGTYPE_WORLD:
                showChannals.Add(ChatMessageChannel.EMSGTYPE_WORLD);
                break;
            case ChatMessageChannel.EMSGTYPE_PRIVATE:
                showChannals.Add(ChatMessageChannel.EMSGTYPE_PRIVATE);
                break;
            case ChatMessageChannel.EMSGTYPE_NATIVE:
                showChannals.Add(ChatMessageChannel.EMSGTYPE_NATIVE);
                break;
            case ChatMessageChannel.EMSGTYPE_SYSTEM:
            case ChatMessageChannel.EMSGTYPE_NOTICE:
                showChannals.Add(ChatMessageChannel.EMSGTYPE_SYSTEM);
                break;
            case ChatMessageChannel.EMSGTYPE_TEAM:
                showChannals.Add(ChatMessageChannel.EMSGTYPE_TEAM);
                break;
            case ChatMessageChannel.EMSGTYPE_GUILD:
                showChannals.Add(ChatMessageChannel.EMSGTYPE_GUILD);
                break;
            case ChatMessageChannel.EMSGTYPE_ACTIVITY:
                showChannals.Add(ChatMessageChannel.EMSGTYPE_ACTIVITY);
                break;
        }
        return showChannals.ToArray();
    }

    /// <summary>
    /// GUI.Button is called before the input check, so the button is always drawn. A click counts
    /// only when no other GUI is open and the input manager reports a press, and then the scene is
    /// told that a GUI button was touched.
    /// </summary>
    static bool GUIButton(Rect rc, string str, GUIStyle gs)
    {
        bool mouse_state = !Control.guiManager.IsHaveOpenGUI() && Control.inputManager.GetState();
        if (GUI.Button(rc, str, gs) && mouse_state)
        {
            SceneManager.isTouchGUIButton = true;
            return true;
        }
        return false;
    }
}

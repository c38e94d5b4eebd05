/*
 * Keeps the client side of chat: it sends chat, trumpet and phrase requests and then handles the
 * server's replies. Server messages and local notices become ChatMessage objects for
 * ChatSystemGUI. Most network methods take an isReq flag. True builds and sends the request; false
 * reads the response out of the given Message in a fixed field order. Sending records
 * LastSentContent and an optional failure callback, which the matching response clears. It also
 * maintains per-channel cooldown and last-send tables, a phrase table, a hyperlink-event registry
 * and a per-player history of up to ten sent messages.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ChatSystemManager
{
    /// <summary>
    /// Called with the restored sent text when the server rejects a send, so the caller can give
    /// the text back to the player.
    /// </summary>
    public delegate void SendMessageFailedDelegate(string content);

    public static string sLastChatPlayerName = string.Empty;
    /// <summary>
    /// -1 means no private-chat partner is recorded; SendChatMessage sets it and Reset puts it
    /// back.
    /// </summary>
    public static long lLastChatPlayerID = -1;
    public static string LastSentContent = string.Empty;

    /// <summary>
    /// Set by a send request and cleared by its response, so a non-null value marks a send still
    /// waiting for the server. A request made with a null callback leaves IsSendingMessage false.
    /// </summary>
    private static SendMessageFailedDelegate on_message_sent_failed = null;

    public static bool IsSendingMessage { get { return on_message_sent_failed != null; } }

    /// <summary>
    /// Prefix tags that HandleSystemMessage strips from system text to pick the real channel. No
    /// key is a prefix of another, so at most one can match a given text.
    /// </summary>
    private static readonly Dictionary<string, ChatMessageChannel> systemMsgTag = new Dictionary<string, ChatMessageChannel>
    {
        {"<private>",    ChatMessageChannel.EMSGTYPE_PRIVATE},
        {"<native>",     ChatMessageChannel.EMSGTYPE_NATIVE},
        {"<team>",       ChatMessageChannel.EMSGTYPE_TEAM},
        {"<guild>",      ChatMessageChannel.EMSGTYPE_GUILD},
        {"<world>",      ChatMessageChannel.EMSGTYPE_WORLD},
        {"<camp>",       ChatMessageChannel.EMSGTYPE_CAMP},
        {"<system>",     ChatMessageChannel.EMSGTYPE_SYSTEM},
        {"<notify>",     ChatMessageChannel.EMSGTYPE_NOTICE},
        {"<activity>",   ChatMessageChannel.EMSGTYPE_ACTIVITY},
        {"<trumpet>",    ChatMessageChannel.EMSGTYPE_TRUMPET},
    };

    /// <summary>
    /// Maps the wire channel id to the enum; 0–9 are the inverse of Channel2Protocol. Any other id
    /// yields EMSGTYPE_ALL. For example, id 12 gives ALL, and in Init that would overwrite ALL's
    /// cooldown.
    /// </summary>
    public static ChatMessageChannel Protocol2Channel(short id)
    {
        switch(id)
        {
            case 0: return ChatMessageChannel.EMSGTYPE_PRIVATE;
            case 1: return ChatMessageChannel.EMSGTYPE_NATIVE;
            case 2: return ChatMessageChannel.EMSGTYPE_TEAM;
            case 3: return ChatMessageChannel.EMSGTYPE_GUILD;
            case 4: return ChatMessageChannel.EMSGTYPE_WORLD;
            case 5: return ChatMessageChannel.EMSGTYPE_CAMP;
            case 6: return ChatMessageChannel.EMSGTYPE_SYSTEM;
            case 7: return ChatMessageChannel.EMSGTYPE_NOTICE;
            case 8: return ChatMessageChannel.EMSGTYPE_ACTIVITY;
            case 9: return ChatMessageChannel.EMSGTYPE_TRUMPET;
        }

        return ChatMessageChannel.EMSGTYPE_ALL;
    }

    /// <summary>
    /// EMSGTYPE_ALL and any unlisted value fall back to 4, which Protocol2Channel decodes as WORLD.
    /// So ALL does not survive a round trip through both methods.
    /// </summary>
    public static short Channel2Protocol(ChatMessageChannel chn)
    {
        switch(chn)
        {
            case ChatMessageChannel.EMSGTYPE_PRIVATE:   return 0;
            case ChatMessageChannel.EMSGTYPE_NATIVE:    return 1;
            case ChatMessageChannel.EMSGTYPE_TEAM:      return 2;
            case ChatMessageChannel.EMSGTYPE_GUILD:     return 3;
            case ChatMessageChannel.EMSGTYPE_WORLD:     return 4;
            case ChatMessageChannel.EMSGTYPE_CAMP:      return 5;
            case ChatMessageChannel.EMSGTYPE_SYSTEM:    return 6;
            case ChatMessageChannel.EMSGTYPE_NOTICE:    return 7;
            case ChatMessageChannel.EMSGTYPE_ACTIVITY:  return 8;
            case ChatMessageChannel.EMSGTYPE_TRUMPET:   return 9;
        }

        return 4;
    }

    /// <summary>
    /// Per-channel cooldown defaults. Init replaces or adds entries from the server's table, which
    /// arrives as shorts, so server values are whole numbers.
    /// </summary>
    public static Dictionary<ChatMessageChannel, float> SendMsgCD = new Dictionary<ChatMessageChannel, float>
    {
        {ChatMessageChannel.EMSGTYPE_PRIVATE, 1.0f},
        {ChatMessageChannel.EMSGTYPE_NATIVE, 5.0f},
        {ChatMessageChannel.EMSGTYPE_TEAM, 1.0f},
        {ChatMessageChannel.EMSGTYPE_GUILD, 1.0f},
        {ChatMessageChannel.EMSGTYPE_WORLD, 20.0f},
        {ChatMessageChannel.EMSGTYPE_CAMP, 1.0f},
        {ChatMessageChannel.EMSGTYPE_SYSTEM, 0.0f},
        {ChatMessageChannel.EMSGTYPE_NOTICE, 0.0f},
        {ChatMessageChannel.EMSGTYPE_ACTIVITY, 5.0f},
        {ChatMessageChannel.EMSGTYPE_TRUMPET, 20.0f},
        {ChatMessageChannel.EMSGTYPE_ALL, 0.0f}
    };

    /// <summary>
    /// Time.time of the last successful send per channel. Starting at -30 means Time.time minus
    /// this value is at least 30 from the first frame, more than any default cooldown above (at
    /// most 20).
    /// </summary>
    public static Dictionary<ChatMessageChannel, float> LastSendTime = new Dictionary<ChatMessageChannel, float>
    {
        {ChatMessageChannel.EMSGTYPE_PRIVATE, -30.0f},
        {ChatMessageChannel.EMSGTYPE_NATIVE, -30.0f},
        {ChatMessageChannel.EMSGTYPE_TEAM, -30.0f},
        {ChatMessageChannel.EMSGTYPE_GUILD, -30.0f},
        {ChatMessageChannel.EMSGTYPE_WORLD, -30.0f},
        {ChatMessageChannel.EMSGTYPE_CAMP, -30.0f},
        {ChatMessageChannel.EMSGTYPE_SYSTEM, -30.0f},
        {ChatMessageChannel.EMSGTYPE_NOTICE, -30.0f},
        {ChatMessageChannel.EMSGTYPE_ACTIVITY, -30.0f},
        {ChatMessageChannel.EMSGTYPE_TRUMPET, -30.0f},
        {ChatMessageChannel.EMSGTYPE_ALL, -30.0f}
    };

    /// <summary>
    /// Parallel to systemMsgString: every occurrence of token i in system text is replaced by
    /// string i. The two arrays must keep the same length and order.
    /// </summary>
    private static readonly string[] systemMsgType = new[]
    {
        "<pick>",
    };
    private static readonly string[] systemMsgString= new[]
    {
        "获得了",
    };

    /// <summary>
    /// The index of the matching prefix plus one becomes billBoardLevel. "&lt;normal&gt;" gives 1,
    /// "&lt;service&gt;" 2 and "&lt;emergency&gt;" 3; no match leaves the level at 0.
    /// </summary>
    private static readonly string[] systemMsgLevel = new[]
    {
        "<normal>",
        "<service>",
        "<emergency>",
    };

    private static int inputStringLimitEN = 100;
    public static int InputStringLimitEN { get { return inputStringLimitEN; } }

    /// <summary>
    /// Null until an Init response carries a prop id other than -1, and Reset sets it back to null.
    /// SendTrumpetMessage skips its item check while it is null.
    /// </summary>
    private static Props trumpet_prop = null;

    public static Props TrumpetProp { get { return trumpet_prop; } }

    /// <summary>
    /// Quick phrases keyed by slot index 0–9. GetPhrases and EditPhrases overwrite them from the
    /// server, and sent text equal to any phrase is kept out of the history.
    /// </summary>
    public static Dictionary<short, string> phraseList = new Dictionary<short, string>
    {
        {0, "跟我来!"},
        {1, "快!攻击!"},
        {2, "危险!快跑!"},
        {3, "稍等一会!"},
        {4, "对不起,我错了..."},
        {5, "兄弟我先行一步,告辞!"},
        {6, "大恩不言谢,在下自当铭记于心!"},
        {7, "与君搞基甚是畅快,我们加基友吧!"},
        {8, "不要正面肛,绕他菊花!"},
        {9, "这边顶不住了,请求支援!"}
    };

    /// <summary>
    /// Registry of hyperlink handlers, unique by TAG_HEAD.
    /// </summary>
    private static List<ChatHyperlinkEvent> chat_hyperlink_events = new List<ChatHyperlinkEvent>();
    public static List<ChatHyperlinkEvent> ChatHyperlinkEvents { get { return chat_hyperlink_events; } }

    /// <summary>
    /// TAG_HEAD of the player link (PlayerHyperlinkEvent) that ChatMessage.PlayerString writes.
    /// </summary>
    public static readonly string player_tag_head = ChatMessage.TAG_PLAYER_HEAD;

    /// <summary>
    /// Ignores null events and events with an empty head or end tag. If an event with the same
    /// TAG_HEAD is already registered, the new one is dropped, so the first registration wins.
    /// </summary>
    public static void RegistChatHyperlinkEvent(ChatHyperlinkEvent chat_tag_event)
    {
        if(chat_tag_event == null || chat_tag_event.TAG_HEAD.Length == 0 || chat_tag_event.TAG_END.Length == 0) return;
        ChatHyperlinkEvent chhe_tmp = chat_hyperlink_events.Find(item => item.TAG_HEAD == chat_tag_event.TAG_HEAD);
        if(chhe_tmp == null)
            chat_hyperlink_events.Add(chat_tag_event);
    }

    /// <summary>
    /// Clears per-session send state, the voice flag and the trumpet item. Because isGotBaseParam
    /// becomes false, the next Init(true) asks the server again. Cooldown tables, phrases and
    /// per-player history are left as they are.
    /// </summary>
    public static void Reset()
    {
        on_message_sent_failed = null;
        sLastChatPlayerName = string.Empty;
        lLastChatPlayerID = -1;
        LastSentContent = string.Empty;
        is_enable_voice_chat = false;
        trumpet_prop = null;
        isGotBaseParam = false;

        Debuger.Log("重置聊天系统数据");
    }

    private static bool is_enable_voice_chat = false;
    public static bool EnableVoiceChat { get { return is_enable_voice_chat; } }

    public static bool isGotBaseParam = false;
    /// <summary>
    /// 获取聊天基本参数
    /// </summary>
    public static void Init(bool isReq, Message msg)
    {
        // On a request the msg argument is ignored and replaced by a new request message. Once
        // parameters have arrived, further requests do nothing until Reset.
        if (isReq)
        {
            if (isGotBaseParam) return;

            msg = new Message(MessageID.CS_CHAT_GET_CONFIG_TABLE_REQ);
            msg.Send();

            Debuger.Log("请求获取聊天基础数据");
        }
        else
        {
            // Response layout: a status short, then on success a count followed by count pairs of
            // (channel id short, cooldown short). After that come a voice-chat byte where 1 means
            // enabled, and a trumpet prop id int. If that id is not -1, a name string and a
            // quality byte follow.
            short success = msg.GetShort();
            switch (success)
            {
                case MessageHandler.RET_SUCCESS:
                    short count = msg.GetShort();
                    for (int i = 0; i < count; i++)
                    {
                        ChatMessageChannel key = Protocol2Channel(msg.GetShort());

                        float value = msg.GetShort();
                        if (SendMsgCD.ContainsKey(key)) SendMsgCD[key] = value; else SendMsgCD.Add(key, value);
                    }
                    is_enable_voice_chat = msg.GetByte() == 1;

                    int prop_id = msg.GetInt();

                    if (prop_id != -1)
                    {
                        trumpet_prop = new Props();
                        trumpet_prop.iPropsId = prop_id;
                        trumpet_prop.strName = msg.GetString();
                        trumpet_prop.iQuality = msg.GetByte();
                    }

                    // Only set on success, so after an error tip a later Init(true) will send the
                    // request again.
                    isGotBaseParam = true;

                    Debuger.Log("收到聊天基本参数:" + count + " cs_chat_prop:" + trumpet_prop);

                    break;
                case MessageHandler.RET_ERROR:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取聊天基本参数失败(错误码:-1)", Color.red, false));
                    break;
                case MessageHandler.RET_SERVER_ERROR:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取聊天基本参数失败,服务器错误(错误码:-2)", Color.red, false));
                    break;
            }
        }
    }

    /// <summary>
    /// 获取设置短语
    /// </summary>
    public static void GetPhrases(bool isReq, Message reMsg = null)
    {
        if (isReq)
        {
            reMsg = new Message(MessageID.CHAT_REFRESH_PHRASE_REQ);
            reMsg.Send();
        }
        else
        {
            // Response layout: a status short, then on success a count followed by count pairs of
            // (index short, text string).
            var ret = reMsg.GetShort();
            switch (ret)
            {
                case MessageHandler.RET_SUCCESS:
                    short count = reMsg.GetShort();
                    //全部更新需要先清空
                    if (count == 10)
                    {
                        phraseList.Clear();
                    }

                    for (short i = 0; i < count; i++)
                    {
                        short index = reMsg.GetShort();
                        string sign = reMsg.GetString();
                        if (!phraseList.ContainsKey(index))
                        {
                            phraseList.Add(index, sign);
                        }
                        else
                        {
                            phraseList[index] = sign;
                        }
                        Debuger.Log("收到快捷语反馈->index:" + index + ",text:" + sign);
                    }
                    break;
                case MessageHandler.RET_ERROR:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取快捷短语失败!(错误码:-1)", Color.red, false));
                    break;
                case MessageHandler.RET_SERVER_ERROR:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "获取快捷短语失败,服务器错误!(错误码:-2)", Color.red, false));
                    break;
                // Status -3 empties the phrase table entirely.
                case -3:
                    phraseList.Clear();
                    break;
            }
        }
    }

    /// <summary>
    /// 编辑设置短语
    /// </summary>
    public static void EditPhrases(bool isReq, short index, string phrase, Message reMsg = null)
    {
        if (isReq)
        {
            reMsg = new Message(MessageID.CHAT_EDIT_PHRASE_REQ);
            reMsg.PutShort(index);
            reMsg.PutString(phrase);
            reMsg.Send();
            // Marks the edit response as pending with MessageHandler, through its sending-status
            // mechanism.
            MessageHandler.EnableSendingStatus(MessageID.CHAT_EDIT_PHRASE_RSP);
        }
        else
        {
            // Index and phrase are read before the status is examined, so the response carries
            // them whatever the outcome. Only status 0 writes the phrase, and the indexer adds the
            // slot if it does not exist.
            var ret = reMsg.GetShort();
            index = reMsg.GetShort();
            phrase = reMsg.GetString();
            switch (ret)
            {
                // 1.成功
                case 0:
                    phraseList[index] = phrase;
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "编辑快捷短语成功!", Color.red, false));
                    break;
                // 2.其他错误
                case -1:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "编辑快捷短语失败!(错误码:-1)", Color.red, false));
                    break;
                // 3.服务器错误
                case -2:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "编辑快捷短语失败,服务器错误!(错误码:-2)", Color.red, false));
                    break;
                // 4.索引错误
                case -3:
                    Control.guiManager.OpenGUI(
                        new TipsInfoGUI(2f, "编辑快捷短语失败,索引错误!", Color.red, false));
                    break;
                // 5.快捷语长度太长
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "编辑快捷短语失败,快捷语长度太长!", Color.red, false));
                    break;
            }
        }
    }

    /// <summary>
    /// Inserts a prop link into a local notice at character position propPos before showing it. -1
    /// means Length - 1, so for "abc" the link goes before 'c'. With a non-null prop and -1, sMsg
    /// must be non-empty, because Insert at -1 throws.
    /// </summary>
    public static void HandleLoaclMessage(string sMsg, Props prop, int propPos, ChatMessageChannel channel, bool showInBillboard = false)
    {
        if (propPos == -1)
        {
            propPos = sMsg.Length - 1;
        }

        if (prop != null)
        {
            string propString = ChatMessage.PropString(
                prop.id,
                prop.strName,
                prop.iPropsId,
                prop.iQuality);

            sMsg = sMsg.Insert(propPos, propString);
        }

        // The bool argument selects the bool overload, which turns showInBillboard into
        // billBoardLevel 1 or 0.
        HandleLoaclMessage(sMsg, channel, showInBillboard);
    }

    public static string GetPropString(Props prop)
    {
        // Appends "x" and the current stack count after the link; a stack of 3 ends the string
        // with "x3".
        return (ChatMessage.PropString(prop.id, prop.strName,prop.iPropsId,prop.iQuality) + "x" + prop.iCurStack);
    }

    public static void HandleLoaclMessage(string sMsg, Props prop, ChatMessageChannel channel, bool showInBillboard = false)
    {
        HandleLoaclMessage(sMsg, prop, -1, channel, showInBillboard);
    }

    public static void HandleLoaclMessage(string sMsg, ChatMessageChannel channel, bool showInBillboard)
    {
        ChatMessage chatMessage = new ChatMessage();
        chatMessage.channel = channel;
        // Local notices carry no server timestamp, so the receive time is the game clock truncated
        // to whole seconds.
        chatMessage.recvTime = (int) UnityEngine.Time.time;
        chatMessage.messageText = sMsg;
        chatMessage.billBoardLevel = (byte)(showInBillboard ? 1 : 0);

        Debuger.Log(chatMessage.messageText);

        ChatSystemGUI.AddMessage(chatMessage);
    }

    /// <summary>
    /// Unlike the bool overload, this one takes the billboard level directly; by default it adds a
    /// plain system notice with level 0.
    /// </summary>
    public static void HandleLoaclMessage(string sMsg, ChatMessageChannel channel = ChatMessageChannel.EMSGTYPE_SYSTEM, byte billBoardLevel = 0)
    {
        ChatMessage chatMessage = new ChatMessage();
        chatMessage.channel = channel;
        chatMessage.recvTime = (int)UnityEngine.Time.time;
        chatMessage.messageText = sMsg;
        chatMessage.billBoardLevel = billBoardLevel;

        Debuger.Log(chatMessage.messageText);

        ChatSystemGUI.AddMessage(chatMessage);
    }

    /// <summary>
    /// Body layout read in order: channel short, receiver id long, sender id long, sender name
    /// string, profession byte, time int, text string. The reads must stay in this order to match
    /// the server.
    /// </summary>
    public static void HandleChatMessage(Message msg)
    {
        ChatMessage chatMessage = new ChatMessage();

        chatMessage.recverName = PlayerManager.player.strName;
        chatMessage.channel = Protocol2Channel(msg.GetShort());
        chatMessage.recverID = msg.GetLong();
        chatMessage.senderID = msg.GetLong();
        chatMessage.senderName = msg.GetString();
        chatMessage.senderProfession = msg.GetByte();
        chatMessage.recvTime = msg.GetInt();
        chatMessage.messageText = msg.GetString();
        //消息去除玩家名中换行符
        chatMessage.senderName = chatMessage.senderName.Replace("\n", string.Empty);
        // The receiver name is taken from the local player, since the packet does not carry it.
        ChatSystemGUI.AddMessage(chatMessage);
    }

    public static void HandleSystemMessage(Message msg)
    {
        ChatMessage chatMessage = new ChatMessage();

        chatMessage.recverName = PlayerManager.player.strName;
        chatMessage.channel = Protocol2Channel(msg.GetShort());
        chatMessage.channel = ChatMessageChannel.EMSGTYPE_SYSTEM;
        chatMessage.recverID = msg.GetLong();
        chatMessage.recvTime = msg.GetInt();
        chatMessage.messageText = msg.GetString();

        // Strips the first channel tag that prefixes the text and uses its channel. For example,
        // "<world><service>x" becomes channel WORLD and text "<service>x" before the level step
        // below.
        foreach (string key in systemMsgTag.Keys)
        {
            if (chatMessage.messageText.StartsWith(key))
            {
                chatMessage.messageText = chatMessage.messageText.Remove(0, key.Length);
                chatMessage.channel = systemMsgTag[key];
                break;
            }
        }
        // The level prefix is only recognised after any channel tag has been removed. With the
        // example above, the result is level 2 and text "x".
        for (byte i = 0; i < systemMsgLevel.Length; i++)
        {
            if (chatMessage.messageText.StartsWith(systemMsgLevel[i]))
            {
                chatMessage.messageText = chatMessage.messageText.Remove(0, systemMsgLevel[i].Length);
                chatMessage.billBoardLevel = (byte)(i + 1);
                break;
            }
        }
        for (int i = 0; i < systemMsgType.Length; i++)
        {
            chatMessage.messageText = chatMessage.messageText.Replace(systemMsgType[i], systemMsgString[i]);
        }

        ChatSystemGUI.AddMessage(chatMessage);
    }

    public static void AddMessage(ChatMessage chatMessage)
    {
        ChatSystemGUI.AddMessage(chatMessage);
    }

    /// <summary>
    /// Request mode validates and sends; response mode reports the server status, restores
    /// hyperlink keys in the sent text, updates history and shows the echoed message. Returns true
    /// when the request was sent or the server accepted the message. It also returns true when the
    /// text is a GM command, handled locally with nothing sent.
    /// </summary>
    public static bool SendChatMessage(bool isReq, string sMessage, ChatMessageChannel channel, long targetID, string targetName, Message msg, SendMessageFailedDelegate on_sent_failed)
    {
        if (isReq)
        {
            if (sMessage.Length < 1) return false;

            if (Control.gmSystemManager.IsGMInfo(sMessage, true)) return true;

            if (channel == ChatMessageChannel.EMSGTYPE_PRIVATE)
            {
                if (targetName == null || targetName.Length <= 0)
                {
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "没有私聊对象", false));
                    return false;
                }
            }

            if (channel == ChatMessageChannel.EMSGTYPE_GUILD && GuildManager.PlayerGuild == null)
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "您当前没有公会!", Color.red, false));
                return false;
            }

            // The wire format needs a string, so a missing target name is sent as empty.
            if (targetName == null) targetName = string.Empty;

            Message reqMsg = new Message(MessageID.CHAT_SEND_MSG_REQ);
            reqMsg.PutShort(Channel2Protocol(channel));
            reqMsg.PutLong(targetID);
            reqMsg.PutString(targetName);
            reqMsg.PutString(sMessage);
            reqMsg.Send();

            // Only private sends update the last partner, so the player can reply to the same
            // person.
            if (channel == ChatMessageChannel.EMSGTYPE_PRIVATE)
            {
                sLastChatPlayerName = targetName;
                lLastChatPlayerID = targetID;
            }


            LastSentContent = sMessage;
            // Overwrites any callback still pending from an earlier send, so only the latest send
            // can be reported as failed.
            on_message_sent_failed = on_sent_failed;
            return true;
        }
        else
        {
            short ret = msg.GetShort();
            switch (ret)
            {
                case MessageHandler.RET_SUCCESS:
                    break;
                case MessageHandler.RET_ERROR:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "消息发送失败(错误码:-1)", Color.red, false));
                    break;
                case MessageHandler.RET_SERVER_ERROR:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "服务器错误! 消息发送失败(错误码:-2)", Color.red, false));
                    break;
                case -3:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "您当前没有公会", Color.red, false));
                    break;
                case -4:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "您当前没有队伍", Color.red, false));
                    break;
                case -100:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "您发送消息过于频繁,请稍后再试", Color.red, false));
                    break;
                case -101:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "对方玩家不在线", Color.red, false));
                    break;
                case -102:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "您已被对方添加到黑名单", Color.red, false));
                    break;
                case -103:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "您已被禁言,无法发送消息", Color.red, false));
                    break;
                case -104:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "活动已结束", Color.red, false));
                    break;
                case -105:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "所需道具不足", Color.red, false));
                    break;
                default:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "消息发送失败", Color.red, false));
                    break;
            }

            // The echo body is read even after a failure status: channel short, receiver id long,
            // receiver name string, sender id long, time int, text string.
            ChatMessage chatMessage = new ChatMessage();

            chatMessage.senderName = PlayerManager.player.strName;
            chatMessage.channel = Protocol2Channel(msg.GetShort());
            chatMessage.recverID = msg.GetLong();
            chatMessage.recverName = msg.GetString();
            chatMessage.senderID = msg.GetLong();
            chatMessage.recvTime = msg.GetInt();
            chatMessage.messageText = msg.GetString();

            Debuger.Log("SendChatMessage : Res->chatMessage.messageText:" + chatMessage.messageText);

            // input_hyperlink_to_show maps a link key to the text the player saw. Each visible
            // form in LastSentContent is turned back into its key, so the failure callback and
            // history get the linkable form.
            foreach (string tmp_hs in ChatSystemGUI.input_hyperlink_to_show.Keys)
            {
                string show_hs = ChatSystemGUI.input_hyperlink_to_show[tmp_hs];
                if(LastSentContent.Contains(show_hs))
                {
                    LastSentContent = LastSentContent.Replace(show_hs, tmp_hs);
                }
            }
            // The callback runs once and is cleared, so a later response cannot fire it again.
            if (ret != MessageHandler.RET_SUCCESS)
            {
                if (on_message_sent_failed != null) on_message_sent_failed(LastSentContent);
                on_message_sent_failed = null;

                return false;
            }

            on_message_sent_failed = null;

            // The cooldown clock is stamped with the channel from the server's echo, and only on
            // success; the indexer adds the key if it is missing.
            LastSendTime[chatMessage.channel] = UnityEngine.Time.time;

            //CHAT:更新发送快捷历史记录
            var node = history_sent.Find(LastSentContent);
            // Moves a repeated message to the front instead of storing it twice. Text equal to a
            // quick phrase is left out, and since at most one entry is added per send, trimming
            // one from the end keeps the list at 10 or fewer.
            if (node != null)
            {
                history_sent.Remove(LastSentContent);
            }
            if (!phraseList.ContainsValue(LastSentContent))
            {
                history_sent.AddFirst(LastSentContent);
            } 

            if (history_sent.Count > 10)
            {
                history_sent.RemoveLast();
            }

            // 权宜之计，清除没有再输入缓存中的链接文本索引数据－－－－－－－－－－－－－－－－－
            List<string> de_para = new List<string>(ChatSystemGUI.input_hyperlink_to_show.Keys);
            // Keeps only the link keys still used by some history entry. Every other key is
            // collected and removed from the input link table after the loop, so the table is
            // never changed while it is being enumerated.
            for(node = history_sent.Last; node != null; node = node.Previous)
            {
                foreach(string tmp_hs in ChatSystemGUI.input_hyperlink_to_show.Keys)
                {
                    if(node.Value.Contains(tmp_hs)) de_para.Remove(tmp_hs);
                }
            }
            foreach(string tmp_hs in de_para)
            {
                ChatSystemGUI.input_hyperlink_to_show.Remove(tmp_hs);
            }
            de_para.Clear();
            // -----------------------------------------------------------------------

            ChatSystemGUI.AddMessage(chatMessage);

            // A private send adds the receiver as a contact. The id is narrowed from long to int
            // for SocialManager.Add.
            if(chatMessage.channel == ChatMessageChannel.EMSGTYPE_PRIVATE)
            {
                SocialManager.Add(true, chatMessage.recverName, (int) chatMessage.recverID, (byte)SocialType.Contact,null);
            }

            return true;
        }
    }

    /// <summary>
    /// Same two-mode shape as SendChatMessage, for the trumpet broadcast. It also returns true for
    /// a GM command without sending, and the item check runs only once trumpet_prop is known.
    /// </summary>
    public static bool SendTrumpetMessage(bool isReq, string sMessage, Message msg, SendMessageFailedDelegate on_sent_failed)
    {
        if (isReq)
        {
            if (sMessage.Length < 1) return false;

            if (Control.gmSystemManager.IsGMInfo(sMessage, true)) return true;

            if (trumpet_prop != null && Control.packageManager.GetPropsNumByID(trumpet_prop.iPropsId, 1) < 1)
            {
                // Quality indexes CommonText.textColors to colour the item name, so iQuality must
                // be a valid index there.
                string pname = ViewBlock.ColorText(string.Format("[{0}]", trumpet_prop.strName), CommonText.textColors[trumpet_prop.iQuality]);

                string tips = ViewBlock.ColorText("您缺少", CommonText.textColors[9]) + pname;

                Control.guiManager.OpenGUI(new TipsInfoGUI(3f, tips, Color.white, false));

                return false;
            }

            msg = new Message(MessageID.CHAT_SEND_TRUMPET_REQ);
            msg.PutString(sMessage);
            msg.Send();

            // The trumpet cooldown is stamped when the request is sent, not when the response
            // arrives as it is for normal chat.
            LastSendTime[ChatMessageChannel.EMSGTYPE_TRUMPET] = UnityEngine.Time.time;

            LastSentContent = sMessage;
            on_message_sent_failed = on_sent_failed;
            return true;
        }
        else
        {
            short ret = msg.GetShort();
            switch (ret)
            {
                case MessageHandler.RET_SUCCESS:
                    break;
                case MessageHandler.RET_ERROR:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "发送消息失败(错误码:-1)", Color.red, false));
                    break;
                case MessageHandler.RET_SERVER_ERROR:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "发送消息失败,服务器错误(错误码:-2)", Color.red, false));
                    break;
                case -100:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "您发送消息过于频繁,请稍后再试", Color.red, false));
                    break;
                case -101:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "对方玩家不在线", Color.red, false));
                    break;
                case -102:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "您已被对方添加到黑名单", Color.red, false));
                    break;
                case -103:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "您已被禁言,无法发送消息", Color.red, false));
                    break;
                case -104:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "活动已结束", Color.red, false));
                    break;
                case -105:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "所需道具不足", Color.red, false));
                    break;
                default:
                    Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "消息发送失败", Color.red, false));
                    break;
            }

            // The trumpet echo has no receiver fields. The sender's server id comes from
            // MessageHandler.serverList.LastServerID() instead of the packet.
            ChatMessage chatMessage = new ChatMessage();

            chatMessage.channel = Protocol2Channel(msg.GetShort());
            chatMessage.senderServerID = MessageHandler.serverList.LastServerID();
            chatMessage.senderID = msg.GetLong();
            chatMessage.recvTime = msg.GetInt();
            chatMessage.messageText = msg.GetString();

            foreach (string tmp_hs in ChatSystemGUI.input_hyperlink_to_show.Keys)
            {
                string show_hs = ChatSystemGUI.input_hyperlink_to_show[tmp_hs];
                if (LastSentContent.Contains(show_hs))
                {
                    LastSentContent = LastSentContent.Replace(show_hs, tmp_hs);
                }
            }

            if (ret != MessageHandler.RET_SUCCESS)
            {
                if (on_message_sent_failed != null) on_message_sent_failed(LastSentContent);
                on_message_sent_failed = null;

                return false;
            }

            on_message_sent_failed = null;

            // 权宜之计，清除没有再输入缓存中的链接文本索引数据－－－－－－－－－－－－－－－－－
            List<string> de_para = new List<string>();
            foreach (string tmp_hs in ChatSystemGUI.input_hyperlink_to_show.Keys)
            {
                if (!LastSentContent.Contains(tmp_hs)) de_para.Add(tmp_hs);
            }
            foreach (string tmp_hs in de_para)
            {
                ChatSystemGUI.input_hyperlink_to_show.Remove(tmp_hs);
            }
            de_para.Clear();
            // -----------------------------------------------------------------------

            ChatSystemGUI.AddMessage(chatMessage);

            return true;
        }
    }

    /// <summary>
    /// Incoming broadcast layout in order: sender id long, name string, server id int, profession
    /// byte, time int, text string. The channel is always TRUMPET.
    /// </summary>
    public static void HandleTrumpetMessage(Message msg)
    {
        ChatMessage chatMessage = new ChatMessage();
        chatMessage.channel = ChatMessageChannel.EMSGTYPE_TRUMPET;
        chatMessage.senderID = msg.GetLong();
        chatMessage.senderName = msg.GetString();
        chatMessage.senderServerID = msg.GetInt();
        chatMessage.senderProfession = msg.GetByte();
        chatMessage.recvTime = msg.GetInt();
        chatMessage.messageText = msg.GetString();
        //消息去除玩家名中换行符
        chatMessage.senderName = chatMessage.senderName.Replace("\n",string.Empty);
        ChatSystemGUI.AddMessage(chatMessage);
    }

    /// <summary>
    /// Send history per character id, so different characters on one client keep separate lists.
    /// </summary>
    private static Dictionary<long, LinkedList<string>> _history_sent_ = new Dictionary<long, LinkedList<string>>();
    public static LinkedList<string> history_sent
    {
        // Creates and stores an empty list the first time a character id is seen.
        // PlayerManager.player must be set before any access.
        get
        {
            if (!_history_sent_.ContainsKey(PlayerManager.player.id))
            {
                LinkedList<string> list = new LinkedList<string>();
                _history_sent_.Add(PlayerManager.player.id, list);
                return list;
            }
            else return _history_sent_[PlayerManager.player.id];
        }
    }
}

/*
 * Shows a timed speech bubble at a fixed screen position for each registered player.
 * RegisterPlayer and the UnRegister methods keep, per player id, a bitmask of chat channels to
 * listen on. OnNewMessage is hooked up by Reset; for a matching sender and channel it stores a
 * freshly laid-out MessageView and stamps the time. Draw renders each stored view for 6 seconds
 * after that stamp, turning its hyperlinks into clickable regions.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatBubbleGUI
{
	GUIStyle bubble_bg;
    Vector2 border_size;
    Vector2 content_start_pos;

    /// <summary>
    /// Per-player state. channel_mask has bit n set for each listened channel n. last_time starts
    /// at -6 so that no bubble shows before the first message.
    /// </summary>
    class ListenPlayer
    {
        public int player_id;
        public Vector2 screen_pos;
        public MessageView message_view;
        public int channel_mask = 4;
        public float last_time = -6f;

        public ListenPlayer(
            int player_id,
            Vector2 screen_pos,
            ChatMessageChannel listen_channel)
        {
            this.player_id = player_id;
            this.screen_pos = screen_pos;
            this.channel_mask = (1 << (short)listen_channel);
        }
    }
    Dictionary<int, ListenPlayer> listen_players = new Dictionary<int, ListenPlayer>();

    private ChatBubbleGUI()
    {
        bubble_bg = new GUIStyle();
        bubble_bg.normal.background = Resources.Load("ui/ui_qipao_duifang") as Texture2D;
        bubble_bg.border = new RectOffset(20, 8, 25, 10);

        // The width added to the content is the left plus right border, 28. The height added is
        // the top plus bottom border, 35, minus the font size, giving 13 for a size-22 font.
        // content_start_pos (20, 8) places the content inside the bubble.
        border_size = new Vector2(
            bubble_bg.border.horizontal,
            bubble_bg.border.vertical - ChatSystemGUI.textStyle.fontSize);
        content_start_pos = new Vector2(20f, 8f);
    }

    private static ChatBubbleGUI instance = null;
    public static ChatBubbleGUI Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ChatBubbleGUI();
            }
            return instance;
        }
    }

    public void Reset()
    {
        UnRegisterAll();
        ChatSystemGUI.AddMessageListener(OnNewMessage);
    }

    public void Action()
    {

    }

    public void Draw()
    {
        bool isRepaint = Event.current.type == EventType.Repaint;

        Rect message_rect = new Rect();

        foreach (ListenPlayer player in listen_players.Values)
        {
            // Skips players with no message yet, or whose last message is 6 or more seconds old.
            if (player.message_view == null || Time.time - player.last_time >= 6f)
            {
                continue;
            }

            MessageView view = player.message_view;

            // The bubble background is an empty label sized to the message plus border_size.
            GUI.Label(new Rect(
                    player.screen_pos.x, player.screen_pos.y,
                    border_size.x + view.maxWidth,
                    border_size.y + view.maxHeight), string.Empty, bubble_bg);

            // Each link is an invisible button over its rect, drawn on every event, not only
            // Repaint, so a tap on it reaches HandleLinkClicked. Null entries are skipped.
            for (int i = 0; i < view.hyperlinks.Count; i++)
            {
                if (view.hyperlinks[i] == null)
                {
                    continue;
                }
                
                message_rect.x = player.screen_pos.x + view.hyperlinks[i].rect.x + content_start_pos.x;
                message_rect.y = player.screen_pos.y + view.hyperlinks[i].rect.y + content_start_pos.y;
                message_rect.width = view.hyperlinks[i].rect.width;
                message_rect.height = view.hyperlinks[i].rect.height;

                if (GUI.Button(message_rect, string.Empty, GUIStyle.none))
                {
                    ChatSystemGUI.HandleLinkClicked(view.hyperlinks[i]);
                }
            }

            // Text and face blocks are drawn only on Repaint. An image block's content is a key
            // into faceTextures.
            if (isRepaint)
            {
                for (int i = 0; i < view.viewBlocks.Count; i++)
                {
                    message_rect.x = player.screen_pos.x + view.viewBlocks[i].rect.x + content_start_pos.x;
                    message_rect.y = player.screen_pos.y + view.viewBlocks[i].rect.y + content_start_pos.y;
                    message_rect.width = view.viewBlocks[i].rect.width;
                    message_rect.height = view.viewBlocks[i].rect.height;

                    if (view.viewBlocks[i].isImage)
                    {
                        GUI.DrawTexture(message_rect, ChatSystemGUI.faceTextures[view.viewBlocks[i].content]);
                    }
                    else
                    {
                        GUI.Label(message_rect, view.viewBlocks[i].content, ChatSystemGUI.textStyle);
                    }
                }
            }
        }
    }

    /// <summary>
    /// An existing player only gains the channel bit, and its screen_pos is kept. The &amp; 31
    /// keeps the shift within an int's 32 bits, which C# int shifts also do implicitly.
    /// </summary>
    public void RegisterPlayer(
        int player_id,
        Vector2 screen_pos,
        ChatMessageChannel listen_channel)
    {
        if (listen_players.ContainsKey(player_id))
        {
            listen_players[player_id].channel_mask |= 
                (1 << ((int)listen_channel & 31));
        }
        else
        {
            ListenPlayer player = new ListenPlayer(
                player_id, screen_pos, listen_channel);
            listen_players.Add(player.player_id, player);
        }
    }

    /// <summary>
    /// Clears one channel bit and forgets the player once no bit remains. Unknown ids are ignored.
    /// </summary>
    public void UnRegisterPlayer(
        int player_id,
        ChatMessageChannel listen_channel)
    {
        if (listen_players.ContainsKey(player_id))
        {
            listen_players[player_id].channel_mask &= ~(1 << ((int)listen_channel & 31));
            if (listen_players[player_id].channel_mask == 0)
            {
                listen_players.Remove(player_id);
            }
        }
    }

    public void UnRegisterAll()
    {
        listen_players.Clear();
    }

    /// <summary>
    /// Removal waits for a second pass because removing from a Dictionary while enumerating its
    /// Keys throws. Changing the mask on the stored object does not throw.
    /// </summary>
    public void UnRegisterAll(ChatMessageChannel channel)
    {
        List<int> shoud_remove_list = new List<int>();

        foreach(int key in listen_players.Keys)
        {   
            listen_players[key].channel_mask &= ~(1 << ((int)channel & 31));
            if(listen_players[key].channel_mask == 0)
            {
                shoud_remove_list.Add(key);
            }
        }

        foreach (int key in shoud_remove_list)
        {
            listen_players.Remove(key);
        }
    }

    /// <summary>
    /// senderID is cast to int to match the dictionary key. A matching message replaces any bubble
    /// already shown and restarts its 6-second window, with one third of Screen.width passed to
    /// GenerateMessageView.
    /// </summary>
    void OnNewMessage(ChatMessage message)
    {
        int player_id = (int)message.senderID;
        if (!listen_players.ContainsKey(player_id))
        {
            return;
        }

        ListenPlayer player = listen_players[player_id];
        if ((player.channel_mask & ( 1 << (int)message.channel )) == 0)
        {
            return;
        }

        player.message_view = ChatSystemGUI.GenerateMessageView(
            message, Screen.width * 0.3333f);
        player.last_time = Time.time;
    }
}

/*
 * Scrolls chat messages right to left across a strip, through a lazily created singleton.
 * OnNewMessage is hooked up by Reset; it lays out each message with a nonzero billBoardLevel,
 * queues it in cached_view_list and opens the strip. Each frame, Action moves head_pos left, drops
 * messages that have left the strip and moves one queued message into showing_view_list when there
 * is room, closing the strip once nothing is showing. Draw then lays out showing_view_list
 * starting at head_pos.
 */
using System.Collections.Generic;
using UnityEngine;
public class ChatBillboardGUI
{

	Texture2D bg_texture;
	GUIStyle textStyle;
	
	GuiData	guiData;
    Rect gui_rect;

    /// <summary>
    /// Strip-relative x where the first showing message's leading gap begins. It starts at
    /// guiData.width and falls as the text scrolls.
    /// </summary>
    float head_pos = 0f;

    LinkedList<MessageView> cached_view_list = new LinkedList<MessageView>();
    /// <summary>
    /// On-strip messages in left-to-right order. Each message's billboard_space is the gap drawn
    /// before it.
    /// </summary>
    LinkedList<MessageView> showing_view_list = new LinkedList<MessageView>();

    private ChatBillboardGUI()
    {
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_ChatBillBoardGUI;
        guiData.ForceShowScene = true;

        textStyle = new GUIStyle(ChatSystemGUI.textStyle);
        textStyle.alignment = TextAnchor.MiddleLeft;
        textStyle.normal.textColor = Color.white;
        textStyle.wordWrap = false;

        bg_texture = Resources.Load("UI/ui_zoumadeng") as Texture2D;
    }

    private static ChatBillboardGUI instance = null;
    public static ChatBillboardGUI Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ChatBillboardGUI();
            }
            return instance;
        }
    }

    ~ChatBillboardGUI()
    {
        ChatSystemGUI.RemoveMessageListener(OnNewMessage);
    }

    public void Open()
    {
        guiData.width = 723 * Utils.scaleX;
        guiData.height = 44 * Utils.scaleY;
        guiData.x = (Screen.width - guiData.width) * 0.5f;
        guiData.y = 160 * Utils.scaleY;

        gui_rect = new Rect(guiData.x, guiData.y, guiData.width, guiData.height);

        guiData.isShow = true;
        head_pos = guiData.width;
    }

    public void Close()
    {
        guiData.isShow = false;
    }

    public void Action()
    {
        if (guiData != null && guiData.isShow == false)
        {
            return;
        }

        // The speed is 80 units per second times both UI scales, which is about 1.33 per frame at
        // scale 1 and 60 fps.
        head_pos -= Time.deltaTime * 80f * GUIManager.gui_scale.x * Utils.scaleX;
        float tail_pos = -1f;
        // Drops leading messages whose right edge (head_pos + gap + width) is at or left of 0,
        // adding that width to head_pos so the rest stay put. For example, head_pos -50 with gap 0
        // and width 40 drops the message and head_pos becomes -10. tail_pos ends as the first
        // visible message's right edge, or -1 if the list was empty.
        if (showing_view_list.Count > 0)
        {
            LinkedListNode<MessageView> iter = showing_view_list.First;
            while (iter != null)
            {
                float one_width = iter.Value.billboard_space + iter.Value.maxWidth;
                tail_pos = head_pos + one_width;
                if (tail_pos > 0f) {
                    break;
                }

                head_pos += one_width;
                tail_pos = head_pos + one_width;

                LinkedListNode<MessageView> one = iter;
                iter = iter.Next;
                showing_view_list.Remove(one);
            }
        }

        float empty_space = guiData.width - tail_pos;
        // Behind a showing message, the newcomer's gap is empty_space but at least 100 scaled
        // units, so it starts at or past the right border. For example, width 723 and tail_pos 600
        // give a gap of 123. On an empty strip the gap is 0 and the message starts at head_pos.
        if (tail_pos < guiData.width)
        {
            if (cached_view_list.Count > 0)
            {
                MessageView one = cached_view_list.First.Value;
                if (showing_view_list.Count > 0)
                {
                    one.billboard_space = Mathf.Max(empty_space, 100f * Utils.scaleX);
                }
                else
                {
                    one.billboard_space = 0f;
                }
                showing_view_list.AddLast(one);
                cached_view_list.RemoveFirst();
            }
        }

        if (showing_view_list.Count == 0)
        {
            Close();
        }
    }

    public void Draw()
    {
        if (guiData == null || guiData.isShow == false)
        {
            return;
        }

        if (Event.current.type == EventType.Repaint)
        {
            GUI.DrawTexture(gui_rect, bg_texture);

            // The group clips drawing to the strip and makes block coordinates strip-relative.
            GUI.BeginGroup(gui_rect);

            LinkedListNode<MessageView> iter = showing_view_list.First;
            Rect block_rect = new Rect();
            float block_pos_x = head_pos;
            float block_pos_y = 0f;
            while (iter != null)
            {
                MessageView one = iter.Value;

                block_pos_x += one.billboard_space;
                // Blocks are centered vertically: a strip height of 44 and a maxHeight of 24 give
                // a y offset of 10.
                block_pos_y = (guiData.height - one.maxHeight) * 0.5f;

                for (int i = 0; i < one.viewBlocks.Count; i++)
                {
                    block_rect.x = one.viewBlocks[i].rect.x + block_pos_x;
                    block_rect.y = one.viewBlocks[i].rect.y + block_pos_y;
                    block_rect.width = one.viewBlocks[i].rect.width;
                    block_rect.height = one.viewBlocks[i].rect.height;

                    if (one.viewBlocks[i].isImage)
                    {
                        // For image blocks, content is the key into ChatSystemGUI.faceTextures.
                        GUI.DrawTexture(block_rect, ChatSystemGUI.faceTextures[one.viewBlocks[i].content]);
                    }
                    else
                    {
                        GUI.Label(block_rect, one.viewBlocks[i].content, textStyle);
                    }
                }
                block_pos_x += one.maxWidth;

                iter = iter.Next;
            }
            
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Empties only the waiting queue, then subscribes OnNewMessage.
    /// </summary>
    public void Reset()
    {
        cached_view_list.Clear();
        ChatSystemGUI.AddMessageListener(OnNewMessage);
    }

    /// <summary>
    /// A billBoardLevel of 0 is ignored, 2 goes to the front of the queue, and 3 clears both lists
    /// and restarts from the right edge with only this message. Any other value queues at the back.
    /// The strip opens afterwards if it is hidden, even when no view was made.
    /// </summary>
    void OnNewMessage(ChatMessage message)
    {
        if (message.billBoardLevel == 0)
        {
            return;
        }

        MessageView msg_view = ChatSystemGUI.GenerateMessageView(
            message, 900000, false, false, true, null, textStyle );
        if (msg_view != null)
        {
            if (message.billBoardLevel == 2)
            {
                cached_view_list.AddFirst(msg_view);
            }
            else if (message.billBoardLevel == 3)
            {
                showing_view_list.Clear();
                cached_view_list.Clear();
                cached_view_list.AddFirst(msg_view);
                head_pos = guiData.width;
            }
            else
            {
                cached_view_list.AddLast(msg_view);
            }
        }

        if (!guiData.isShow)
        {
            Open();
        }
    }
}

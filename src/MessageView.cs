/*
 * Chat hyperlink handlers and the renderer for one laid-out chat message. Each ChatHyperlinkEvent
 * subclass declares its tag pair, rewrites the hyperlink's raw sSecond text into display text in
 * OnSetData while stashing the parsed position in extern_data, and reads that position back in
 * OnClick to start travel through TransmitManager.TrackWildWorld. OnClick depends on OnSetData
 * having run first, since it unboxes extern_data as a Vector3. MessageView holds precomputed rects
 * for hyperlinks and text or image blocks relative to the message, and Draw offsets them by the
 * given top each pass.
 */
using ComponentEngine;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoForwardHyperlinkEvent : ChatHyperlinkEvent
{
    public override string TAG_HEAD { get { return "<xunl>"; } }
    public override string TAG_END { get { return "</xunl>"; } }
    public override bool CAN_CROSS_SERVER { get { return false; } }
    public override void OnSetData(ChatHyperlink hyperlink_data)
    {
        // Only a positive lFirst, which is then used as the map id, is processed; otherwise
        // sSecond and extern_data stay as they were.
        if (hyperlink_data.lFirst > 0)
        {
            Vector3 pos = Vector3.zero;
            int map_id = (int)hyperlink_data.lFirst;
            string[] strs = hyperlink_data.sSecond.Split('|');
            // sSecond must split into exactly three pieces, x|y|z, or pos stays at zero. A piece
            // that fails to parse leaves that axis at 0, so "12.5|abc|40" gives (12.5, 0, 40).
            if (strs.Length == 3)
            {
                float.TryParse(strs[0], out pos.x);
                float.TryParse(strs[1], out pos.y);
                float.TryParse(strs[2], out pos.z);
            }
            // The raw coordinates are replaced with fixed display text, so from here on the
            // position lives only in extern_data.
            hyperlink_data.sSecond = "点击前往";
            hyperlink_data.extern_data = pos;
        }
    }

    public override string TextColor(ChatHyperlink hyperlink_data)
    {
        return ViewBlock.ColorCode(Color.green);
    }

    public override void OnClick(ChatHyperlink hyperlink_data)
    {
        // The stored map id and the untouched parsed position go straight to TrackWildWorld.
        TransmitManager.TrackWildWorld((int)hyperlink_data.lFirst, (Vector3)hyperlink_data.extern_data);
    }

}

public class SendCoordinateHyperlinkEvent : ChatHyperlinkEvent
{
    public override string TAG_HEAD { get { return "<coord>"; } }
    public override string TAG_END { get { return "</coord>"; } }
    public override bool CAN_CROSS_SERVER { get { return false; } }
    public override void OnSetData(ChatHyperlink hyperlink_data)
    {
        if (hyperlink_data.lFirst > 0)
        {
            Vector3 pos = Vector3.zero;
            int map_id = (int)hyperlink_data.lFirst;
            string desc = string.Empty;
            string[] strs = hyperlink_data.sSecond.Split('|');
            // Expected format is desc|x|y|z. For "Gate|100.4|0|251.6" the display text becomes
            // "Gate(100,252)": only x and z are shown, rounded by F0. Any other piece count leaves
            // desc empty and pos at zero, which displays "(0,0)".
            if (strs.Length == 4)
            {
                desc = strs[0];
                float.TryParse(strs[1], out pos.x);
                float.TryParse(strs[2], out pos.y);
                float.TryParse(strs[3], out pos.z);
            }
            hyperlink_data.sSecond = string.Format("{0}({1:F0},{2:F0})", desc, pos.x, pos.z);
            hyperlink_data.extern_data = pos;
        }
    }

    public override string TextColor(ChatHyperlink hyperlink_data)
    {
        return ViewBlock.ColorCode(Color.green);
    }

    public override void OnClick(ChatHyperlink hyperlink_data)
    {
        float coordinate_x;
        float coordinate_y;
        // Unlike GoForwardHyperlinkEvent, the stored x and z are first passed through
        // Utils.CoordinateConversionReversion, and the target is sent with y set to 0.
        Utils.CoordinateConversionReversion(((Vector3)hyperlink_data.extern_data).x, ((Vector3)hyperlink_data.extern_data).z, out coordinate_x, out coordinate_y);
        TransmitManager.TrackWildWorld((int)hyperlink_data.lFirst, new Vector3(coordinate_x, 0, coordinate_y));
    }
}

// 消息显示


public class MessageView
{
    public float maxHeight;
    public float maxWidth;

    public float billboard_space;
    public ChatMessage message;
    public List<ViewBlock> viewBlocks;
    public List<ChatHyperlink> hyperlinks;
    public string recv_time_info;

    public ChatMember chat_member;


    public GUIStyle style;

    public MessageView(GUIStyle style)
    {
        message = null;
        maxHeight = -1.0f;
        maxWidth = -1.0f;
        viewBlocks = new List<ViewBlock>();
        hyperlinks = new List<ChatHyperlink>();

        this.style = style;
    }
    /// <summary>
    /// Every stored rect is relative to the message, so only y is shifted by top. Hyperlinks are
    /// laid down first as invisible buttons with empty text and GUIStyle.none, then the text and
    /// image blocks are drawn over the same areas to show the visible content.
    /// </summary>
    public void Draw(float top, float bottom, bool IsClick = true)
    {
        Rect viewRect;
        // draw hyperlinks
        viewRect = new Rect();
        for (int i = 0; i < hyperlinks.Count; i++)
        {
            // The hyperlink list may hold null entries; these get no click area.
            if (hyperlinks[i] == null) continue;

            viewRect.x = hyperlinks[i].rect.x;
            viewRect.y = top + hyperlinks[i].rect.y;
            viewRect.width = hyperlinks[i].rect.width;
            viewRect.height = hyperlinks[i].rect.height;

            // IsClick is tested first, so when it is false GUI.Button is never called and the
            // message is drawn without any click areas.
            if (IsClick && GUI.Button(viewRect, string.Empty, GUIStyle.none))
            {
                ChatSystemGUI.HandleLinkClicked(hyperlinks[i]);
            }
        }

        // draw viewBlocks
        for (int i = 0; i < viewBlocks.Count; i++)
        {
            viewRect.x = viewBlocks[i].rect.x;
            viewRect.y = top + viewBlocks[i].rect.y;
            viewRect.width = viewBlocks[i].rect.width;
            viewRect.height = viewBlocks[i].rect.height;
            if (viewBlocks[i].isImage)
            {
                // For image blocks, content is a key into ChatSystemGUI.faceTextures, not text to
                // display.
                GUI.DrawTexture(viewRect, ChatSystemGUI.faceTextures[viewBlocks[i].content]);
            }
            else
            {
                GUI.Label(viewRect, viewBlocks[i].content, style);
            }
        }

    }
};

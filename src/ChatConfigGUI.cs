/*
 * Shows a window of toggles that ban or unban chat channels. WindowFunc lays out each channel from
 * ChatSystemGUI.channel_can_banned in a two-column grid. A click flips that channel's bit in
 * ChatSystemGUI.ChatMsgBannedMask and copies the mask to Config, and a mark is drawn on each
 * banned channel. Init must run before Open, Draw or Action, since they use guiData and guiRes. A
 * left click outside the focused window closes it through the GUI manager.
 */
using UnityEngine;

public class ChatConfigGUI : IGUI {
	GuiData	guiData;
	GUIResource guiRes;

	public ChatConfigGUI () {

    }
	public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
	public void Init()
    {
        guiRes = new GUIResource("ChatConfigGUI", true, -1, -1);
        guiData = new GuiData();

        guiData.isShow = false;
        guiData.id = GUIDef.GUI_ChatConfigGUI;
        guiData.x = (int)guiRes.ox;
        guiData.y = (int)guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
        guiData.ForceShowScene = true;
    }
	public void Open()
    {
        Control.audioManager.PlaySound("yx_ui_chuangkou3", 0f, 0f);
        guiData.isShow = true;
    }
	public void Close()
    {
        guiData.isShow = false;
        guiRes.Free();
    }
	public void Action()
    {
        if (guiData.isShow && guiData.isFocus && Control.inputManager.GetMouseButtonDown(0))
        {
            Rect window_rect = new Rect(guiData.x,guiData.y,guiData.width,guiData.height);
            if (!window_rect.Contains(Control.inputManager.ScaledScreenMousePosition))
            {
                SceneManager.isTouchGUIButton = true;
                Control.guiManager.CloseGUI(this);
                return;
            }
        }
    }
	public void Draw()
    {
        if (guiData != null && guiData.isShow)
        {
            GUI.BeginGroup(new Rect(guiData.x,guiData.y,guiData.width,guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }
    void WindowFunc(int id)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 10);
        GUI.DrawTexture(guiRes.rects[4],guiRes.images[4]);

        MyGUI.Label(guiRes.rects[103], "频道屏蔽", CommonText.str30middleStyles[0], 1f);

        float ox = 0f;
        float oy = 0f;
        for (int i = 0; i < ChatSystemGUI.channel_can_banned.Count; i++)
        {
            ChatMessageChannel channel = ChatSystemGUI.channel_can_banned[i];
            // Cell i sits in column i % 2 and row i / 2, and each cell is the size of rects[6].
            // For example, i = 3 gives column 1, row 1.
            ox = (i%2) * guiRes.rects[6].width;
            oy = (i/2) * guiRes.rects[6].height;

            GUI.Label(OffsetRect(guiRes.rects[7],ox,oy), ChatSystemGUI.ChatChannelTitle[channel]+"频道", CommonText.str26middleStyles[10]);
            GUI.DrawTexture(OffsetRect(guiRes.rects[10],ox,oy), guiRes.images[10]);

            if (guiData.isFocus)
            {
                // The toggle buttons exist only while the window has focus, but the labels and
                // marks draw regardless.
                if (GUI.Button(OffsetRect(guiRes.rects[10],ox,oy), string.Empty, GUIStyle.none))
                {
                    ChatSystemGUI.ChatMsgBannedMask ^= 1 << (int)(channel & (ChatMessageChannel)31);
                    Config.ChatMsgBannedMask = ChatSystemGUI.ChatMsgBannedMask;
                }
            }

            // The mark reads the same bit that the button flips, so it updates on the frame of the
            // click.
            if ((ChatSystemGUI.ChatMsgBannedMask & 1 << (int)channel) != 0)
            {
                GUI.DrawTexture(OffsetRect(guiRes.rects[26],ox,oy),guiRes.images[26]);
            }
        }
    }
	/// <summary>
	/// Rect is a struct, so src is a copy and the caller's rect is not changed.
	/// </summary>
	private Rect OffsetRect(Rect src,float x,float y)
	{
        src.x += x;
        src.y += y;
        return src;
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
        return guiData;
    }

    public void GUIEvent(int eventType)
    {

    }

    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
    }
}

/*
 * Shows a tabbed picker that passes the chosen item as text to the on_input_content callback. The
 * choices are face codes, item links from the player's package, editable quick phrases, or
 * previously sent lines. The toolbar sets selected_tag, and WindowFunc calls one Draw method
 * inside the content group rects[16]. That method draws its grid or rows offset by
 * slide.CurrSlidePos, sets slide.MaxLength and returns on the first click. Slide state is advanced
 * in Action and its bar is drawn after the content. Init must run before the other methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatFunctionGUI : IGUI
{
    /// <summary>
    /// Receives the text to insert, such as "^" plus a face key.
    /// </summary>
    public delegate void InputContentDelegate(string content);

	private enum ChatFunctionType
    {
        Face = 0,
        Prop,
        Phrase,
        History,
        RedBag
    }

    /// <summary>
    /// Toolbar labels, one per tab from Face to History in enum order. The toolbar index is cast
    /// straight to ChatFunctionType.
    /// </summary>
    private static string[] tag_titles = new string[]{
        "表\u3000\u3000情",
        "道\u3000\u3000具",
        "快 捷 语",
        "历史发言"
    };

    GuiData guiData;
	GUIResource guiRes;
    GUIStyle tag_toolbar_style;
    GUIStyle edit_text_style;

    /// <summary>
    /// Key of the phrase being edited in DrawPhrase, or -1 when none. editting_text holds the
    /// draft.
    /// </summary>
    short editting_phrase_id = -1;
    string editting_text = null;

    ChatFunctionType selected_tag = ChatFunctionType.Face;
    Rect selected_show_rect;
    Slide slide;

    /// <summary>
    /// Icons loaded by DrawProps, keyed by picture name, so each one loads once and Close can free
    /// them.
    /// </summary>
    private Dictionary<string, Texture> props_icon = new Dictionary<string, Texture>();

    InputContentDelegate on_input_content;
    /// <summary>
    /// Optional anchor for the window's bottom-right corner. A coordinate of 0 or less means the
    /// layout's default is used.
    /// </summary>
    Vector2 bottom_pos = Vector2.one * -1f;

	public ChatFunctionGUI (InputContentDelegate on_input_content, float bottom_x = -1f, float bottom_y = -1f)
    {
        bottom_pos.x = bottom_x;
        bottom_pos.y = bottom_y;
        this.on_input_content = on_input_content;

    }
	public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }
	public void Init()
    {
        guiRes = new GUIResource("ChatFunctionGUI", true, -1, -1);
        guiData = new GuiData();

        guiData.isShow = false;
        guiData.id = GUIDef.GUI_ChatFunctionGUI;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;

        // The window is placed so that its right edge (and below, its bottom edge) meets the
        // anchor, clamped to stay on screen. For example, bottom_x 500, width 600 and screen width
        // 1280 give -100, which is clamped up to 0.
        if (bottom_pos.x > 0f)
        {
            guiData.x = Mathf.Clamp(
                bottom_pos.x - guiData.width, 0f, Screen.width - guiData.width);
        }
        else
        {
            guiData.x = (int)guiRes.ox;
        }
        if (bottom_pos.y > 0f)
        {
            guiData.y = Mathf.Clamp(
                bottom_pos.y - guiData.height, 0f, Screen.height - guiData.height);
        }
        else
        {
            guiData.y = (int)guiRes.oy;
        }
        guiData.ForceShowScene = true;
        guiData.isShowBlack = false;

        tag_toolbar_style = new GUIStyle();
        // onNormal styles the selected tab and normal styles the others.
        tag_toolbar_style.onNormal.background = guiRes.images[6];
        tag_toolbar_style.onNormal.textColor = CommonText.textColors[12];
        tag_toolbar_style.normal.background = guiRes.images[7];
        tag_toolbar_style.normal.textColor = CommonText.textColors[10];
        tag_toolbar_style.alignment = TextAnchor.MiddleCenter;
        tag_toolbar_style.font = CommonFont.commonFont;
        tag_toolbar_style.fontSize = CommonFont.Size18;

        selected_show_rect = guiRes.rects[6];

        // rects[16] is window-relative, so it is shifted by the window origin into screen
        // coordinates for Slide.
        slide = new Slide(OffsetRect(guiRes.rects[16], guiData.x, guiData.y), Control.inputManager);
    }
	public void Open()
    {
        // Loads package data when it is absent or marked stale, because DrawProps reads
        // PackageManager.PackageProps.
        if (PackageManager.PackageProps == null || PackageManager.isNeedUpdatePackage)
        {
            Control.packageManager.InitPackageData(true, 1, null);
        }
        ChatSystemManager.GetPhrases(true);
        Control.audioManager.PlaySound("yx_ui_chuangkou3", 0f, 0f);
        guiData.isShow = true;
    }
	public void Close()
    {
        guiData.isShow = false;
        foreach (string key in props_icon.Keys)
        {
            Resource.FreeIcon(key);
        }
        guiRes.Free();
    }
	public void Action()
    {
        if (guiData.isShow && guiData.isFocus)
        {
            slide.Update();

            if (Control.inputManager.GetMouseButtonDown(0))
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
    }
	public void Draw()
    {
        // The style is built lazily here because GUI.skin may only be used inside OnGUI.
        if (edit_text_style == null)
        {
            edit_text_style = new GUIStyle(GUI.skin.textArea);
            edit_text_style.font = CommonFont.commonFont;
            edit_text_style.fontSize = CommonFont.Size22;
        }
        if ( guiData != null && guiData.isShow)
        {
            GUI.BeginGroup(new Rect(guiData.x,guiData.y,guiData.width,guiData.height));
            WindowFunc(guiData.id);
            GUI.EndGroup();
        }
    }
    void WindowFunc(int id)
    {
        int old_tag = (int)selected_tag;
        
        // tag toolbar
        selected_tag = (ChatFunctionType)GUI.Toolbar(
            guiRes.rects[3],
            (int)selected_tag,
            tag_titles,
            tag_toolbar_style);
		if (old_tag!= (int)selected_tag)
		{
			Control.audioManager.PlaySound("yx_ui_tabqiehuan", 0f, 0f);
		}
        
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);

        // Content is drawn inside rects[16], so cell rects are relative to it. The slide bar is
        // drawn in the same group after the content.
        GUI.BeginGroup(guiRes.rects[16]);
        switch (selected_tag)
        {
            case ChatFunctionType.Face:
                DrawFace();
                break;
            case ChatFunctionType.Prop:
                DrawProps();
                break;
            case ChatFunctionType.History:
                DrawHistory();
                break;
            case ChatFunctionType.Phrase:
                DrawPhrase();
                break;
        }

        slide.DrawSlideBar(guiRes.rects[16]);
        GUI.EndGroup();
    }

    /// <summary>
    /// Lays faces out six per row, stepping by rects[13]'s size, while each cell is sized by
    /// rects[10]. A click sends "^" + key and returns at once, leaving MaxLength unchanged for that
    /// pass. Otherwise MaxLength becomes the row count, rounded up, times the row height; 14 faces
    /// give 3 rows.
    /// </summary>
    string DrawFace()
    {
        Rect FaceShowRect = new Rect(guiRes.rects[10]);
		int cellIndex = 0;
		
		foreach (string key in ChatSystemGUI.faceTextures.Keys)
        {
			float width = guiRes.rects[13].width;
			float height = guiRes.rects[13].height;
			// Six columns. The row comes from cellIndex / 6, and CurrSlidePos shifts everything
			// vertically.
			FaceShowRect.x = (cellIndex % 6) * width;
			FaceShowRect.y = (cellIndex / 6) * height + slide.CurrSlidePos;
            GUI.DrawTexture(FaceShowRect,ChatSystemGUI.faceTextures[key]);
            if(guiData.isFocus && GUI.Button(FaceShowRect,string.Empty,CommonStyle.rectEmptyButtonStyle) && slide.IsClick)
            {
                if (on_input_content != null)
                {
                    on_input_content("^" + key);
                }
                return key;
            }
			cellIndex ++;
        }
        slide.MaxLength = (cellIndex / 6 + (cellIndex % 6 > 0 ? 1 : 0)) * guiRes.rects[13].height;
        return null;
    }

    /// <summary>
    /// Uses the same grid with four columns stepped by rects[12]. Items with an id of 0 or less are
    /// skipped, so cellIndex counts only shown items. For example, the sixth shown item (cellIndex
    /// 5) sits in column 1, row 1. A click sends the string from ChatSystemGUI.RegistPropInfo.
    /// </summary>
    Props DrawProps()
    {
        Rect PropsShowRect = new Rect(guiRes.rects[11]);
		int cellIndex = 0;

		for (int i = 0;i < PackageManager.PackageProps.Length;i++)
        {
			Props props = PackageManager.PackageProps[i];
            if (props.id <= 0L)
            {
                continue;
            }

            PropsShowRect.x = (cellIndex % 4) * guiRes.rects[12].width;
            PropsShowRect.y = (cellIndex / 4) * guiRes.rects[12].height + slide.CurrSlidePos;

            if (!props_icon.ContainsKey(props.strPictureName))
            {
                props_icon.Add(props.strPictureName, 
                    Resource.GetIcon(props.strPictureName, 1, 1, false, false));
            }

            Graphics.DrawPropsInfo(PropsShowRect,props,false);

            if (guiData.isFocus && 
                GUI.Button(PropsShowRect, string.Empty, CommonStyle.rectEmptyButtonStyle) &&
                slide.IsClick)
            {
                if (on_input_content != null)
                {
                    on_input_content(ChatSystemGUI.RegistPropInfo(props));
                }
                return props;
            }

			cellIndex ++;
        }
        slide.MaxLength = (cellIndex / 4 + (cellIndex % 4 > 0 ? 1 : 0)) * guiRes.rects[12].height;
        return null;
    }

    /// <summary>
    /// The row rects are window-relative, so ox and oy subtract rects[16]'s origin to draw them
    /// inside its group. Rows step by rects[2].height from the scroll offset. MaxLength is set
    /// before the loop, so it stays correct even when a click returns early.
    /// </summary>
    string DrawHistory()
    {
        float ox = - guiRes.rects[16].x;
        float oy = slide.CurrSlidePos - guiRes.rects[16].y;

        slide.MaxLength = ChatSystemManager.history_sent.Count * guiRes.rects[2].height;

        LinkedListNode<string> iter = ChatSystemManager.history_sent.First;
        while (iter != null)
        {
            GUI.DrawTexture(OffsetRect(guiRes.rects[14],ox,oy),guiRes.images[1]);
            GUI.Label(OffsetRect(guiRes.rects[15],ox,oy),iter.Value,CommonText.str20leftStyles[10]);

            if (guiData.isFocus && GUI.Button(
                OffsetRect(guiRes.rects[14],ox,oy), 
                string.Empty,
                GUIStyle.none) && slide.IsClick)
            {
                if (on_input_content != null)
                {
                    on_input_content(iter.Value);
                }
                return iter.Value;
            }
            
            GUI.DrawTexture(OffsetRect(guiRes.rects[18],ox,oy),guiRes.images[5]);
            oy += guiRes.rects[2].height;

            iter = iter.Next;
        }

        return null;
    }

    /// <summary>
    /// Lists phrases in rows laid out like DrawHistory. At most one row, editting_phrase_id, shows
    /// a text area with a save button. The other rows show their text, which is sent on click, and
    /// an edit button that appears only while no row is being edited.
    /// </summary>
    string DrawPhrase()
    {
        bool isRepaint = Event.current.type == EventType.Repaint;
        float ox = -guiRes.rects[16].x;
        float oy = slide.CurrSlidePos - guiRes.rects[16].y;
        slide.MaxLength = ChatSystemManager.phraseList.Count * guiRes.rects[2].height;
        foreach (KeyValuePair<short, string> pair in ChatSystemManager.phraseList)
        {
            GUI.DrawTexture(OffsetRect(guiRes.rects[1], ox, oy), guiRes.images[1]);
            if (editting_phrase_id == pair.Key)
            {
                int editting_text_len = editting_text.Length;
                editting_text = GUI.TextArea(OffsetRect(guiRes.rects[31], ox, oy), editting_text, edit_text_style);
                // Cleanup runs only when the length changed and the event is not Repaint. Newlines
                // are removed and the text is cut to ChatSystemManager.InputStringLimitEN, with a
                // tip shown if the cut removed anything.
                if (editting_text_len != editting_text.Length && !isRepaint)
                {
                    editting_text = editting_text.Replace("\n", string.Empty);
                    editting_text_len = editting_text.Length;
                    editting_text = ChatSystemGUI.CutStringEN(editting_text, ChatSystemManager.InputStringLimitEN);

                    if (editting_text_len != editting_text.Length)
                    {
                        Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "输入字符数超出限制,截断超出部分", false));
                    }
                }

                // GUI.Button comes first in the condition, so the button is laid out and drawn
                // even without focus.
                if (GUI.Button(OffsetRect(guiRes.rects[19], ox, oy), "保存", CommonStyle.buttonStyle30) && 
                    guiData.isFocus && slide.IsClick)
                {
                    // Unchanged text skips saving. Changed text is trimmed at the end: if nothing
                    // remains, a tip shows and edit mode stays on; otherwise EditPhrases stores
                    // it. Every save that passes this check leaves edit mode.
                    if (editting_text != ChatSystemManager.phraseList[editting_phrase_id])
                    {
                        editting_text = editting_text.TrimEnd();

                        if (editting_text.Length == 0)
                        {
                            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "无法保存空白字符", false));
                            return null;
                        }

                        ChatSystemManager.EditPhrases(true, editting_phrase_id, editting_text);   
                    }
                    editting_phrase_id = -1;
                    editting_text = null;
                }
            }
            else
            {
                GUI.Label(OffsetRect(guiRes.rects[31], ox, oy), pair.Value, CommonText.str20leftStyles[10]);

                if (guiData.isFocus && GUI.Button(
                    OffsetRect(guiRes.rects[31], ox, oy),
                    string.Empty,
                    GUIStyle.none) && slide.IsClick)
                {
                    if (on_input_content != null)
                    {
                        on_input_content(pair.Value);
                    }
                    return pair.Value;
                }
            }
            if (editting_phrase_id == -1)
            {
                if (GUI.Button(OffsetRect(guiRes.rects[19], ox, oy), "编辑", CommonStyle.buttonStyle30) && slide.IsClick)
                {
                    editting_phrase_id = pair.Key;
                    editting_text = pair.Value;
                }
            }

            GUI.DrawTexture(OffsetRect(guiRes.rects[5], ox, oy), guiRes.images[5]);
            oy += guiRes.rects[2].height;
        }

        return null;
    }
	/// <summary>
	/// Returns a shifted copy, since Rect is a struct.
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

/*
 * Text-entry box, single-line or multiline, that passes the typed text to a delegate or an
 * IGUIInputEvent when confirm is pressed, then closes itself. The constructors only store
 * settings. Init picks the layout resource from the multiline flag and places the box at the
 * resource origin. Each frame, Draw sends drawing to one of the two layouts. Action closes the box
 * without passing on any text when the left mouse button is down outside it.
 */
using UnityEngine;


public class InputBoxGUI : IGUI
{
    public delegate void InputGUICallBack(string str);
    InputGUICallBack m_InuptCallBackFuc = null;


    GuiData guiData;
    GUIResource guiRes;

    string m_strTip = string.Empty;
    string m_strInput  = string.Empty;
    /// <summary>
    /// Initial content. In multiline mode it pre-fills the text; in single-line mode it is drawn as
    /// a placeholder while the input is empty.
    /// </summary>
    string m_strInputDefault = string.Empty;
    /// <summary>
    /// Character limit passed to GUI.TextArea in both layouts.
    /// </summary>
    int m_nMaxLength = 10;
    IGUIInputEvent m_InputEvent;
    bool m_bMultiline = false;
    GUIStyle multi_text_style = null;

    /// <summary>
    /// Each constructor sets only one of the two receivers, and GUIEvent calls whichever one is
    /// non-null.
    /// </summary>
    public InputBoxGUI(InputGUICallBack inuptCallBackFuc, int maxLength, string content = "", string tip = "",bool multiline = false) 
    {
        m_InuptCallBackFuc = inuptCallBackFuc;
        m_nMaxLength = maxLength;
        m_strTip = tip;
         m_strInputDefault = content;
        m_bMultiline = multiline;
    }
    public InputBoxGUI( IGUIInputEvent inputEvent,int maxLength, string content = "", string tip = "",bool multiline = false)
    {

        m_InputEvent = inputEvent;
        m_nMaxLength = maxLength;
        m_strTip = tip;
        m_strInputDefault = content;
        m_bMultiline = multiline;

    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init() 
    {
        if (m_bMultiline)
        {
            // Works on a copy of the shared style, so turning on clipping here leaves the
            // CommonText style used by other windows unchanged.
            multi_text_style = new GUIStyle(CommonText.str24upperleftStyles[0]);
            multi_text_style.clipping = TextClipping.Clip;
            // Only the multiline layout starts with the default text already in the box.
            m_strInput  = m_strInputDefault;
            guiRes = new GUIResource("InputBoxMultlineGUI");
        }
        else
        {
            guiRes = new GUIResource("InputBoxGUI");
        }
        guiData = new GuiData();
        guiData.isShow = false;
        guiData.id = GUIDef.GUI_InputBoxGUI;
        guiData.x = guiRes.ox;
        guiData.y = guiRes.oy;
        guiData.width = guiRes.width;
        guiData.height = guiRes.height;
    }
    public void Open()
    {
        guiData.isShow = true;
    }

    public void Close()
    {
        // Frees the resource but keeps guiData, marking it hidden.
        guiRes.Free();
        guiData.isShow = false;
    }

    public void Action()
    {
        // 检查是否点到非对话框外部，关闭对话框(相当于取消输入)
        if (Control.inputManager.GetMouseButton(MouseButton.Left) && guiData.isFocus)
        {
            // The box rect is compared in the same scaled coordinates as
            // ScaledScreenMousePosition. A press outside it works as a cancel.
            Rect boxRect = new Rect( guiData.x, guiData.y, guiData.width, guiData.height);
            if (!boxRect.Contains(Control.inputManager.ScaledScreenMousePosition))
            {
                Control.guiManager.CloseGUI(this);
            }
        }
        
        
    }

    public void Draw()
    {
        if (guiData != null && guiData.isShow )
        {
            GUI.BeginGroup(new Rect(guiData.x, guiData.y, guiData.width, guiData.height));
            ShowWindow(guiData.id);
            GUI.EndGroup();
        }
    }

    void ShowWindow(int id)
    {
        if (m_bMultiline)
        {
            DrawMultLine();
        }
        else
        {
            DrawSingleLine();
        }
    }

    void DrawSingleLine()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)Rects.R3], guiRes.images[(int)Rects.R3], 80);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)Rects.R4], guiRes.images[(int)Rects.R4], 10);
        if (MyGUI.Button(guiRes.rects[(int)Rects.R8], "确定", CommonStyle.buttonStyle))
        {
            GUIEvent((int)GUIEventType.GUIInputBoxYes);
        }

        // The placeholder is drawn under the text area only while the text is empty.
        if (null ==m_strInput || m_strInput.Length <=0)
        {
            GUI.Label(guiRes.rects[(int)Rects.R5], m_strInputDefault, CommonText.str20middleStyles[9]);
        }
        m_strInput = GUI.TextArea(guiRes.rects[(int)Rects.R5],m_strInput,
            m_nMaxLength, CommonText.str24middleStyles[0]);

        if (null != m_strTip && m_strTip.Length > 0)
        {
            GUI.Label(guiRes.rects[(int)Rects.R6], m_strTip,CommonText.str20middleStyles[0]);

        }
    }

    void DrawMultLine()
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)Rects.R3], guiRes.images[(int)Rects.R3], 80);
        
        GUI.DrawTexture(guiRes.rects[(int)Rects.R156], guiRes.images[(int)Rects.R156]);

        GUI.Label(guiRes.rects[(int)Rects.R20], m_strTip, CommonText.str24middleStyles[0]);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)Rects.R56],guiRes.images[(int)Rects.R56], 30);
        m_strInput = GUI.TextArea(guiRes.rects[(int)Rects.R4], m_strInput, m_nMaxLength, multi_text_style);


        if (MyGUI.Button(guiRes.rects[(int)Rects.R1], "确定", CommonStyle.buttonStyle))
        {
            GUIEvent((int)GUIEventType.GUIInputBoxYes);
        }

        
        
    }

    public int CurrentClickButton()
    { 
        return -1;
    }

    public void DrawHintBox(Rect targetposition,bool showme,HintType type)
    {
    }
    public GuiData GetGUIData()
    {
        return guiData;
    }

    public void GUIEvent(int eventType)
    {
        // Both events are ignored unless the box has focus.
        if (guiData == null  || !guiData.isFocus )
        {
            return;
        }

        switch (eventType)
        {
            // Closing by id with no text delivered.
            case (int)GUIEventType.GUIInputBoxCloseTip:
                Control.guiManager.CloseGUI(guiData.id);
        break;

            // Both receivers are called if both happen to be set, then the box closes by id, even
            // when neither is set.
            case (int)GUIEventType.GUIInputBoxYes:
            if(null != m_InuptCallBackFuc)
            {
                m_InuptCallBackFuc(m_strInput);
            }

            if(null != m_InputEvent)
            {
                m_InputEvent.ProcessInput(m_strInput);
            }
            Control.guiManager.CloseGUI(guiData.id);
        break;
        }
    }
    public void SetFoucs(bool ok)
    {
        guiData.isFocus = ok;
    }
    
}

/*
 * Two small popup windows. ShowInfoGUI shows a message with a single confirm button and treats a
 * left click outside the window as cancel. Both outcomes go to an IGUIEvent handler given through
 * SetGUIEvent, or close the window by its id when no handler is set. ShowSkillDesGUI shows a
 * skill's name, level, description and icon in a window centered on the screen, and closes when
 * clicked outside. Both build their layout from a GUIResource in Init and free it in Close. Each
 * GUIEvent records the code as the manager's current event type before checking focus and input
 * state.
 */
using UnityEngine;

public class ShowInfoGUI : IGUI
{
    private const int EVENT_CANCEL = 1;
    private const int EVENT_OK = 2;

    GUIResource guiRes;
    GuiData gdata;
    IGUIEvent guiEvent;
    private GUIStyle contentStyle;

    private Rect rectCloseWindow;
    /// <summary>
    /// 要显示的文字
    /// </summary>
    private string strContent;

    /// <summary>
    /// 构造函数
    /// </summary>
    public ShowInfoGUI(string content, GUIStyle style = null)
    {
        strContent = content;
        // Without a style, the text uses entry 16 of CommonText.str24middleStyles.
        if (style != null)
        {
            contentStyle = style;
        }
        else { 
            contentStyle = CommonText.str24middleStyles[16];
        }
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_ShowInfoGUI;

        guiRes = new GUIResource("ShowInfoGUI", true, -1, -1);
        gdata.x = guiRes.ox;
        gdata.y = guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // Window bounds in screen coordinates; Action compares the scaled mouse position against
        // them to detect outside clicks.
        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
    }

    public void Open()
    {
        gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_chuangkou3", 0f, 0f);
    }

    public void Close()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
        // The handler reference is dropped as well, so nothing set by SetGUIEvent outlives the
        // window.
        guiEvent = null;
    }

    public void Action()
    {
        if (gdata == null || !gdata.isShow || !gdata.isFocus)
            return;
        Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
        if (Control.inputManager.GetMouseButtonDown((int)EnumMouseButton.MOUSE_BUTTON_LEFT))
        {
            if (!rectCloseWindow.Contains(pos))
            {
                GUIEvent(EVENT_CANCEL);
                return;
            }
        }
    }

    public void Draw()
    {
        if (gdata == null || !gdata.isShow)
            return;
        GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
        Window(gdata.id);
        GUI.EndGroup();
    }

    private void Window(int windowID)
    {
        if (gdata == null)
            return;
        // Layout indexes refer to the "ShowInfoGUI" resource: rect 3 holds the bordered
        // background, 6 the text and 8 the confirm button.
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 80);
        //显示文字
        GUI.Label(guiRes.rects[6], strContent, contentStyle);
        if (MyGUI.Button(guiRes.rects[8], "确定", CommonStyle.buttonStyle))
        {
            GUIEvent(EVENT_OK);
            return;
        }
    }

    /// <summary>
    /// A handler set here takes over both outcomes, so it decides whether and how the window
    /// closes; GUIEvent does not call CloseGUI itself in that case.
    /// </summary>
    public void SetGUIEvent(IGUIEvent events)
    {
        guiEvent = events;
    }

    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        // There is no filterEvent check here. The event type is recorded first, and nothing
        // further happens without focus or while the input manager's GetState returns false.
        if (!gdata.isFocus || !Control.inputManager.GetState())
            return;
        if (eventType == EVENT_CANCEL)
        {
            if (guiEvent != null)
            {
                guiEvent.ProcessCancel();
            }
            else
            {
                Control.guiManager.CloseGUI(GUIDef.GUI_ShowInfoGUI);
            }
        }
        else if (eventType == EVENT_OK)
        {
            // Only the confirm path plays a click sound; cancel is silent.
            Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
            if (guiEvent != null)
            {
                guiEvent.ProcessOK();
            }
            else
            {
                Control.guiManager.CloseGUI(GUIDef.GUI_ShowInfoGUI);
            }
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
        return;
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }
}


/// <summary>
/// 显示技能描述提示界面
/// </summary>
public class ShowSkillDesGUI : IGUI
{
    private const int EVENT_CANCEL = 0;

    GUIResource guiRes;
    GuiData gdata;

    private Rect rectCloseWindow;
    private Reward showReward;

    private string strName;
    private Texture2D icon;
    private string strLevel;
    private string strDes;

    /// <summary>
    /// 构造函数
    /// </summary>
    public ShowSkillDesGUI(string name,string des, int level,Texture2D tex)
    {
        strName = name;
        strDes = des;
        // The level is turned into text once here, so Window does not convert it on every pass.
        strLevel = level.ToString();
        icon = tex;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_ShowSkillDesGUI;

        guiRes = new GUIResource("ShowSkillDesGUI", true, 0, 0);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // The window is centered on the screen, whereas ShowInfoGUI takes its position from the
        // resource origin.
        gdata.x = (Screen.width - gdata.width) / 2f;
        gdata.y = (Screen.height - gdata.height) / 2f;
        rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
    }

    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
    }

    public void Action()
    {
        if (gdata == null || !gdata.isShow || !gdata.isFocus)
            return;
        Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
        if (Control.inputManager.GetMouseButtonDown((int)EnumMouseButton.MOUSE_BUTTON_LEFT))
        {
            // A left click outside the window is the only way to close it, because Window draws no
            // buttons.
            if (!rectCloseWindow.Contains(pos))
            {
                GUIEvent(EVENT_CANCEL);
                return;
            }
        }
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
            Window(gdata.id);
            GUI.EndGroup();
        }
    }

    private void Window(int windowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 30);
        GUI.DrawTexture(guiRes.rects[156], guiRes.images[156]);
        GUI.DrawTexture(guiRes.rects[6], guiRes.images[6]);
        GUI.Label(guiRes.rects[4], string.Format("<color={0}>技能名字：</color>{1}",CommonText.strTextColors[(int)EnumContentColor.ColorName],strName), CommonText.str22leftStyles[0]);
        MyGUI.Label(guiRes.rects[7], "技能说明", CommonText.str24middleStyles[0], 1f);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[22], guiRes.images[22], 10);
        GUI.Label(guiRes.rects[5], strDes,CommonText.str22middleStyles[0]);
        
        GUI.Label(guiRes.rects[1], string.Format("<color={0}>技能等级：</color>{1}", CommonText.strTextColors[(int)EnumContentColor.ColorName],strLevel), CommonText.str22leftStyles[0]);
        // The icon is drawn over images[6] in the same rect, so images[6] stays beneath it, and is
        // shown alone when no icon was given.
        if(icon!=null)
            GUI.DrawTexture(guiRes.rects[6], icon);
    }

    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
            return;

        if (eventType == EVENT_CANCEL)
        {
            // Closes by this window's own id, which Init sets to GUIDef.GUI_ShowSkillDesGUI.
            Control.guiManager.CloseGUI(gdata.id);
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }

    public int CurrentClickButton()
    {
        return 0;
    }

    public void DrawHintBox(Rect targetposition, bool showme, HintType type)
    {
        return;
    }

    public GuiData GetGUIData()
    {
        return gdata;
    }
    
}

/*
 * Shows a centered modal where the user types an activation key. While the window is focused, a
 * mouse press outside it raises event 0, which closes the window. The activate button raises event
 * 1: a key that fails Utils.CheckActiveKey opens an error tip, and a valid key is sent through
 * Control.messageHandler.LoginActive. Close releases the resource and nulls gdata, so Init must
 * run before the window opens again.
 */
using System;
using UnityEngine;

public class ActivateAccountGUI : IGUI
{
    GUIResource guiRes;

    GuiData gdata;

    Rect rectCloseWindow;

    /// <summary>
    /// The typed key. It survives Close, so a reopened instance still shows the text.
    /// </summary>
    string strCDKey = string.Empty;

    public ActivateAccountGUI() { }
   
    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {

        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_ActivateAccountGUI;
        guiRes = new GUIResource("ActivateAccountGUI");

        gdata.width = guiRes.width;
        gdata.height = guiRes.height;

        // Centers the window: a screen 1280 wide with a window 600 wide gives x = 340.
        gdata.x = (UnityEngine.Screen.width - gdata.width) / 2f;
        gdata.y = (UnityEngine.Screen.height - gdata.height) / 2f;

        // Window bounds in screen coordinates, used to detect presses outside the window.
        rectCloseWindow = new Rect(gdata.x,gdata.y, gdata.width, gdata.height);
    }

    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
        if (guiRes != null)
        {
            guiRes.Free2();
            guiRes = null;
        }
        gdata = null;
    }

    public void Action()
    {

        if (gdata == null || !gdata.isShow || !gdata.isFocus)
        {
            return;
        }
        Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
        if (Control.inputManager.GetMouseButtonDown(0))
        {
            // Only a press outside the window closes it. Presses inside are handled by the IMGUI
            // controls in Window.
            if (!rectCloseWindow.Contains(pos))
            {
                GUIEvent(0);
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
    void Window(int windowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 80);

        Graphics.DrawTextureWithPixBorder(guiRes.rects[4], guiRes.images[4], 10);
        if (gdata.isFocus)
        {
            // The text area accepts at most 12 characters and can be edited only while the window
            // is focused.
            strCDKey = GUI.TextArea(guiRes.rects[4], strCDKey, 12, CommonText.str24middleStyles[0]);
        }

        // Placeholder hint shown while nothing has been typed.
        if (strCDKey == string.Empty)
        {
            GUI.Label(guiRes.rects[5], "请输入激活码激活账号", CommonText.str24middleStyles[9]);
        }

        GUI.Label(guiRes.rects[6], "温馨提示：本次测试为限号精英测试，请留意论坛或QQ群的发码活动哦！O(∩_∩)O", CommonText.str16upperleftStyles[16]);

        if (MyGUI.Button(guiRes.rects[8], "激活", CommonStyle.buttonStyle))
        {
            GUIEvent(1);
        }
    }   

    /// <summary>
    /// action button
    /// </summary>
    /// <param name="eventType"></param>
    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;

        // Events are dropped when the window lacks focus or the input manager's state check fails.
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
       
        if (eventType == 0)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_ActivateAccountGUI);
        }
        else if (eventType == 1)
        {
            if (!Utils.CheckActiveKey(strCDKey))
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "请输入正确的激活码", CommonText.textColors[7]));  
            }
            else
            {
                Control.messageHandler.LoginActive(strCDKey);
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

    }

    public GuiData GetGUIData()
    {
        return gdata;
    }
}

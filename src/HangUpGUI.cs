/*
 * Auto-battle settings window that shows the HP percent for using potions and the auto-revive
 * count, both held in static fields that outlive the window. Every click goes through GUIEvent by
 * number: 0 closes, 1 starts AI control, 2 and 3 open number pads for the two values. Close calls
 * Free, which nulls gdata and guiRes, so Draw and Action stop through their null checks, and Init
 * must run again before the window is reused.
 */
using System;
using UnityEngine;

public class HangUpGUI : IGUI
{
    private GUIResource guiRes;

    private GuiData gdata;

    private Rect rectCloseWindow;

    /// <summary>
    /// Static, so the value persists between openings; it starts at 30 and the window shows "30".
    /// </summary>
    public static int iAutoUseHPPercent = 30;

    public static int iAutoReliveTime;

    /// <summary>
    /// Reset to 0 each time Init runs.
    /// </summary>
    public static int iAlreadyReliveTime;

    public HangUpGUI()
    {
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(this.guiRes);
    }

    public void Init()
    {
        this.gdata = new GuiData();
        this.gdata.isShow = false;
        this.gdata.id = GUIDef.GUI_HangUpGUI;
        this.guiRes = new GUIResource("HangUpGUI", true, -1, -1);
        this.gdata.width = guiRes.width;
        this.gdata.height = guiRes.height;
        // Centres the window, for example (1280 - 600) / 2 = 340 for a 600 px window on a 1280 px
        // screen.
        this.gdata.x = (Screen.width - this.gdata.width) / 2f;
        this.gdata.y = (Screen.height - this.gdata.height) / 2f;
        // Captured once in Init, so a later change in screen size does not move the close-test
        // area.
        this.rectCloseWindow = new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height);
        HangUpGUI.iAlreadyReliveTime = 0;
    }

    private void Free()
    {
        // After this, GetGUIData returns null.
        this.gdata = null;
        if (this.guiRes != null)
        {
            this.guiRes.Free();
            this.guiRes = null;
        }
    }

    public void Open()
    {
        this.gdata.isShow = true;
        Control.audioManager.PlaySound("yx_ui_chuangkou3", 0f, 0f);
    }

    public void Close()
    {
        this.Free();
    }

    public void Action()
    {
        if (this.gdata == null || !this.gdata.isFocus)
        {
            return;
        }
        if (Control.inputManager.GetMouseButtonDown(0))
        {
            Vector2 scaledScreenMousePosition = Control.inputManager.ScaledScreenMousePosition;
            // A press outside the window is routed as event 0, which closes it.
            if (!this.rectCloseWindow.Contains(scaledScreenMousePosition))
            {
                this.GUIEvent(0);
            }
        }
    }

    public void Draw()
    {
        if (this.gdata != null && this.gdata.isShow)
        {
            GUI.BeginGroup(new Rect(this.gdata.x, this.gdata.y, this.gdata.width, this.gdata.height));
            this.ShowWindow(this.gdata.id);
            GUI.EndGroup();
        }
    }

    private void ShowWindow(int iWindowID)
    {
        Graphics.DrawTextureWithPixBorder(this.guiRes.rects[3], this.guiRes.images[3], 80);
        GUI.DrawTexture(this.guiRes.rects[156], this.guiRes.images[156]);
        MyGUI.Label(this.guiRes.rects[4], "挂机设置", CommonText.str24middleStyles[0], 1f);
        GUI.Label(this.guiRes.rects[1], "生命值低于：", CommonText.str20leftStyles[16]);
        Graphics.DrawTextureWithPixBorder(this.guiRes.rects[2], this.guiRes.images[2], 10);
        GUI.Label(this.guiRes.rects[2], HangUpGUI.iAutoUseHPPercent.ToString(), CommonText.str20middleStyles[1]);
        GUI.Label(this.guiRes.rects[5], "％，自动使用生命药水。", CommonText.str20leftStyles[16]);
        // The same rects[2] serves as value box, label and invisible button, so a click on the
        // number opens the HP number pad.
        if (GUI.Button(this.guiRes.rects[2], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            this.GUIEvent(2);
        }
        GUI.Label(this.guiRes.rects[8], "自动复活：", CommonText.str20leftStyles[16]);
        GUI.DrawTexture(this.guiRes.rects[9], this.guiRes.images[2]);
        GUI.Label(this.guiRes.rects[9], HangUpGUI.iAutoReliveTime.ToString(), CommonText.str20middleStyles[1]);
        if (GUI.Button(this.guiRes.rects[9], string.Empty, CommonStyle.rectEmptyButtonStyle))
        {
            this.GUIEvent(3);
        }
        GUI.Label(this.guiRes.rects[10], "次", CommonText.str20leftStyles[16]);
        if (MyGUI.Button(this.guiRes.rects[12], "开始挂机", CommonStyle.buttonStyle24))
        {
            this.GUIEvent(1);
        }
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
        return this.gdata;
    }

    public void GUIEvent(int eventType)
    {
        // The event type is stored on guiManager before the checks below, so it is recorded even
        // when the event is then ignored.
        Control.guiManager.currentGUIEventType = eventType;
        // Events do nothing unless the window has focus and inputManager.GetState() returns true.
        if (!this.gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        if (eventType == 0)
        {
            Control.guiManager.CloseGUI(GUIDef.GUI_HangUpGUI);
        }
        else if (eventType == 1)
        {
            Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);
            // The window is closed before AI control starts, and then a local message is posted on
            // the camp channel.
            Control.guiManager.CloseGUI(GUIDef.GUI_HangUpGUI);
            PlayerManager.playerState.StartAiControl(20f, null);
            string message = "已开启挂机模式，半径50m区域内，同阵营玩家杀怪将共享阵营任务进度。";
            ChatSystemManager.HandleLoaclMessage(message, ChatMessageChannel.EMSGTYPE_CAMP, false);
        }
        else if (eventType == 2)
        {
            // The number pad is given an input handler object and a prompt; what it writes back is
            // up to that handler.
            InputHPPercent ed = new InputHPPercent();
            NumberPadGUI g = new NumberPadGUI(ed, "请输入百分比");
            Control.guiManager.OpenGUI(g);
        }
        else if (eventType == 3)
        {
            InputReliveTimes iu = new InputReliveTimes();
            NumberPadGUI g2 = new NumberPadGUI(iu, "请输入自动复活次数");
            Control.guiManager.OpenGUI(g2);
        }
    }

    public void SetFoucs(bool ok)
    {
        this.gdata.isFocus = ok;
    }
}

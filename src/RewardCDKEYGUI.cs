/*
 * Shows a redeem-code panel: a text box for the code, a redeem button, and a description text from
 * the daily login manager. The redeem click goes through GUIEvent. GUIEvent checks the code with
 * Utils.CheckCDKey, then either sends the lowercased code to the daily login manager or opens an
 * error tip. ResetInput clears the box.
 */
using UnityEngine;

public class RewardCDKEYGUI : IGUI
{
    GUIResource guiRes;
    GuiData gdata;
    GuiData mainGUIdata;

    bool isCDKeyTrue = false;
    string strCDKey = string.Empty;

    public RewardCDKEYGUI(GuiData main)
    {
        mainGUIdata = main;
    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_RewardCDKEYGUI;

        guiRes = new GUIResource("RewardCDKEYGUI", true, 0, 0);
        gdata.x = (int)guiRes.ox;
        gdata.y = (int)guiRes.oy;
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
    }

    void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }
        gdata = null;
    }
    public void Open()
    {
        gdata.isShow = true;
    }

    public void Close()
    {
        Free();
    }

    public void Action()
    {
        
    }

    public void Draw()
    {
        if (gdata != null && gdata.isShow)
        {
            ShowArea(gdata.id);
        }
    }

    void ShowArea(int windowID)
    {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[14], guiRes.images[14], 50);  //	背景底框 
        GUI.DrawTexture(guiRes.rects[21], guiRes.images[21]);  //	领取奖励底小框
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]); //领取奖励标题底框    
        GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]); // 领取奖励图标框
        Graphics.DrawTextureWithPixBorder(guiRes.rects[7], guiRes.images[7], 10); //输入框框   

        if (gdata.isFocus)
        {
            // The box accepts at most 12 characters and is only drawn while focused. An unfocused
            // window therefore neither shows nor edits the typed code.
            strCDKey = GUI.TextArea(guiRes.rects[7], strCDKey, 12, CommonText.str26middleStyles[0]);
        }

        // The placeholder is drawn over the box only while the input is empty, focused or not.
        if (strCDKey == string.Empty)
        {
            GUI.Label(guiRes.rects[7], "点击输入激活码", CommonText.str26middleStyles[1]);
        }

        if (MyGUI.Button(guiRes.rects[8], "兑换", CommonStyle.buttonStyle))
        {
            GUIEvent(0);
        }

        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[14], 50);  //	奖励预览显示区域	

        GUI.Label(guiRes.rects[136], DailyLoginManager.strCDKeyDes, CommonText.str20upperleftStyles[0]);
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

    public void GUIEvent(int eventType)
    {
        // This handler has no event filter. Clicks count only when the window is focused and the
        // input manager's GetState returns true. The click sound plays before the code is checked.
        Control.guiManager.currentGUIEventType = eventType;

        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }
        Control.audioManager.PlaySound("yx_ui_dianji");
        if (eventType == 0)
        {
            isCDKeyTrue = Utils.CheckCDKey(strCDKey);

            if (isCDKeyTrue)
            {
                // Only a code that passes the check is lowercased and sent. An invalid code stays
                // in strCDKey as typed, so it can be corrected.
                strCDKey = strCDKey.ToLower();
                Control.dailyLoginManager.SendCDKeyGetRewards(true, strCDKey);
            }
            else
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2, "请输入正确的CD-KEY",CommonText.textColors[9],false));
            }
        }
    }

    public void SetFoucs(bool ok)
    {
        gdata.isFocus = ok;
    }
    #region 重置CDKEY输入框的内容
    public void ResetInput()
    {
        strCDKey = string.Empty;
    }
    #endregion 重置CDKEY输入框的内容
}

/*
 * Shows a centered notice window with the server announcement text, a vertical scroll and a
 * confirm button that closes only this window. Init joins the pieces of the announcement into one
 * string and measures the string's height with the style used to draw it. Each frame Action turns
 * slider input into fSliderY, and ShowWindow moves the text group by that offset.
 */
using UnityEngine;
using System.Collections.Generic;
public class ServerSelectPostGUI : IGUI
{

    private GUIResource guiRes;
    private GuiData gdata;
    private List<string> listPostContents;

    #region 滑动相关
    //滑动
    private string strContent=string.Empty;
    private SliderControl sliderControl;
    private float fSliderY = 0f;
    private float fTotalHeight = 0f;
    #endregion

    public ServerSelectPostGUI()
    {

    }

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    public void Init()
    {
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_ServerSelectPostGUI;
        guiRes = new GUIResource("ServerSelectPostGUI", true, -1, -1);

        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        gdata.ForceShowScene = true;
        // Centers the window. Example: a 1280 wide screen and an 800 wide window give x = 240.
        gdata.x = (Screen.width - gdata.width) / 2f;
        gdata.y = (Screen.height - gdata.height) / 2f;

        Debuger.Log("MessageHandler.serverList.ServerAnnouncement.Length： " + MessageHandler.serverList.ServerAnnouncement.Length);
        if (MessageHandler.serverList.ServerAnnouncement.Length > 0)
        {
            listPostContents = new List<string>();
            //标题说明解析
            string[] strSplit = MessageHandler.serverList.ServerAnnouncement.Split(new char[] { '|' });

            //公告说明解析
            if (strSplit.Length > 0)
            {
                strContent = string.Empty;
                for (int i = 0; i < strSplit.Length; i++)
                {
                    strContent = strContent + strSplit[i] + "\n";
                }
            }

            Debuger.Log("strSplit.Length： " + strSplit.Length);
        }

        //滑动条实例化
        Rect slidertemp = new Rect(gdata.x + guiRes.rects[9].x, gdata.y + guiRes.rects[9].y, guiRes.rects[9].width, guiRes.rects[9].height);
        // The scroll area rects[9] is moved into screen space by adding the window origin.
        sliderControl = new SliderControl(slidertemp, Control.inputManager, gdata, guiRes.rects[9].width, 0);
    
        //计算 strContent 的高度
        fTotalHeight = CommonText.str24upperleftStyles[0].CalcHeight(new GUIContent(strContent), guiRes.rects[9].width);
        Debuger.LogError("fTotalHeight： " + fTotalHeight);
    }

    private void Free()
    {
        if (guiRes != null)
        {
            guiRes.Free();
            guiRes = null;
        }

        gdata = null;
        sliderControl = null;

    }

    public void Open()
    {
        this.gdata.isShow = true;
    }

    public void Close()
    {
        this.Free();
    }

    public void Action()
    {
        // Only gdata and focus are checked here; isShow is not.
        if (gdata == null || !gdata.isFocus)
        {
            return;
        }

       if(sliderControl != null)
        {
            fSliderY = sliderControl.SliderUpDown(fTotalHeight, 0, false);
        }
    }

    public void Draw()
    {
        if (gdata != null)
        {
            if (gdata.isShow)
            {
                GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
                ShowWindow(gdata.id);
                GUI.EndGroup();
            }
        }
    }
    private void ShowWindow(int id)
   {
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3],10);
        Graphics.DrawTextureWithPixBorder(guiRes.rects[5], guiRes.images[5],10);
        
        GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
        MyGUI.Label(guiRes.rects[103], "公告", CommonText.str30middleStyles[0], 1);

        GUI.BeginGroup(guiRes.rects[9]);
        // The label is as tall as the whole text and moves by fSliderY inside the clipping group
        // rects[9].
        GUI.BeginGroup(new Rect(0, fSliderY, guiRes.rects[9].width, fTotalHeight));
        GUI.Label(new Rect(0, 0, guiRes.rects[9].width, fTotalHeight), strContent, CommonText.str24upperleftStyles[0]);
        GUI.EndGroup();
        GUI.EndGroup();

        if (MyGUI.Button(guiRes.rects[7], "确定", CommonStyle.buttonStyle))
        {
            GUIEvent(0);
        }

    }

    public void GUIEvent(int eventType)
    {
        Control.guiManager.currentGUIEventType = eventType;
        if (!gdata.isFocus || !Control.inputManager.GetState())
        {
            return;
        }

        Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);

        if (eventType == 0)
        {
            // Closes this window by its id, leaving any screen beneath it open.
            Control.guiManager.CloseGUI(GUIDef.GUI_ServerSelectPostGUI);
        }
    }

    public void SetFoucs(bool ok)
    {
        this.gdata.isFocus = ok;
        if(sliderControl != null)
        {
            sliderControl.SetFoucs(ok);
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
        return gdata;
    }	
}

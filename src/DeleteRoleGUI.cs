/*
 * Shows a centered confirmation window for deleting the role currently shown in SelectRoleGUI. The
 * delete request is sent only when the typed text equals "YES". The cancel button and a mouse
 * press outside the window both close it. The confirm button goes through GUIEvent, which checks
 * focus and input state, validates the text, takes the role id from the select screen's current
 * index, requests the delete and closes the window.
 */
using System;
using UnityEngine;

public class DeleteRoleGUI : IGUI
{
	private GUIResource guiRes = null;
	private GuiData gdata = null;

    /// <summary>
    /// Placeholder text drawn while the input is empty.
    /// </summary>
    private string strInputDefault = "请输入大写的YES";
    private string strInput = string.Empty;
	
	public DeleteRoleGUI()
	{
	}

	public void Init()
	{
        gdata = new GuiData();
        gdata.isShow = false;
        gdata.id = GUIDef.GUI_DeleteRoleGUI;

        guiRes = new GUIResource("DeleteRoleGUI", true, -1, -1);
        gdata.width = guiRes.width;
        gdata.height = guiRes.height;
        // Centered once here; Action's outside-click test uses these stored coordinates, while
        // Draw recomputes the centre each frame.
        gdata.x = (Screen.width - gdata.width) / 2.0f;
        gdata.y = (Screen.height - gdata.height) / 2.0f;
	}

    public void SetGUIResourceList()
    {
        Control.guiManager.guiResources.Add(guiRes);
    }

    //释放界面
    private void Free()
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
		this.gdata.isShow = true;
	}

	public void Close()
	{
		this.Free();
	}

	public void Action()
	{
        if ((gdata != null) && (gdata.isShow) && (gdata.isFocus))
        {
            Vector2 inp = Control.inputManager.ScaledScreenMousePosition;
            // A left press anywhere outside the window rect counts as cancel.
            if (Control.inputManager.GetMouseButtonDown(0) && (gdata != null))
            {
                Rect r = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
                if (!r.Contains(inp))
                {
                    this.GUIEvent(GuiEventType.Close);
                }
            }
        }
	}

	public void Draw()
	{
        if ((gdata != null) && (gdata.isShow))
        {
            GUI.BeginGroup(new Rect((Screen.width - gdata.width) / 2.0f, (Screen.height - gdata.height) / 2.0f, gdata.width, gdata.height));
            this.Window(gdata.id);
            GUI.EndGroup();
        }
	}
	
	//主客户端
	private void Window(int id)
	{
        Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 10);
        GUI.DrawTexture(guiRes.rects[43], guiRes.images[43]);
        GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);

        if (MyGUI.Button(guiRes.rects[8], "取消", CommonStyle.buttonStyle35))
        {
            this.GUIEvent(GuiEventType.Close);
        }

        if (MyGUI.Button(guiRes.rects[6], "确定", CommonStyle.buttonStyle))
        {
            this.GUIEvent(GuiEventType.DeleteSure);
        }

        //“删除角色”字样
        MyGUI.Label(guiRes.rects[103], "删除角色", CommonText.str28middleStyles[0]);

        if (gdata == null)
        {
            return;
        }

        if ((strInput == null) || (strInput.Length <= 0))
        {
            // The placeholder uses the same rect as the text area, so it shows beneath it while
            // nothing has been typed.
            GUI.Label(guiRes.rects[18], strInputDefault, CommonText.str24middleStyles[(int)ColorType.Gray]);
        }

        if (gdata.isFocus)
        {
            // The text area exists only while the window has focus, with a 12-character limit;
            // without focus, typed text is kept but not drawn.
            this.strInput = GUI.TextArea(guiRes.rects[18], strInput, 12, CommonText.str24middleStyles[(int)ColorType.Gray]);
        }

        GUI.Label(guiRes.rects[14], "删除角色只能找GM找回，且至少需要7个工作日，请谨慎操作", CommonText.str18middleStyles[16]);
	}
	
	public void GUIEvent(int eventType)
	{
        Control.guiManager.currentGUIEventType = eventType;
        if ((!this.gdata.isFocus) || (!Control.inputManager.GetState()))
        {
            return;
        }

        Control.audioManager.PlaySound("yx_ui_dianji", 0f, 0f);

		//关闭删除角色界面
        if (eventType == GuiEventType.Close)
        {
			Debuger.Log ("关闭删除角色界面");
            Control.guiManager.CloseGUI(GUIDef.GUI_DeleteRoleGUI);
        }
		else if(eventType == GuiEventType.DeleteSure)
		{
            // The comparison is exact and case-sensitive; on a mismatch a 2-second tip appears and
            // the window stays open.
            if ((strInput == null) || (strInput.Length <= 0) || (strInput != "YES"))
            {
                Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "输入信息不正确！！", CommonText.textColors[7], false));
                return;
            }

			SelectRoleGUI selectRoleGUI = (SelectRoleGUI)Control.guiManager.FindGUI(GUIDef.GUI_SelectRoleGUI);
			// If the select screen is not found, no delete request is sent, but the window still
			// closes.
			if (selectRoleGUI != null)
			{
				// The role id comes from AlreadyCreateRoleList at the select screen's current
				// index.
				Control.playerManager.DeleteRole(true, PlayerManager.AlreadyCreateRoleList[selectRoleGUI.curShowIndex].iRoleID, null);
			}
            Control.guiManager.CloseGUI(GUIDef.GUI_DeleteRoleGUI);
		}
	}

    public void SetFoucs(bool ok)
    {
        this.gdata.isFocus = ok;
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

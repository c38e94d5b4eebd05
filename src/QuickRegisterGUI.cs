/*
 * Collects a password for quick registration and hands it on to QuickEnterGameGUI. Action
 * re-checks the password with Utils.CheckPassword on every frame the window is shown and focused,
 * and Draw uses that result to show a valid or invalid icon. GUIEvent 1 refuses an empty or badly
 * formed password with a two-second tip; otherwise it closes this window and opens
 * QuickEnterGameGUI with the password. Event 2 opens the service terms window, and event 0, fired
 * by a click outside the window, closes it.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

public class QuickRegisterGUI : IGUI
{
	private GUIResource guiRes;
	private GuiData gdata;

	private string strPassword = string.Empty;
	private bool isPasswordTrue;
	public QuickRegisterGUI()
	{
		
	}
	#region GUI基础函数
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_QuickRegisterGUI;

		guiRes = new GUIResource("QuickRegisterGUI",
			  true,-1, -1);
		
		gdata.width=guiRes.width; gdata.height = guiRes.height;
		gdata.x = (Screen.width - gdata.width) / 2; gdata.y = (Screen.height - gdata.height) / 2;
		
	}
	
	private void Free()
	{
		if(guiRes!=null){guiRes.Free();guiRes=null;}
		
		gdata = null;
		
	}
	
	public void Open()
	{
		gdata.isShow = true;
		
		Control.audioManager.PlaySound("yx_ui_chuangkou3", 0);
	}
	
	public void Close()
	{
		Free();
	}
	
	public void Action()
	{
		if (gdata != null && gdata.isShow && gdata.isFocus)
		{
			// Cached here so that Draw and GUIEvent read the same result without calling
			// CheckPassword themselves.
			isPasswordTrue = Utils.CheckPassword(strPassword);
			
			Vector2 inputpoint = Control.inputManager.ScaledScreenMousePosition;
			if (Control.inputManager.GetMouseButtonDown(0))
			{
				if (!(new Rect(gdata.x, gdata.y, gdata.width, gdata.height)).Contains(inputpoint))
				{
					//点击空白处关闭当前界面
					GUIEvent(0);
					return;
				}
			}
		}
	}
	
	public void Draw()
	{
		if (gdata != null)
		{
			if (gdata.isShow)
			{
				GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
				QuestionWindow(gdata.id);
				GUI.EndGroup();
			}
		}
	}
	
	private void QuestionWindow(int windowId)
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 10);
		GUI.DrawTexture(guiRes.rects[13], guiRes.images[13]);
		
		MyGUI.Label(guiRes.rects[103], "快速进入", CommonText.str30middleStyles[0]);
		
		GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
        // The field can only be edited while the window has focus; otherwise the stored text stays
        // unchanged.
        if(gdata!=null && gdata.isFocus)
            strPassword = Utils.GUIPasswordField(guiRes.rects[18],strPassword, '*', 12, CommonText.str20leftStyles[10]);
		// With empty text a placeholder is drawn over the field; otherwise the icon at rects[2]
		// reflects isPasswordTrue from the last Action.
		if (strPassword.Length == 0)
		{
            GUI.Label(guiRes.rects[18], "请输入密码.", CommonText.str20leftStyles[10]);
		}
		else
		{
			if (isPasswordTrue)
			{
				GUI.DrawTexture(guiRes.rects[2], guiRes.images[2]);
			}
			else
			{
				GUI.DrawTexture(guiRes.rects[2], guiRes.images[21]);
			}
		}
		
		
		GUI.Label(guiRes.rects[14], "注册即同意", CommonText.str20middleStyles[9]);
		GUI.Label(guiRes.rects[15], "《游戏服务条款》", CommonText.str20middleStyles[5]);
		// An invisible button over the terms label makes the label text clickable.
		if (GUI.Button(guiRes.rects[15], "", GUIStyle.none))
			GUIEvent(2);
		if (MyGUI.Button(guiRes.rects[6], "完成注册", CommonStyle.buttonStyle))
		{
			GUIEvent(1);
			return;
		}
	}
	
	public int CurrentClickButton(){
		return 0;
	}
	#endregion

	public void DrawHintBox(Rect targetposition, bool showme, HintType type)
	{
		
	}
	
	public GuiData GetGUIData()
	{
		return gdata;
		
	}
	
	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		if (!gdata.isFocus || !Control.inputManager.GetState())
			return;
			
		Control.audioManager.PlaySound("yx_ui_dianji", 0);
		
		if (eventType == 0)
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_QuickRegisterGUI);
		}
		else if (eventType == 1)//完成注册
		{
			// The checks run in order, empty first and then format, so an empty password shows
			// only the first tip.
			if (strPassword.Length == 0)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "请输入密码！", CommonText.textColors[7]));
				return;
			}
			if (!isPasswordTrue)
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2.0f, "密码格式错误！", CommonText.textColors[7]));
				return;
			}
			Control.guiManager.CloseGUI(GUIDef.GUI_QuickRegisterGUI);
			Control.guiManager.OpenGUI(new QuickEnterGameGUI(strPassword));
		}
		else if (eventType == 2)
		{
			// The terms window opens on top, and this window stays open.
			Control.guiManager.OpenGUI(new QuabeVelServiceGUI());
		}
	}

	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
	}
}

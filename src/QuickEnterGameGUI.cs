/*
 * Shows the account and password produced by quick registration and sends them to the server when
 * "登录" is pressed. Init centres the window and builds the account string. Draw shows both values,
 * and either a click outside the window (caught in Action) or the button goes through GUIEvent.
 * Event 1 closes the window, stores the credentials in PlayerManager, sets
 * MessageEvents.isQuickRegister and calls Register with the password passed through
 * Utils.SimpleEncrypt.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

public class QuickEnterGameGUI : IGUI
{
	private GUIResource guiRes;
	private GuiData gdata;

	private string strPassword;
	private string strAccount;
	public QuickEnterGameGUI(string strPassword)
	{
		this.strPassword = strPassword;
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
		gdata.id = GUIDef.GUI_QuickEnterGameGUI;

		guiRes = new GUIResource("QuickEnterGameGUI",
			  true,-1, -1);
		
		gdata.width=guiRes.width; gdata.height = guiRes.height;
		// Centres the window; for example, a 1280-wide screen and a 600-wide window give x = 340.
		gdata.x = (Screen.width - gdata.width) / 2; gdata.y = (Screen.height - gdata.height) / 2;
		
		
		// The account is the six-digit yyMMdd date, then a random capital letter from the list,
		// then a number from Random.Range(1000,9999), whose upper bound is exclusive, giving 11
		// characters ending in something like "K4821".
		strAccount = System.DateTime.Now.ToString("yyMMdd");
		string[] letters = new string[]{"A","B","C","D","E","F","G","H","J","K","L","M","N","P","Q","R","S","T","U","V","W","X","Y","Z"};
		int iIndex = UnityEngine.Random.Range(0,23);
		strAccount += letters[iIndex];
		strAccount += UnityEngine.Random.Range(1000,9999);
		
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
			Vector2 inputpoint = Control.inputManager.ScaledScreenMousePosition;
			if (Control.inputManager.GetMouseButtonDown(0))
			{
				// Any left click outside the window rectangle closes it as event 0, without
				// logging in.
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
		GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
		
		MyGUI.Label(guiRes.rects[103], "注册成功", CommonText.str30middleStyles[0]);
		
		GUI.Label(guiRes.rects[9], "账号:", CommonText.str26middleStyles[10]);
		GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
        GUI.Label(guiRes.rects[18], strAccount, CommonText.str26leftStyles[0]);
		
		GUI.Label(guiRes.rects[12], "密码:", CommonText.str26middleStyles[10]);
		GUI.DrawTexture(guiRes.rects[6], guiRes.images[5]);
        GUI.Label(guiRes.rects[10], strPassword, CommonText.str26leftStyles[0]);
		
		if (MyGUI.Button(guiRes.rects[8], "登录", CommonStyle.buttonStyle))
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
		// Both focus and Control.inputManager.GetState() must be true; otherwise the event only
		// records its type.
		if (!gdata.isFocus || !Control.inputManager.GetState())
			return;
			
		Control.audioManager.PlaySound("yx_ui_dianji", 0);
		
		if (eventType == 0)
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_QuickEnterGameGUI);
		}
		else//进入游戏
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_QuickEnterGameGUI);
			// The credentials and the quick-register flag are set before Register is sent, and
			// only the password is encoded.
			MessageEvents.isQuickRegister = true;
			PlayerManager.strLoginAccount = strAccount;
			PlayerManager.strLoginPwd = strPassword;
			Control.messageHandler.Register(strAccount, Utils.SimpleEncrypt(strPassword));
		}
	}

	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
	}
}

/*
 * Shows a dialog for changing the player's nickname: a text field capped at 12 characters, a
 * random-name button, the cost item with its owned count, and a confirm button. Action closes the
 * dialog on a click outside it. While the field is not empty, Action also trims and checks the
 * name every frame and stores the result in isNicknameTrue. Draw turns presses into GUIEvent codes
 * that close the dialog, request a random name, submit the name, view the cost item or show a
 * prompt. SetNickName lets outside code replace the field's text.
 */
using UnityEngine;

public class ChangeRoleNameGUI : IGUI
{
	private GUIResource guiRes;
	private GuiData gdata;
	private Rect rectCloseWindow;

	private string rolename = string.Empty; 
	/// <summary>
	/// Starts true and is updated only while rolename is not empty. Event 2 reads it to allow or
	/// block submission.
	/// </summary>
	private bool isNicknameTrue = true;
	private string strTips = "昵称长度不符或存在非法字符!"; 

	public ChangeRoleNameGUI()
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
		gdata.id = GUIDef.GUI_ChangeRoleNameGUI;

		guiRes = new GUIResource("ChangeRoleNameGUI", true, -1, -1);

		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		// The window's area in screen coordinates; a click outside it closes the dialog.
		rectCloseWindow = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);

		// Stores the owned count of the cost item in iMaxStack, which the requirement label shows
		// as its first number.
		if (PlayerManager.modifyPlayerNameCost != null) {
			PlayerManager.modifyPlayerNameCost.iMaxStack = Control.packageManager.GetPropsNumByID(PlayerManager.modifyPlayerNameCost.iPropsId, 1);
		}  
	}

	private void Free()
	{
		gdata = null;

		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
	}

	public void Open()
	{
		gdata.isShow = true;

		Control.audioManager.PlaySound("yx_ui_chuangkou3", 0, 0);
	}

	public void Close()
	{
		Free();
	}

	public void Action()
	{
		// Does nothing while unfocused, so clicks meant for a window above do not close this one.
		if (gdata == null || !gdata.isShow || !gdata.isFocus)
			return;

		Vector2 mouse = Control.inputManager.ScaledScreenMousePosition;

		if (Control.inputManager.GetMouseButtonDown(0) && !rectCloseWindow.Contains(mouse))
		{
			GUIEvent(0);
			return;
		}

		// Cuts the name to 12 with ChatSystemGUI.CutStringEN, then checks it with
		// Utils.CheckRoleName. An empty field keeps the last result.
		if (rolename != string.Empty) {
			rolename = ChatSystemGUI.CutStringEN(rolename, 12);
			isNicknameTrue = Utils.CheckRoleName(rolename);
		}
	}

	public void Draw()
	{
		if (gdata != null && gdata.isShow)
		{
			GUI.BeginGroup(new Rect(gdata.x, gdata.y, gdata.width, gdata.height));
			ShowWindow(gdata.id);
			GUI.EndGroup();
		}
	}

	private void ShowWindow(int iWindowID)
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[3] ,guiRes.images[3], 80);
		Graphics.DrawTextureWithPixBorder(guiRes.rects[4] ,guiRes.images[4], 10);

		// The placeholder is drawn under the text area while the field is empty.
		if (rolename == string.Empty)
		{
			GUI.Label(guiRes.rects[5], "点击输入", CommonText.str26middleStyles[9]);
		}  
		// Editing is disabled while unfocused. GUI.enabled is then restored so later controls keep
		// their own state.
		bool tempEnabled = GUI.enabled;
		GUI.enabled = tempEnabled && gdata.isFocus;
		rolename = GUI.TextArea(guiRes.rects[5], rolename, 12, CommonText.str26middleStyles[0]); 

		GUI.enabled = tempEnabled;
		if (GUI.Button(guiRes.rects[9], string.Empty, CommonStyle.buttonStyle34)) 
		{
			GUIEvent(1);
		}
		MyGUI.Label(guiRes.rects[10], "随", CommonText.str24middleStyles[4],1);

		if (PlayerManager.modifyPlayerNameCost != null)
		{
			GUI.Label(guiRes.rects[6], "需求：", CommonText.str24leftStyles[16]);
			Graphics.DrawPropsInfo(guiRes.rects[7], PlayerManager.modifyPlayerNameCost, false);
			if (GUI.Button(guiRes.rects[2], string.Empty, CommonStyle.rectEmptyButtonStyle))
			{
				GUIEvent(3);
			}

			string propsInfo = string.Format("{0}（{1}/{2}）", PlayerManager.modifyPlayerNameCost.strName, PlayerManager.modifyPlayerNameCost.iMaxStack, PlayerManager.modifyPlayerNameCost.iCurStack);
			MyGUI.Label(guiRes.rects[51], propsInfo, CommonText.str24leftStyles[PlayerManager.modifyPlayerNameCost.iQuality],1);
		}

		// Both branches draw the same button: a filled field raises 2 to submit, and an empty one
		// raises 4 to show a prompt.
		if (rolename != string.Empty) 
		{
			if (MyGUI.Button(guiRes.rects[8], "确定", CommonStyle.buttonStyle)) 
			{
				GUIEvent(2);
			}
		} 
		else 
		{
			if (MyGUI.Button(guiRes.rects[8], "确定", CommonStyle.buttonStyle)) 
			{
				GUIEvent(4);
			}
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

	public void GUIEvent(int eventType)
	{
		Control.guiManager.currentGUIEventType = eventType;
		// Events are dropped unless the window is focused and the input manager's GetState returns
		// true. The event type has already been recorded either way.
		if (!gdata.isFocus || !Control.inputManager.GetState())
			return;
		
		Control.audioManager.PlaySound("yx_ui_dianji", 0, 0);
		if (eventType == 0)
		{
			Control.guiManager.CloseGUI(GUIDef.GUI_ChangeRoleNameGUI);
		}
		else if (eventType == 1)
		{
			Control.playerManager.RandomNickname(true, PlayerManager.player.bSex);
		}
		else if (eventType == 2)
		{
			// The check result from Action comes first. A valid name equal to the current name
			// only shows a tip and sends nothing.
			if (isNicknameTrue)
			{
				if (rolename == PlayerManager.player.strName)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2, "您输入的新昵称与当前昵称相同！", CommonText.textColors[7], false));
				} 
				else
				{
					Control.playerManager.ModifyRoleName(true, rolename);
				}
			}
			else
			{
				Control.guiManager.OpenGUI(new TipsInfoGUI(2, strTips, CommonText.textColors[7], false));
			}
		} 
		else if (eventType == 3) 
		{
			if (PlayerManager.modifyPlayerNameCost == null) 
			{
				return;
			}

			Control.packageManager.InitSelectProps(PackageManager.EnumInitPropsType.ViewProps, true, -1, PlayerManager.modifyPlayerNameCost.iPropsId, -1, null, EnumMenu.PropsDrop);
		}
		else if (eventType == 4) 
		{
			Control.guiManager.OpenGUI(new TipsInfoGUI(2, "请输入昵称！", CommonText.textColors[7], false));
		}
	}

	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
	}

	public void SetNickName (string randomName) 
	{
		rolename = randomName;
	}
	 
}

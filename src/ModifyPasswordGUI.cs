/*
 * Runs a password-change form with four inputs: username, old password, new password and the new
 * password repeated. Init sizes the window from its GUIResource. Each focused frame, Action
 * recomputes the four validity flags. Draw reads those flags to show a tick or cross beside each
 * field, and GUIEvent reads them to decide whether to submit. A left click outside the window
 * raises event 1, which reopens the login screen, and the confirm button raises event 2. A valid
 * submission sends the username with both passwords passed through Utils.SimpleEncrypt.
 * GetUserAndPwd returns the username and new password and clears all four fields.
 */
using UnityEngine;

public class ModifyPasswordGUI : IGUI
{
	private GUIResource guiRes;

	private GuiData gdata;

	/// <summary>
	/// Validity flags as of the last focused Action frame. Draw picks icons from them, and
	/// GUIEvent(2) submits only when all four are true.
	/// </summary>
	private bool isUsernameTrue;

	private bool isOldPWDTrue;

	private bool isFirstPWDTrue;

	private bool isSecondPWDTrue;

	private string username = string.Empty;

	private string oldpassword = string.Empty;

	private string firstpassword = string.Empty;

	private string secondpassword = string.Empty;

	private string usernameTips = "账号只允许6-12位英文和数字.";

	private string oldPWDTips = "密码只允许6-12位英文和数字.";

	private string firstPWDTips = "密码只允许6-12位英文和数字.";

	private string secondPWDTips = "再次输入密码要和密码一致.";

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}

	public void Open()
	{
		// Open only flips visibility, so Init must already have created gdata.
		gdata.isShow = true;
	}

	public void Close()
	{
		Free();
	}

	public void Init()
	{
		gdata = new GuiData();
		gdata.isShow = false;
		gdata.id = GUIDef.GUI_ModifyPasswordGUI;
		guiRes = new GUIResource("ModifyPasswordGUI", true, -1, -1);
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
	}

	private void Free()
	{
		gdata = null;
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
		usernameTips = null;
		oldPWDTips = null;
		firstPWDTips = null;
		secondPWDTips = null;
	}

	public void Action()
	{
		// gdata is null after Close, so this check also stops a closed form from acting.
		if (gdata != null && gdata.isShow && gdata.isFocus)
		{
			isUsernameTrue = Utils.CheckUserName(username);
			isOldPWDTrue = Utils.CheckPassword(oldpassword);
			isFirstPWDTrue = Utils.CheckPassword(firstpassword);
			isSecondPWDTrue = Utils.CheckSecondPassword(firstpassword, secondpassword);
		    // Validation runs before the click check, so the flags stay current on frames with no
		    // click.
		    if (!Control.inputManager.GetMouseButtonDown(0)) return;
		    // The mouse position is in scaled screen coordinates, matching gdata's window rect. A
		    // left-button press outside the window closes the form through event 1.
		    if (!new Rect(gdata.x, gdata.y, gdata.width, gdata.height).Contains(Control.inputManager.ScaledScreenMousePosition))
		        GUIEvent(1);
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

	private void ShowWindow(int windowID)
	{
		Graphics.DrawTextureWithPixBorder(guiRes.rects[3], guiRes.images[3], 10);
		GUI.DrawTexture(guiRes.rects[4], guiRes.images[4]);
		MyGUI.Label(guiRes.rects[103], "更改密码", CommonText.str30middleStyles[0]);
		GUI.Label(guiRes.rects[9], "账号：", CommonText.str24rightStyles[10]);
		GUI.DrawTexture(guiRes.rects[5], guiRes.images[5]);
		// Editable fields are drawn only while the form has focus. Unfocused, only the placeholder
		// or status icon shows.
		if (gdata.isFocus)
		{
			username = GUI.TextArea(guiRes.rects[18], username, 12, CommonText.str22leftStyles[10]);
		}
		// Each field has three states: empty shows a placeholder label over the input rect, a
		// valid value shows images[13], and an invalid one shows images[14].
		if (username.Length == 0)
		{
			GUI.Label(guiRes.rects[18], "请输入账号.", CommonText.str22leftStyles[10]);
		}
		else if (isUsernameTrue)
		{
			GUI.DrawTexture(guiRes.rects[13], guiRes.images[13]);
		}
		else
		{
			GUI.DrawTexture(guiRes.rects[13], guiRes.images[14]);
		}
		GUI.Label(guiRes.rects[12], "原密码：", CommonText.str24rightStyles[10]);
		GUI.DrawTexture(guiRes.rects[6], guiRes.images[5]);
		if (gdata.isFocus)
		{
			// The password field is masked with '*' and capped at 12 characters.
			oldpassword = Utils.GUIPasswordField(guiRes.rects[10], oldpassword, '*', 12, CommonText.str22leftStyles[10]);
		}
		if (oldpassword.Length == 0)
		{
			GUI.Label(guiRes.rects[10], "请输入原密码.", CommonText.str22leftStyles[10]);
		}
		else if (isOldPWDTrue)
		{
			GUI.DrawTexture(guiRes.rects[1], guiRes.images[13]);
		}
		else
		{
			GUI.DrawTexture(guiRes.rects[21], guiRes.images[14]);
		}
		GUI.Label(guiRes.rects[15], "新密码：", CommonText.str24rightStyles[10]);
		GUI.DrawTexture(guiRes.rects[7], guiRes.images[5]);
		if (gdata.isFocus)
		{
			firstpassword = Utils.GUIPasswordField(guiRes.rects[19], firstpassword, '*', 12, CommonText.str22leftStyles[10]);
		}
		if (firstpassword.Length == 0)
		{
			GUI.Label(guiRes.rects[19], "请输入6-12位英文和数字.", CommonText.str22leftStyles[10]);
		}
		else if (isFirstPWDTrue)
		{
			GUI.DrawTexture(guiRes.rects[2], guiRes.images[13]);
		}
		else
		{
			GUI.DrawTexture(guiRes.rects[14], guiRes.images[14]);
		}
		GUI.Label(guiRes.rects[17], "再次输入：", CommonText.str24rightStyles[10]);
		GUI.DrawTexture(guiRes.rects[11], guiRes.images[5]);
		if (gdata.isFocus)
		{
			secondpassword = Utils.GUIPasswordField(guiRes.rects[20], secondpassword, '*', 12, CommonText.str22leftStyles[10]);
		}
		if (secondpassword.Length == 0)
		{
			GUI.Label(guiRes.rects[20], "请再次输入新密码.", CommonText.str22leftStyles[10]);
		}
		else if (isSecondPWDTrue)
		{
			GUI.DrawTexture(guiRes.rects[23], guiRes.images[13]);
		}
		else
		{
			GUI.DrawTexture(guiRes.rects[22], guiRes.images[14]);
		}
		// The button only raises event 2. The checks and the request happen in GUIEvent.
		if (MyGUI.Button(guiRes.rects[8], "确定更改", CommonStyle.buttonStyle))
		{
			GUIEvent(2);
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
		// The event type is recorded before the focus and input-state gate, so the manager sees it
		// even when the event is then ignored.
		Control.guiManager.currentGUIEventType = eventType;
	    if (!gdata.isFocus || !Control.inputManager.GetState()) 
            return;

        Control.audioManager.PlaySound("yx_ui_dianji");
	    if (eventType == 1)
	    {
	        Control.guiManager.CloseAllGUI();
	        var loginGUI = new UserLoginGUI();
	        Control.guiManager.OpenGUI(loginGUI);
	    }
	    else if (eventType == 2)
	    {
	        if (isUsernameTrue && isOldPWDTrue && isFirstPWDTrue && isSecondPWDTrue)
	        {
                // All four fields can be valid while the new password still equals the old one.
                // That case only shows a tip and sends nothing.
                if (oldpassword == firstpassword)
				{
					Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "新密码和原密码相同，请重新设定！"));
				}
				else
				{
					// The username is stored on UserLoginGUI before the request is sent.
					UserLoginGUI.modifyUserName = username;
					Control.messageHandler.ModifyPassword(username, Utils.SimpleEncrypt(oldpassword), Utils.SimpleEncrypt(firstpassword));
				}
	        }
	        else
	        {
	            Control.guiManager.OpenGUI(new TipsInfoGUI(2f, "信息填写不正确！"));
	        }
	    }
	}

	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
	}

	public string[] GetUserAndPwd()
	{
		// Returns [username, new password], then empties every field. A second call therefore
		// returns two empty strings.
		string text = username;
		string password = firstpassword;
		string[] userAndPwd = new string[2];
		userAndPwd[0] = text;
		userAndPwd[1] = password;
        username = string.Empty;
        oldpassword = string.Empty;
        firstpassword = string.Empty;
        secondpassword = string.Empty;
		return userAndPwd;
	}
}

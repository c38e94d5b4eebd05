/*
 * Lets the player bind an email to the account or, if one is already bound, unbind it, using a
 * verification code. Init picks the mode from PlayerManager.strBindingEmail. Draw renders through
 * Window, where TextAreas edit bindingemail and strVcode, and clicked buttons pass through
 * GUIEvent to Control.playerManager. Action closes the window on a click outside it and re-runs
 * Utils.CheckEamil on every focused frame, so Window can choose which get-code button state to
 * draw. BinDingSuccess switches to the bound state and closes; SetGetCodeBtnEnable disables the
 * get-code buttons.
 */
using UnityEngine;
using ComponentEngine;

public class BindingAccountGUI : IGUI
{
	private GuiData gdata;
	private GUIResource guiRes;

	/// <summary>
	/// Picks the mode: true shows the unbind flow for a fixed email, false shows the editable bind
	/// flow.
	/// </summary>
	private bool isAlreadyBindingEmail = false;
	/// <summary>
	/// Refreshed by Action only in bind mode; read by Window to choose between the active button
	/// and the error hint.
	/// </summary>
	private bool isEmailTrue = false;
	private string bindingemail = string.Empty;
	
	private string strVcode = string.Empty;

	private string emailTips = "邮箱格式必须为***@***.***";

	/// <summary>
	/// Covers the whole window in screen coordinates; Action closes the window on any press outside
	/// it.
	/// </summary>
	private Rect rectClose;

	/// <summary>
	/// Starts true; SetGetCodeBtnEnable sets it false, and no shown code sets it back.
	/// </summary>
	private bool isGetCodeBtnEnable = true;

	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(this.guiRes);	
	}

	public void Init()
	{
		gdata = new GuiData();
		gdata.id = GUIDef.GUI_BindingAccountGUI;

		guiRes = new GUIResource("BindingAccountGUI", true, -1, -1);
		gdata.x = (int)guiRes.ox;
		gdata.y = (int)guiRes.oy;
		gdata.width = guiRes.width;
		gdata.height = guiRes.height;
		// A null or empty stored email both mean not yet bound.
		if (PlayerManager.strBindingEmail != null && PlayerManager.strBindingEmail.Length > 0)
		{
			isAlreadyBindingEmail = true;
			bindingemail = PlayerManager.strBindingEmail;
		}
		else
		{
			isAlreadyBindingEmail = false;
		}

		rectClose = new Rect(gdata.x, gdata.y, gdata.width, gdata.height);
	}
	
	public void Open()
	{
		gdata.isShow = true;

		Control.audioManager.PlaySound( "yx_ui_chuangkou3", 0f, 0f );
	}
	
	public void Close()
	{
		// Nulling gdata makes Action and Draw skip all work; a later GUIEvent call would still
		// read gdata.
		gdata = null;
		if (guiRes != null)
		{
			guiRes.Free();
			guiRes = null;
		}
	}
	
	public void Action()
	{
		if (gdata != null && gdata.isShow && gdata.isFocus)
		{
			Vector2 pos = Control.inputManager.ScaledScreenMousePosition;
			// Goes through GUIEvent rather than CloseGUI directly, so the event filter and focus
			// check also apply to this close.
			if (Control.inputManager.GetMouseButtonDown(0) && !(rectClose.Contains(pos)))
			{
				GUIEvent((int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BTCLOSE);
				return;
			}
			if (!isAlreadyBindingEmail)
			{
				// Runs every focused frame, so the result follows each edit of the email text with
				// no more than a frame of delay.
				isEmailTrue = Utils.CheckEamil(bindingemail);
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

	private void Window( int windowID )
	{
		//背景
		GUI.DrawTexture(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BACKGROUND], guiRes.images[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BACKGROUND]);

		Graphics.DrawTextureWithPixBorder(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_10BOX_BORDER], guiRes.images[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_10BOX_BORDER], 10);
		//顶部
		GUI.DrawTexture(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_TOP], guiRes.images[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_TOP]);
		GUI.DrawTexture(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BG1], guiRes.images[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BG1]);
		GUI.DrawTexture(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BG2], guiRes.images[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BG1]);
		//绑定账号
		if (isAlreadyBindingEmail)
		{
			GUI.Label(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_TEXT_JIEBANG], "账号解绑", CommonText.str24middleStyles[(int)TEXTCOLOR_LEVEL.YELLOW]);
		}
		else
		{
			GUI.Label(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_TEXT_JIEBANG], "绑定账号", CommonText.str24middleStyles[(int)TEXTCOLOR_LEVEL.YELLOW]);
		}
		//绑定邮箱
		GUI.Label(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_TEXT_EMAIL], "绑定邮箱", CommonText.str24middleStyles[(int)TEXTCOLOR_LEVEL.BLUE]);
		if (isAlreadyBindingEmail)
		{
			GUI.Label(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BINDINGEMAIL], bindingemail, CommonText.str26middleStyles[(int)TEXTCOLOR_LEVEL.WHITE]);
			// Turns controls off only for this button. It is reset to true right after, so later
			// controls stay usable.
			GUI.enabled = isGetCodeBtnEnable;
			if (GUI.Button(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BGETYZBUTTON], "获取验证码", CommonStyle.buttonStyle))
			{
				GUIEvent((int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_TEXT_JIEBANG_YZBUTTON);
			}
			GUI.enabled = true;
		}
		else
		{
			if (gdata != null && gdata.isFocus)
			{
				// The edit box exists only while focused and caps input at 20 characters; when not
				// focused, the typed email is not drawn.
				bindingemail = GUI.TextArea(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BINDINGEMAIL], bindingemail, 20, CommonText.str26middleStyles[(int)TEXTCOLOR_LEVEL.WHITE]);
			}
			// Empty input shows placeholder text and a button whose result is ignored, so clicking
			// it sends no request.
			if (bindingemail.Length == 0)
			{
				GUI.Label(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BINDINGEMAIL], "请输入绑定邮箱", CommonText.str26middleStyles[(int)TEXTCOLOR_LEVEL.WHITE]);
				GUI.Button(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BGETYZBUTTON], "获取验证码", CommonStyle.buttonStyle);
			}
			else if (isEmailTrue)
			{
				GUI.DrawTexture(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BG], guiRes.images[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BG]);
				GUI.enabled = isGetCodeBtnEnable;
				if (GUI.Button(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BGETYZBUTTON], "获取验证码", CommonStyle.buttonStyle))
				{
					// Requests a code for the email as typed; GUIEvent sends it with an empty
					// code.
					GUIEvent((int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_YEW_YEB_YZBUTTON);
				}
				GUI.enabled = true;
			}
			else
			{
				// Shows the error background image and emailTips over the same area as the valid
				// state, plus an inert button.
				GUI.DrawTexture(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BG], guiRes.images[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BG_CUOWUTS]);
				GUI.Label(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_CUOWUTS], emailTips, CommonText.str22leftStyles[(int)TEXTCOLOR_LEVEL.ORANGE]);
				GUI.Button(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BGETYZBUTTON], "获取验证码", CommonStyle.buttonStyle);
			}
		}

		//输入验证码
		GUI.Label(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_TEXT_YZM], "验证码", CommonText.str24middleStyles[(int)TEXTCOLOR_LEVEL.BLUE]);
		
		if( gdata != null && gdata.isFocus )
		{
			// Code input is capped at 6 characters and, like the email box, is drawn only while
			// focused.
			strVcode = GUI.TextArea(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_VCODE], strVcode, 6, CommonText.str26middleStyles[(int)TEXTCOLOR_LEVEL.WHITE]);
		}
		if (strVcode.Length == 0)
		{
			GUI.Label(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_VCODE], "请输入验证码", CommonText.str26middleStyles[(int)TEXTCOLOR_LEVEL.WHITE]);
		}
		GUI.Label(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_TIPS], "系统会将验证码发送到绑定邮箱中，请注意查收！", CommonText.str22leftStyles[(int)TEXTCOLOR_LEVEL.ORANGE]);
		if (isAlreadyBindingEmail)
		{
			// The unbind button sends an event only once some code has been typed; otherwise it is
			// drawn inert.
			if (strVcode != null && strVcode.Length > 0)
			{
				if (GUI.Button(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_JIEBANG], "解绑", CommonStyle.buttonStyle))
				{
					GUIEvent((int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_JIEBANGJIESHUAN);
				}
			}
			else
			{
				GUI.Button(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_JIEBANG], "解绑", CommonStyle.buttonStyle);
			}
		}
		else
		{
			if (strVcode != null && strVcode.Length > 0)
			{
				if (GUI.Button(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_JIEBANG], "绑定", CommonStyle.buttonStyle))
				{
					GUIEvent((int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BANDINGJIESHUAN);
				}
			}
			else
			{
				GUI.Button(guiRes.rects[(int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_JIEBANG], "绑定", CommonStyle.buttonStyle);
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
		// A filterEvent of -1 lets every event through; any other value passes only that one event
		// type.
		if (gdata.filterEvent != -1 && gdata.filterEvent != eventType)
		{
			return;
		}
		// Recorded before the focus check, so an unfocused event still updates currentGUIEventType
		// even though it does nothing else.
		Control.guiManager.currentGUIEventType = eventType;
		if( gdata.isFocus == false )
			return;
		Control.audioManager.PlaySound( "yx_ui_dianji", 0f, 0f );
		switch (eventType)
		{
			case (int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BTCLOSE:
				Control.guiManager.CloseGUI(GUIDef.GUI_BindingAccountGUI);
				break;
			case (int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_YEW_YEB_YZBUTTON:
				// The empty third argument asks for a code; the bind event below sends the same
				// email with strVcode.
				Control.playerManager.BindingAccount(true, bindingemail, string.Empty, null);
				break;
			case (int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_BANDINGJIESHUAN:
				Control.playerManager.BindingAccount(true, bindingemail, strVcode, null);
				break;
			case (int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_TEXT_JIEBANG_YZBUTTON:
				// Unbind follows the same pattern: an empty code to request one, then strVcode to
				// confirm.
				Control.playerManager.UnBindingAccount(true, string.Empty, null);
				break;
			case (int)BINDINGACCOUNT_GUIDEFINE.BINDINGACCOUNT_JIEBANGJIESHUAN:
				Control.playerManager.UnBindingAccount(true, strVcode, null);
				break;
		}
	}
	
	public void SetFoucs(bool ok)
	{
		gdata.isFocus = ok;
	}
	/// <summary>
	/// Switches to bound mode, stores the email in the static PlayerManager field that the next
	/// Init reads, then closes the window.
	/// </summary>
	public void BinDingSuccess()
	{
		isAlreadyBindingEmail = true;
		PlayerManager.strBindingEmail = bindingemail;

		Control.guiManager.CloseGUI(this);
	}
	public void SetGetCodeBtnEnable()
	{
		isGetCodeBtnEnable = false;
	}
}

/*
 * A small centred dialog with two buttons: Init sizes it from the loaded resource and centres it
 * on the screen, Open makes it visible, and Draw renders the background, title and buttons. Action
 * closes it when the left button is pressed outside its bounds. Button presses and outside clicks
 * all go through GUIEvent, which acts only while the dialog has focus and the input state allows.
 * Close releases the resource and the data.
 */
using UnityEngine;

public class FoundPwdGUI : IGUI
{
	private GUIResource guiRes;
	private GuiData gdata=null;
	
	private Rect rectCloseWindow;
	public FoundPwdGUI()
	{
		
	}
	
	public void SetGUIResourceList()
	{
		Control.guiManager.guiResources.Add(guiRes);
	}
	
	public void Init()
	{
		gdata=new GuiData();
		gdata.isShow=false;
		gdata.id=GUIDef.GUI_FoundPwdGUI;
		guiRes=new GUIResource ("FoundPwdGUI", true);
		gdata.width=guiRes.width;
		gdata.height=guiRes.height;
		
		// Centres the dialog; for example, a 1280-wide screen and a 600-wide resource give x =
		// 340.
		gdata.x=(Screen.width-gdata.width)/2;
		gdata.y=(Screen.height-gdata.height)/2;
		
		rectCloseWindow = new Rect(guiRes.rects[3].x + gdata.x,
		                           guiRes.rects[3].y + gdata.y,
		                           guiRes.rects[3].width, guiRes.rects[3].height);
	}
	
	/// <summary>
	/// Clears gdata before releasing the resource. Action checks gdata for null, so it does nothing
	/// after this.
	/// </summary>
	void Free()
	{
		gdata=null;
		if(guiRes!=null)
		{
			guiRes.Free();
			guiRes=null;
		}
	}
	
	public void Open()
	{
		gdata.isShow=true;
	}

	public void Close()
	{
		Free();
	}

	
	public void Action()
	{
		if(gdata!=null&&gdata.isShow==true&&gdata.isFocus)
		{

			
			if(Control.inputManager.GetMouseButtonDown(0))
			{
				// The hit test uses gdata.x and gdata.y, which are fixed at Init, against the
				// scaled mouse position.
				Vector2 screenPoint=Control.inputManager.ScaledScreenMousePosition;
				//直接设置Rect，方便调试和指定位置
				Rect outRect=new Rect(gdata.x,gdata.y,gdata.width,gdata.height);
				if(!outRect.Contains(screenPoint))
				{
					GUIEvent((int)EAnswerType.Answer_Cancel);
				}
			}
		}
	}
	
	public void Draw()
	{

		if(gdata.isShow==true)
		{
			// The group origin is recomputed each frame from the current screen size rather than
			// read from gdata.x and gdata.y.
			GUI.BeginGroup(new Rect((Screen.width-gdata.width)/2, (Screen.height-gdata.height)/2, gdata.width,gdata.height));
			ShowWindow(gdata.id);
			GUI.EndGroup();
		}
	}
	

	void ShowWindow(int windowID)
	{

		Graphics.DrawTextureWithPixBorder(guiRes.rects[3],guiRes.images[3],10);
		GUI.DrawTexture(guiRes.rects[4],guiRes.images[4]);

		MyGUI.Label(guiRes.rects[103],"找回密码",CommonText.str30middleStyles[0]);

		if(MyGUI.Button(guiRes.rects[5],"邮箱找回",CommonStyle.buttonGrayStyle))
		{
			GUIEvent(1);
		}

		
		if(MyGUI.Button(guiRes.rects[8],"联系客服",CommonStyle.buttonStyle))
		{
			GUIEvent(3);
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
		// The event type is recorded on the manager even when the focus or input check below
		// rejects it.
		Control.guiManager.currentGUIEventType = eventType;
		if(gdata.isFocus && Control.inputManager.GetState())
		{
			Control.audioManager.PlaySound ("yx_ui_dianji");
		
			// Codes 1 and 3 are the codes raised by the two buttons in ShowWindow.
			switch(eventType)
			{
			case 1:
				Control.guiManager.OpenGUI(new TipsInfoGUI(2,"暂未开放" +"",CommonText.textColors[7], false));
				break;
			case 3:
				Control.guiManager.OpenGUI (new FoundPwdByGMGUI ());
				break;
			case (int)EAnswerType.Answer_Cancel:
				Control.guiManager.CloseGUI (gdata.id);
				break;
			default:
				break;
				
			}
		}
	}
	
	public void SetFoucs(bool ok){gdata.isFocus=ok; }

}
